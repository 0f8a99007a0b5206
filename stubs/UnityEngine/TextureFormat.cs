// Stand-in for UnityEngine.TextureFormat: pixel formats of a Texture2D (the stand-in keeps RGBA8 for all).
namespace UnityEngine
{
    public enum TextureFormat
    {
        RGBA32 = 4,
        ARGB32 = 5
    }
}

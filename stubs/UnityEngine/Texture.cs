// Stand-in for UnityEngine.Texture: the base of images held by the engine.
namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get { return 0; } }
        public virtual int height { get { return 0; } }
    }
}

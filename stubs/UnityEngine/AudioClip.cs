// Stand-in for UnityEngine.AudioClip: a sound asset. It holds no samples; clips make no sound here.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }
}

// Stand-in for UnityEngine.Audio.AudioMixer: a mixer asset; the game only holds a reference to it.
namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
    }
}

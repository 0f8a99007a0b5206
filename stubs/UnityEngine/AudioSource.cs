// Stand-in for UnityEngine.AudioSource: plays a clip. Nothing is heard; Play only records that
// the source is playing.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;

        bool playing;

        // A disabled source or one without a clip does not play.
        public bool isPlaying { get { return playing && enabled; } }

        public void Play()
        {
            playing = enabled && clip != null;
        }
    }
}

// Plain stand-in for the game engine: audio source. It only holds what it is asked to play; nothing is heard.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;

        public void Play()
        {
        }

        public void PlayOneShot(AudioClip oneShotClip)
        {
        }

        public void Stop()
        {
        }
    }
}

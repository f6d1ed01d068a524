// Stand-in for Unity's audio: the AudioClip asset and AudioSource, which keeps its state and logs what it plays.
namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop, playOnAwake = true;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Log(clip);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale) => Log(clip);

        void Log(AudioClip played) => Debug.Log("AudioSource " + name + ": play " + (played == null ? "nothing" : played.name));
    }
}

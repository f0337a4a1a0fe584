// Stand-in for the Unity engine (UnityEngine): AudioSource and AudioClip; nothing is heard, every play is logged ("audio: play NAME").
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name };
    }

    public class AudioSource : Behaviour
    {
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;

        public void Play() => Record(null);
        public void PlayOneShot(AudioClip oneShot) => Record(oneShot);
        public void Stop() { }

        void Record(AudioClip c)
        {
            var n = c != null ? c.name : "(no clip) on " + name;
            Debug.Log("audio: play " + n);
        }
    }
}

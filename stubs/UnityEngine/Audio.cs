// Stand-in for the Unity engine (UnityEngine): AudioSource and AudioClip; nothing is heard, every play is logged ("audio: play NAME").
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length { get; set; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / Math.Max(1, frequency) };
    }

    public class AudioSource : Behaviour
    {
        [NonSerialized] float startedAt;
        [NonSerialized] bool playing;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float volume { get; set; } = 1f;
        public bool mute { get; set; }
        /// <summary>Every clip this source played, in order (PlayOneShot ones too).</summary>
        public List<string> played { get; } = new List<string>();

        public bool isPlaying => playing && (loop || clip != null && Time.time - startedAt < clip.length);

        public void Play()
        {
            playing = true;
            startedAt = Time.time;
            Record(clip);
        }
        public void PlayOneShot(AudioClip oneShot) => Record(oneShot);
        public void PlayOneShot(AudioClip oneShot, float volumeScale) => Record(oneShot);
        public void Stop() => playing = false;
        public void Pause() => playing = false;

        void Record(AudioClip c)
        {
            var n = c != null ? c.name : "(no clip) on " + name;
            played.Add(n);
            Debug.Log("audio: play " + n);
        }

        internal override void EngineEnabled(bool on)
        {
            if (on && playOnAwake && clip != null) Play();
            if (!on) playing = false;
        }
    }
}

// Stand-in for UnityEngine.AudioSource, AudioClip and the UnityEngine.Audio namespace: keeps what is played, makes no sound.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
    }

    public sealed class AudioSource : Behaviour
    {
        public float volume { get; set; } = 1f;
        public AudioClip clip { get; set; }
        public bool loop { get; set; }

        /// <summary>True from Play until Stop (clips have no length here).</summary>
        public bool isPlaying { get; private set; }

        /// <summary>Stand-in only: the clip of the last PlayOneShot.</summary>
        public AudioClip LastOneShot { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { LastOneShot = clip; }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
    }
}

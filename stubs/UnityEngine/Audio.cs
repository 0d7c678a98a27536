// Stand-in for Unity's audio: AudioClip (a named placeholder, no samples), AudioSource (keeps
// its clip, volume and playing state, and the one-shots it was asked to play) and the
// UnityEngine.Audio namespace (AudioMixer). Nothing is heard.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        float _volume = 1f;
        public AudioClip clip;
        public float volume { get { return _volume; } set { _volume = Mathf.Clamp01(value); } }
        public bool isPlaying { get; private set; }
        /// <summary>For the host: every clip given to PlayOneShot, with its volume scale.</summary>
        public readonly List<(AudioClip clip, float volumeScale)> OneShots = new List<(AudioClip, float)>();

        public void Play() { if (clip) isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { OneShots.Add((clip, volumeScale)); }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object { }
}

// Stand-in for the Unity engine (UnityEngine): audio. AudioClip is blank art; AudioSource keeps its
// settings and whether it is playing or paused; no sound is made.
using System;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
    }

    public sealed class AudioSource : Behaviour
    {
        private float m_volume = 1f;
        private float m_panStereo;
        [NonSerialized] private bool m_isPlaying;
        [NonSerialized] private bool m_isPaused;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float pitch { get; set; } = 1f;
        public float volume { get { return m_volume; } set { m_volume = Mathf.Clamp01(value); } }
        public float panStereo { get { return m_panStereo; } set { m_panStereo = Mathf.Clamp(value, -1f, 1f); } }

        /// <summary>
        /// Only Pause or Stop clear it here; Unity also clears it when a non-looping clip ends.
        /// </summary>
        public bool isPlaying { get { return m_isPlaying; } }

        public void Play() { m_isPlaying = true; m_isPaused = false; }
        public void Pause() { m_isPaused = m_isPaused || m_isPlaying; m_isPlaying = false; }
        public void UnPause() { m_isPlaying = m_isPlaying || m_isPaused; m_isPaused = false; }
        public void Stop() { m_isPlaying = false; m_isPaused = false; }
    }
}

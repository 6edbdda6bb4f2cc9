// Stand-in for the Unity engine: AudioClip, AudioSource and AudioListener. State only (clip, volume, play time,
// isPlaying); nothing is heard. A source's play time advances with unscaled time, as audio does in the engine;
// a non-looping clip stops at its length. playOnAwake plays when the object becomes active, unless a script
// has already played or stopped the source in that frame.
using System;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        int m_Samples, m_Frequency = 44100;

        AudioClip() { }

        /// <summary>A blank clip of lengthSamples samples at frequency Hz (length = lengthSamples / frequency seconds).</summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, m_Samples = Math.Max(0, lengthSamples), m_Frequency = Math.Max(1, frequency) };
        }

        public float length { get { return (float)m_Samples / m_Frequency; } }
    }

    public class AudioSource : Behaviour, ITicking
    {
        public AudioClip clip { get; set; }
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float reverbZoneMix { get; set; } = 1f;

        float m_Volume = 1f;
        [NoClone] bool m_Playing, m_Paused;
        [NoClone] float m_Time;
        [NoClone] int m_SeenFrame = int.MinValue / 2;

        public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }

        public float time
        {
            get { return m_Time; }
            set { m_Time = clip == null ? 0f : Mathf.Clamp(value, 0f, clip.length); }
        }

        public bool isPlaying
        {
            get { return isActiveAndEnabled && m_Playing && !m_Paused; }
        }

        bool CanPlay()
        {
            m_SeenFrame = Time.frameCount;
            if (isActiveAndEnabled) return true;
            Debug.LogWarning("Can not play a disabled audio source");
            return false;
        }

        public void Play()
        {
            if (!CanPlay() || clip == null) return;
            m_Playing = true;
            m_Paused = false;
            m_Time = 0f;
        }

        public void Stop()
        {
            m_SeenFrame = Time.frameCount;
            m_Playing = m_Paused = false;
            m_Time = 0f;
        }

        public void Pause()
        {
            m_SeenFrame = Time.frameCount;
            if (m_Playing) m_Paused = true;
        }

        public void UnPause()
        {
            m_SeenFrame = Time.frameCount;
            m_Paused = false;
        }

        void ITicking.Tick(float deltaTime)
        {
            var frame = Time.frameCount;
            if (m_SeenFrame < frame - 1)
            {
                // (Re)activated: what played before is over; playOnAwake starts the clip.
                m_Playing = m_Paused = false;
                m_Time = 0f;
                if (playOnAwake) Play();
            }
            m_SeenFrame = frame;
            var dt = Time.unscaledDeltaTime;
            if (!m_Playing || m_Paused) return;
            if (clip == null) { Stop(); return; }
            m_Time += dt * Math.Abs(pitch);
            var length = clip.length;
            if (m_Time < length) return;
            if (loop) m_Time = length > 0f ? m_Time % length : 0f;
            else Stop();
        }
    }

    public class AudioListener : Behaviour { }
}

// Stand-in for the Unity engine: ParticleSystem and the legacy ParticleEmitter. State only (playing, time,
// emitting); nothing is drawn. A system's time advances with scaled time and it stops after its duration
// unless it loops; playOnAwake plays it when the object becomes active, unless a script has already played or
// stopped it in that frame.
using System;

namespace UnityEngine
{
    public class ParticleSystem : Component, ITicking
    {
        float m_Duration = 5f;
        [NoClone] bool m_Playing;
        [NoClone] float m_Time;
        [NoClone] int m_SeenFrame = int.MinValue / 2;

        /// <summary>In seconds; settable in the stand-in, as the host sets up a system.</summary>
        public float duration { get { return m_Duration; } set { m_Duration = Math.Max(0f, value); } }
        public bool loop { get; set; } = true;
        public bool playOnAwake { get; set; } = true;

        public bool isPlaying { get { return m_Playing && gameObject.activeInHierarchy; } }

        ParticleSystem[] Targets(bool withChildren)
        {
            return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
        }

        public void Play(bool withChildren = true)
        {
            foreach (var ps in Targets(withChildren))
            {
                ps.m_SeenFrame = Time.frameCount;
                if (!ps.m_Playing) ps.m_Time = 0f;
                ps.m_Playing = true;
            }
        }

        public void Stop(bool withChildren = true)
        {
            foreach (var ps in Targets(withChildren))
            {
                ps.m_SeenFrame = Time.frameCount;
                ps.m_Playing = false;
                ps.m_Time = 0f;
            }
        }

        void ITicking.Tick(float deltaTime)
        {
            var frame = Time.frameCount;
            if (m_SeenFrame < frame - 1)
            {
                m_Playing = false;
                m_Time = 0f;
                if (playOnAwake) Play(false);
            }
            m_SeenFrame = frame;
            if (!m_Playing) return;
            m_Time += deltaTime;
            if (m_Time < m_Duration) return;
            if (loop) m_Time = m_Duration > 0f ? m_Time % m_Duration : 0f;
            else
            {
                m_Playing = false;
                m_Time = 0f;
            }
        }
    }

    /// <summary>The legacy (Unity 4) emitter: whether it emits.</summary>
    public class ParticleEmitter : Component
    {
        public bool emit { get; set; } = true;
    }
}

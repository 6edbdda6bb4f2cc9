// Stand-in for the Unity engine: ParticleSystem and the legacy ParticleEmitter. State only (playing, paused,
// time, how many particles live); nothing is drawn. A system's time advances with scaled time and it stops
// after its duration unless it loops; playOnAwake plays it when the object becomes active, unless a script has
// already played or stopped it in that frame. Particles live for their lifetime (energy) and then die.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class ParticleSystem : Component, ITicking
    {
        float m_Duration = 5f;
        [NoClone] bool m_Playing, m_Paused;
        [NoClone] float m_Time;
        [NoClone] List<float> m_Particles = new List<float>();
        [NoClone] int m_SeenFrame = int.MinValue / 2;

        /// <summary>In seconds; settable in the stand-in, as the host sets up a system.</summary>
        public float duration { get { return m_Duration; } set { m_Duration = Math.Max(0f, value); } }
        public bool loop { get; set; } = true;
        public bool playOnAwake { get; set; } = true;
        public float startLifetime { get; set; } = 5f;

        public bool isPlaying { get { return m_Playing && !m_Paused && gameObject.activeInHierarchy; } }
        public bool isStopped { get { return !m_Playing && !m_Paused && m_Particles.Count == 0; } }
        public float time { get { return m_Time; } set { m_Time = Mathf.Clamp(value, 0f, m_Duration); } }
        public int particleCount { get { return m_Particles.Count; } }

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
                ps.m_Paused = false;
            }
        }

        public void Stop(bool withChildren = true)
        {
            foreach (var ps in Targets(withChildren))
            {
                ps.m_SeenFrame = Time.frameCount;
                ps.m_Playing = ps.m_Paused = false;
                ps.m_Time = 0f;
            }
        }

        public void Pause(bool withChildren = true)
        {
            foreach (var ps in Targets(withChildren))
            {
                ps.m_SeenFrame = Time.frameCount;
                if (ps.m_Playing) ps.m_Paused = true;
            }
        }

        public void Clear(bool withChildren = true)
        {
            foreach (var ps in Targets(withChildren)) ps.m_Particles.Clear();
        }

        public void Emit(int count)
        {
            for (var i = 0; i < count; i++) m_Particles.Add(startLifetime);
        }

        void ITicking.Tick(float deltaTime)
        {
            var frame = Time.frameCount;
            if (m_SeenFrame < frame - 1)
            {
                m_Playing = m_Paused = false;
                m_Time = 0f;
                if (playOnAwake) Play(false);
            }
            m_SeenFrame = frame;
            if (m_Paused) return;
            Particles.Age(m_Particles, deltaTime);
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

    /// <summary>The legacy (Unity 4) emitter: while emit is on it emits (minEmission + maxEmission) / 2 particles a second.</summary>
    public class ParticleEmitter : Component, ITicking
    {
        [NoClone] List<float> m_Particles = new List<float>();
        [NoClone] float m_Pending;

        public bool enabled { get; set; } = true;
        public bool emit { get; set; } = true;
        public float minEmission { get; set; } = 10f;
        public float maxEmission { get; set; } = 10f;
        public float minEnergy { get; set; } = 1f;
        public float maxEnergy { get; set; } = 1f;
        public int particleCount { get { return m_Particles.Count; } }

        public void Emit() { Emit((int)Math.Round((minEmission + maxEmission) * 0.5f)); }

        public void Emit(int count)
        {
            for (var i = 0; i < count; i++) m_Particles.Add((minEnergy + maxEnergy) * 0.5f);
        }

        void ITicking.Tick(float deltaTime)
        {
            if (!enabled) return;
            Particles.Age(m_Particles, deltaTime);
            if (!emit) return;
            m_Pending += (minEmission + maxEmission) * 0.5f * deltaTime;
            var n = (int)m_Pending;
            m_Pending -= n;
            Emit(n);
        }
    }

    internal static class Particles
    {
        internal static void Age(List<float> lives, float dt)
        {
            for (var i = lives.Count - 1; i >= 0; i--)
                if ((lives[i] -= dt) <= 0f) lives.RemoveAt(i);
        }
    }
}

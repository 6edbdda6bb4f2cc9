// Stand-in for the Unity engine: the legacy Animation component, AnimationClip, AnimationState, WrapMode and
// PlayMode. State only (which states play, their time, speed and weight); nothing moves. Time advances with
// scaled time; a state that does not loop stops (and rewinds) at its clip's length; CrossFade moves the weights
// over the fade length. playAutomatically plays the default clip when the object becomes active, unless a
// script has already played or stopped the Animation in that frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

    public sealed class AnimationClip : Object
    {
        /// <summary>In seconds; settable in the stand-in, where a clip has no curves to measure.</summary>
        public float length { get; set; }
        public WrapMode wrapMode { get; set; }
        /// <summary>
        /// A new clip is legacy here, while one made with new in Unity is not until legacy is set;
        /// nothing in this stub reads the flag, whereas Unity's Animation component will not play a
        /// clip that is not marked legacy.
        /// </summary>
        public bool legacy { get; set; } = true;
    }

    /// <summary>
    /// Unlike Unity's AnimationState, this one has no normalizedTime, normalizedSpeed, blendMode or
    /// mixing transforms.
    /// </summary>
    public sealed class AnimationState
    {
        internal float m_TargetWeight, m_FadeSpeed;

        internal AnimationState(AnimationClip clip, string name)
        {
            this.clip = clip;
            this.name = name;
            wrapMode = clip != null ? clip.wrapMode : WrapMode.Default;
        }

        public AnimationClip clip { get; internal set; }
        public string name { get; set; }
        public bool enabled { get; set; }
        public float weight { get; set; }
        public float speed { get; set; } = 1f;
        public float time { get; set; }
        public int layer { get; set; }
        public WrapMode wrapMode { get; set; }
        public float length { get { return clip != null ? clip.length : 0f; } }

        internal void Stop()
        {
            enabled = false;
            weight = m_TargetWeight = m_FadeSpeed = 0f;
            time = 0f;
        }
    }

    /// <summary>
    /// Unlike Unity's Animation, this one offers no Blend, PlayQueued, CrossFadeQueued, Rewind,
    /// Sample, RemoveClip or GetClip, and cannot be enumerated over its states.
    /// </summary>
    public class Animation : Behaviour, ITicking
    {
        [Serializable]
        sealed class NamedClip
        {
            public string Name;
            public AnimationClip Clip;
        }

        // The clips are copied into a clone; the play states are made afresh from them.
        List<NamedClip> m_Clips = new List<NamedClip>();
        [NoClone] List<AnimationState> m_States = new List<AnimationState>();
        [NoClone] int m_SeenFrame = int.MinValue / 2;

        public AnimationClip clip { get; set; }
        public bool playAutomatically { get; set; } = true;
        public WrapMode wrapMode { get; set; }

        public AnimationState this[string name]
        {
            get
            {
                var states = States();
                foreach (var s in states) if (s.name == name) return s;
                return null;
            }
        }

        List<AnimationState> States()
        {
            if (m_States.Count != m_Clips.Count)
            {
                foreach (var c in m_Clips)
                    if (m_States.Find(s => s.name == c.Name) == null) m_States.Add(new AnimationState(c.Clip, c.Name));
            }
            return m_States;
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            if (clip == null) return;
            var entry = m_Clips.Find(c => c.Name == newName);
            if (entry == null) m_Clips.Add(new NamedClip { Name = newName, Clip = clip });
            else
            {
                entry.Clip = clip;
                m_States.RemoveAll(s => s.name == newName);
            }
        }

        public bool isPlaying
        {
            get
            {
                foreach (var s in States()) if (s.enabled) return true;
                return false;
            }
        }

        public bool IsPlaying(string name)
        {
            var s = this[name];
            return s != null && s.enabled;
        }

        AnimationState Find(string name)
        {
            m_SeenFrame = Time.frameCount;
            var state = this[name];
            if (state == null)
                Debug.LogWarning("The animation state " + name + " could not be played because it couldn't be found!\nPlease attach an animation clip with the name '" + name + "' or call this function only for existing animations.");
            return state;
        }

        public bool Play() { return clip != null && Play(clip.name); }

        public bool Play(PlayMode mode) { return clip != null && Play(clip.name, mode); }

        public bool Play(string animation, PlayMode mode = PlayMode.StopSameLayer)
        {
            var state = Find(animation);
            if (state == null) return false;
            foreach (var s in States())
                if (s != state && (mode == PlayMode.StopAll || s.layer == state.layer)) s.Stop();
            state.enabled = true;
            state.weight = state.m_TargetWeight = 1f;
            state.m_FadeSpeed = 0f;
            return true;
        }

        public void CrossFade(string animation, float fadeLength = 0.3f, PlayMode mode = PlayMode.StopSameLayer)
        {
            var state = Find(animation);
            if (state == null) return;
            if (fadeLength <= 0f) { Play(animation, mode); return; }
            var speed = 1f / fadeLength;
            foreach (var s in States())
            {
                if (s == state || !s.enabled || (mode != PlayMode.StopAll && s.layer != state.layer)) continue;
                s.m_TargetWeight = 0f;
                s.m_FadeSpeed = speed;
            }
            state.enabled = true;
            state.m_TargetWeight = 1f;
            state.m_FadeSpeed = speed;
        }

        public void Stop()
        {
            m_SeenFrame = Time.frameCount;
            foreach (var s in States()) s.Stop();
        }

        public void Stop(string name)
        {
            m_SeenFrame = Time.frameCount;
            this[name]?.Stop();
        }

        WrapMode EffectiveWrap(AnimationState s)
        {
            if (s.wrapMode != WrapMode.Default) return s.wrapMode;
            return wrapMode != WrapMode.Default ? wrapMode : WrapMode.Once;
        }

        void ITicking.Tick(float deltaTime)
        {
            var frame = Time.frameCount;
            if (m_SeenFrame < frame - 1 && playAutomatically && clip != null && this[clip.name] != null) Play();
            m_SeenFrame = frame;
            foreach (var s in States())
            {
                if (!s.enabled) continue;
                if (s.m_FadeSpeed > 0f)
                {
                    var step = s.m_FadeSpeed * deltaTime;
                    s.weight = Math.Abs(s.m_TargetWeight - s.weight) <= step ? s.m_TargetWeight : s.weight + Math.Sign(s.m_TargetWeight - s.weight) * step;
                    if (s.weight == s.m_TargetWeight) s.m_FadeSpeed = 0f;
                    if (s.m_TargetWeight <= 0f && s.weight <= 0f) { s.Stop(); continue; }
                }
                s.time += deltaTime * s.speed;
                var length = s.length;
                switch (EffectiveWrap(s))
                {
                    case WrapMode.Loop:
                    case WrapMode.PingPong:
                        break;
                    case WrapMode.ClampForever:
                        s.time = Mathf.Clamp(s.time, 0f, length);
                        break;
                    default:
                        if ((s.speed >= 0f && s.time >= length) || (s.speed < 0f && s.time <= 0f)) s.Stop();
                        break;
                }
            }
        }
    }
}

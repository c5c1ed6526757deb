// Stand-in for UnityEngine.Animation, AnimationState, AnimationClip and WrapMode (engine): nothing is drawn;
// a state "plays" from the moment it is started until its play time (Time.time x speed) reaches the clip's
// length, unless it loops, so code that waits for an animation to end goes on. Clips are placeholders
// (length 1 s); a state the code names that the component does not know yet is made on first use. A clip's
// animation event at its end (art data, declared by a prefab's "event clip Function" line) is sent to the object
// in the frame the clip ends, after the scripts' Update, as Unity sends it.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Loop = 2,
        ClampForever = 8,
    }

    public class AnimationClip : Object
    {
        public float length = 1f;
        public WrapMode wrapMode;

        public AnimationClip() { }
        internal AnimationClip(string name) { this.name = name; }
    }

    public class AnimationState
    {
        readonly Animation m_Animation;
        bool m_Enabled;
        float m_Time;
        float m_Stamp;
        float m_Speed = 1f;
        internal bool m_Ended;

        public AnimationState(Animation animation, AnimationClip clip, string name)
        {
            m_Animation = animation;
            this.clip = clip;
            this.name = name;
        }

        public AnimationClip clip { get; }
        public string name { get; set; }
        public int layer { get; set; }
        public WrapMode wrapMode { get; set; }
        public float length { get { return clip.length; } }

        WrapMode EffectiveWrap
        {
            get
            {
                if (wrapMode != WrapMode.Default) return wrapMode;
                if (clip.wrapMode != WrapMode.Default) return clip.wrapMode;
                return m_Animation.wrapMode;
            }
        }

        // A Once/Default state stops (and rewinds) when its time reaches the end; the others play on.
        void Sync()
        {
            if (m_Enabled)
            {
                m_Time += (Time.time - m_Stamp) * m_Speed;
                WrapMode w = EffectiveWrap;
                if ((w == WrapMode.Once || w == WrapMode.Default) && m_Time >= length)
                {
                    m_Enabled = false;
                    m_Time = 0f;
                    m_Ended = true;
                }
            }
            m_Stamp = Time.time;
        }

        public bool enabled
        {
            get { Sync(); return m_Enabled; }
            set { Sync(); m_Enabled = value; }
        }

        public float time
        {
            get { Sync(); return m_Time; }
            set { Sync(); m_Time = value; }
        }

        public float speed
        {
            get { return m_Speed; }
            set { Sync(); m_Speed = value; }
        }
    }

    public class Animation : Behaviour, IEnumerable
    {
        readonly List<AnimationState> m_States = new List<AnimationState>();
        AnimationClip m_Clip;
        [SerializeField] List<string> m_EndEvents = new List<string>();   // "clip Function"
        static readonly List<Animation> s_WithEvents = new List<Animation>();

        internal void AddEndEvent(string clipAndFunction) { m_EndEvents.Add(clipAndFunction); }

        /// <summary>Sends the end events of the clips that ended since the last frame.</summary>
        internal static void SendEvents()
        {
            foreach (Animation a in s_WithEvents.ToArray())
                foreach (string e in a.m_EndEvents)
                {
                    AnimationState s = a[e.Split(' ')[0]];
                    if (!s.enabled && s.m_Ended) { s.m_Ended = false; a.gameObject.SendMessage(e.Split(' ')[1]); }
                }
        }

        internal static void ForgetEvents() { s_WithEvents.Clear(); }

        public WrapMode wrapMode { get; set; }

        // The default clip; a placeholder when the inspector would have set one.
        public AnimationClip clip
        {
            get { return m_Clip ?? (m_Clip = new AnimationClip(name)); }
            set { m_Clip = value; }
        }

        public AnimationState this[string name]
        {
            get
            {
                foreach (AnimationState s in m_States)
                    if (s.name == name) return s;
                AnimationState state = new AnimationState(this, new AnimationClip(name), name);
                m_States.Add(state);
                return state;
            }
        }

        public bool isPlaying
        {
            get
            {
                foreach (AnimationState s in m_States)
                    if (s.enabled) return true;
                return false;
            }
        }

        public bool IsPlaying(string name)
        {
            foreach (AnimationState s in m_States)
                if (s.name == name) return s.enabled;
            return false;
        }

        public bool Play()
        {
            AnimationClip c = clip;
            foreach (AnimationState s in m_States)
                if (s.clip == c) return Play(s.name);
            m_States.Add(new AnimationState(this, c, c.name));
            return Play(c.name);
        }

        // Stops the other states of the same layer; a state already playing goes on from where it is.
        public bool Play(string animation)
        {
            AnimationState state = this[animation];
            state.m_Ended = false;
            if (m_EndEvents.Count > 0 && !s_WithEvents.Contains(this)) s_WithEvents.Add(this);
            foreach (AnimationState s in m_States)
                if (s != state && s.layer == state.layer) { s.enabled = false; s.time = 0f; }
            if (!state.enabled)
            {
                state.time = 0f;
                state.enabled = true;
            }
            return true;
        }

        public void CrossFade(string animation) { Play(animation); }
        public void CrossFade(string animation, float fadeLength) { Play(animation); }

        public void Stop()
        {
            foreach (AnimationState s in m_States) { s.enabled = false; s.time = 0f; }
        }

        public int GetClipCount() { return m_States.Count; }

        public IEnumerator GetEnumerator() { return m_States.GetEnumerator(); }
    }
}

// Stand-in for Unity's legacy animation (Animation, AnimationState, AnimationClip, AnimationEvent, WrapMode), headless: clips are timelines of events.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum WrapMode
    {
        Default = 0,
        Loop = 2,
        PingPong = 4
    }

    public class AnimationEvent
    {
        public float time;

        public string functionName = "";

        public string stringParameter = "";

        public float floatParameter;

        public int intParameter;

        public Object objectReferenceParameter;
    }

    /// <summary>
    /// A clip is a name, a length in seconds, once or loop, and its events.
    /// </summary>
    public class AnimationClip : Object
    {
        public float length = 1f;

        public bool loop;

        public WrapMode wrapMode = WrapMode.Default;

        public AnimationEvent[] events = new AnimationEvent[0];

        internal bool IsLooping
        {
            get { return loop || wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong; }
        }
    }

    /// <summary>
    /// One clip's playback on an Animation. Created by the Animation for each of its clips.
    /// </summary>
    public class AnimationState
    {
        internal AnimationState(AnimationClip clip)
        {
            this.clip = clip;
            name = clip.name;
            wrapMode = clip.wrapMode;
        }

        public AnimationClip clip { get; private set; }

        public string name { get; set; }

        public float time { get; set; }

        public float speed { get; set; } = 1f;

        public bool enabled { get; set; }

        public WrapMode wrapMode { get; set; }

        /// <summary>
        /// Set by Play: the next advance also fires events at the start time itself.
        /// </summary>
        internal bool justStarted;

        /// <summary>
        /// Counts Play calls, so an advance notices when an event handler restarted the state.
        /// </summary>
        internal int playCount;

        internal bool IsLooping
        {
            get
            {
                if (wrapMode == WrapMode.Default)
                {
                    return clip.IsLooping;
                }
                return wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong;
            }
        }
    }

    public class Animation : Behaviour, IEnumerable
    {
        public AnimationClip[] clips = new AnimationClip[0];

        public bool playAutomatically;

        [SerializeField]
        private AnimationClip m_Clip;

        [System.NonSerialized]
        private List<AnimationState> states;

        [System.NonSerialized]
        private AnimationClip[] statesBuiltFrom;

        /// <summary>
        /// The default clip: the one set, else the first of clips.
        /// </summary>
        public AnimationClip clip
        {
            get
            {
                if (m_Clip != null)
                {
                    return m_Clip;
                }
                return clips != null && clips.Length > 0 ? clips[0] : null;
            }
            set { m_Clip = value; }
        }

        /// <summary>
        /// The state named so, or null.
        /// </summary>
        public AnimationState this[string name]
        {
            get
            {
                foreach (AnimationState state in States)
                {
                    if (state.name == name)
                    {
                        return state;
                    }
                }
                return null;
            }
        }

        public bool isPlaying
        {
            get
            {
                foreach (AnimationState state in States)
                {
                    if (state.enabled)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public IEnumerator GetEnumerator()
        {
            return States.ToArray().GetEnumerator();
        }

        /// <summary>
        /// Plays the default clip from its start.
        /// </summary>
        public bool Play()
        {
            AnimationClip current = clip;
            if (current == null)
            {
                return false;
            }
            AnimationState found = null;
            foreach (AnimationState state in States)
            {
                if (state.clip == current && (found == null || state.name == current.name))
                {
                    found = state;
                }
            }
            if (found == null)
            {
                found = new AnimationState(current);
                States.Add(found);
            }
            PlayState(found);
            return true;
        }

        /// <summary>
        /// Plays the state named so from its start; nothing plays when there is none.
        /// </summary>
        public bool Play(string animation)
        {
            AnimationState state = this[animation];
            if (state == null)
            {
                return false;
            }
            PlayState(state);
            return true;
        }

        /// <summary>
        /// Stops every state and rewinds it.
        /// </summary>
        public void Stop()
        {
            foreach (AnimationState state in States)
            {
                state.enabled = false;
                state.time = 0f;
                state.justStarted = false;
            }
        }

        /// <summary>
        /// Unity poses the object at the current times here; there is no pose to apply headless.
        /// </summary>
        public void Sample()
        {
        }

        private void OnEnable()
        {
            if (playAutomatically)
            {
                Play();
            }
        }

        private List<AnimationState> States
        {
            get
            {
                if (states == null || statesBuiltFrom != clips)
                {
                    states = new List<AnimationState>();
                    statesBuiltFrom = clips;
                    if (clips != null)
                    {
                        foreach (AnimationClip c in clips)
                        {
                            if (c != null)
                            {
                                states.Add(new AnimationState(c));
                            }
                        }
                    }
                    if (m_Clip != null && !states.Exists(s => s.clip == m_Clip))
                    {
                        states.Add(new AnimationState(m_Clip));
                    }
                }
                return states;
            }
        }

        /// <summary>
        /// Restarts the state from time 0 and stops the others.
        /// </summary>
        private void PlayState(AnimationState target)
        {
            foreach (AnimationState state in States)
            {
                if (state != target)
                {
                    state.enabled = false;
                    state.time = 0f;
                    state.justStarted = false;
                }
            }
            target.time = 0f;
            target.enabled = true;
            target.justStarted = true;
            target.playCount++;
        }

        private void Update()
        {
            float deltaTime = Time.deltaTime;
            AnimationState[] playing = States.FindAll(s => s.enabled).ToArray();
            int[] playCounts = System.Array.ConvertAll(playing, s => s.playCount);
            for (int i = 0; i < playing.Length; i++)
            {
                // A state started or stopped by an earlier state's event waits for the next frame.
                AnimationState state = playing[i];
                if (!state.enabled || state.playCount != playCounts[i])
                {
                    continue;
                }
                Advance(state, deltaTime * state.speed);
                if (!isActiveAndEnabled)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Moves the state on and fires the events passed, from the old time (exclusive, inclusive
        /// on the first advance after Play) to the new time (inclusive). A loop wraps and fires its
        /// events again; a once-clip stops at its end. Stops early when a handler restarts or stops
        /// the state, or deactivates the object.
        /// </summary>
        private void Advance(AnimationState state, float step)
        {
            int playCount = state.playCount;
            float length = state.clip.length;
            float from = state.time;
            float to = from + step;
            bool fromInclusive = state.justStarted;
            state.justStarted = false;

            if (state.IsLooping && length > 0f)
            {
                while (to > length)
                {
                    state.time = length;
                    if (!FireEvents(state, playCount, from, length, fromInclusive))
                    {
                        return;
                    }
                    to -= length;
                    from = 0f;
                    fromInclusive = true;
                }
                state.time = to;
                FireEvents(state, playCount, from, to, fromInclusive);
                return;
            }

            bool finished = to >= length;
            float end = finished ? length : to;
            state.time = end;
            if (!FireEvents(state, playCount, from, end, fromInclusive))
            {
                return;
            }
            if (finished)
            {
                state.enabled = false;
            }
        }

        /// <summary>
        /// Fires the clip's events in (from, to] in time order; false when the state was restarted
        /// or stopped, or the object deactivated, by a handler.
        /// </summary>
        private bool FireEvents(AnimationState state, int playCount, float from, float to, bool fromInclusive)
        {
            AnimationEvent[] events = state.clip.events;
            if (events == null || events.Length == 0)
            {
                return true;
            }
            List<AnimationEvent> due = new List<AnimationEvent>();
            foreach (AnimationEvent e in events)
            {
                if (e != null && (e.time > from || (fromInclusive && e.time == from)) && e.time <= to)
                {
                    due.Add(e);
                }
            }
            // OrderBy is stable: events at the same time keep the clip's order.
            foreach (AnimationEvent e in due.OrderBy(x => x.time).ToArray())
            {
                // The event itself goes along: the receiver gets its string, float, int or object
                // parameter, or the event, matching the method's parameter type.
                gameObject.SendMessage(e.functionName, e, SendMessageOptions.DontRequireReceiver);
                if (state.playCount != playCount || !state.enabled || !isActiveAndEnabled)
                {
                    return false;
                }
            }
            return true;
        }
    }
}

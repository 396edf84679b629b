// Stand-in for Unity's UnityEngine.Events (UnityAction, UnityEvent), headless.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>
    /// Base of the runtime listener lists. A clone gets a fresh empty event, so listeners never
    /// travel with Instantiate.
    /// </summary>
    public abstract class UnityEventBase
    {
    }

    public class UnityEvent : UnityEventBase
    {
        [System.NonSerialized]
        private List<UnityAction> calls;

        private List<UnityAction> Calls
        {
            get
            {
                if (calls == null)
                {
                    calls = new List<UnityAction>();
                }
                return calls;
            }
        }

        public void AddListener(UnityAction call)
        {
            if (call != null)
            {
                Calls.Add(call);
            }
        }

        public void RemoveAllListeners()
        {
            Calls.Clear();
        }

        /// <summary>
        /// Runs over a copy, so a listener may add or remove listeners while it runs.
        /// </summary>
        public void Invoke()
        {
            foreach (UnityAction call in Calls.ToArray())
            {
                call();
            }
        }
    }

    public abstract class UnityEvent<T0> : UnityEventBase
    {
        [System.NonSerialized]
        private List<UnityAction<T0>> calls;

        private List<UnityAction<T0>> Calls
        {
            get
            {
                if (calls == null)
                {
                    calls = new List<UnityAction<T0>>();
                }
                return calls;
            }
        }

        public void AddListener(UnityAction<T0> call)
        {
            if (call != null)
            {
                Calls.Add(call);
            }
        }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in Calls.ToArray())
            {
                call(arg0);
            }
        }
    }
}

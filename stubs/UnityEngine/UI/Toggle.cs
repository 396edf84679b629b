// Stand-in for Unity's UnityEngine.UI.Toggle and ToggleGroup (UGUI), headless.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        /// <summary>
        /// The checkmark. Left alone here: the scripts show and hide it themselves.
        /// </summary>
        public Graphic graphic;

        public ToggleGroup group;

        public ToggleEvent onValueChanged = new ToggleEvent();

        [SerializeField]
        private bool m_IsOn;

        /// <summary>
        /// A change turns the group's other toggles off first (each reporting its own change), then
        /// reports this one's new value. Setting the same value does nothing.
        /// </summary>
        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value)
                {
                    return;
                }
                m_IsOn = value;
                if (value && group != null)
                {
                    group.NotifyToggleOn(this);
                }
                onValueChanged.Invoke(value);
            }
        }

        private void OnEnable()
        {
            if (group != null)
            {
                group.RegisterToggle(this);
            }
        }

        private void OnDisable()
        {
            if (group != null)
            {
                group.UnregisterToggle(this);
            }
        }

        /// <summary>
        /// A pointer click from the host: flips isOn when interactable and active. A toggle that is
        /// on in a group without allowSwitchOff stays on.
        /// </summary>
        internal void Press()
        {
            if (!interactable || !isActiveAndEnabled)
            {
                return;
            }
            if (m_IsOn && group != null && !group.allowSwitchOff)
            {
                return;
            }
            isOn = !m_IsOn;
        }
    }

    public class ToggleGroup : MonoBehaviour
    {
        public bool allowSwitchOff;

        [System.NonSerialized]
        private List<Toggle> toggles;

        private List<Toggle> Toggles
        {
            get
            {
                if (toggles == null)
                {
                    toggles = new List<Toggle>();
                }
                return toggles;
            }
        }

        /// <summary>
        /// Also makes this the toggle's group when it has none, so a toggle registered by code
        /// switches the others off like one wired to the group.
        /// </summary>
        public void RegisterToggle(Toggle toggle)
        {
            if (toggle == null)
            {
                return;
            }
            if (!Toggles.Contains(toggle))
            {
                Toggles.Add(toggle);
            }
            if (toggle.group == null)
            {
                toggle.group = this;
            }
        }

        public void UnregisterToggle(Toggle toggle)
        {
            Toggles.Remove(toggle);
        }

        /// <summary>
        /// Turns every other registered toggle off, so at most one stays on.
        /// </summary>
        public void NotifyToggleOn(Toggle toggle)
        {
            foreach (Toggle other in Toggles.ToArray())
            {
                if (other != toggle && other != null && other.isOn)
                {
                    other.isOn = false;
                }
            }
        }

        public void SetAllTogglesOff()
        {
            foreach (Toggle toggle in Toggles.ToArray())
            {
                if (toggle != null)
                {
                    toggle.isOn = false;
                }
            }
        }
    }
}

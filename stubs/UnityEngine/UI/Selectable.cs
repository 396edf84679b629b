// Stand-in for Unity's UnityEngine.UI.Selectable, Button and InputField (UGUI), headless.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;

        public Graphic targetGraphic;

        /// <summary>
        /// The Animator on the same object (its transition target), or null.
        /// </summary>
        public Animator animator
        {
            get { return GetComponent<Animator>(); }
        }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        /// <summary>
        /// A pointer click from the host: runs onClick only when the button is interactable and
        /// active and enabled, as Unity's click does.
        /// </summary>
        internal void Press()
        {
            if (interactable && isActiveAndEnabled)
            {
                onClick.Invoke();
            }
        }
    }

    public class InputField : Selectable
    {
        public string text = "";
    }
}

// Stand-in for Unity's UnityEngine.EventSystems (EventSystem, pointer handlers, PointerEventData), headless.
namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        /// <summary>
        /// True while the host's pointer (a `click` or `hold`) is over a UI object; set by the host.
        /// </summary>
        internal static bool pointerOverUI;

        public static EventSystem current { get; set; }

        private void Awake()
        {
            current = this;
        }

        private void OnEnable()
        {
            current = this;
        }

        private void OnDisable()
        {
            if (current == this)
            {
                current = null;
            }
        }

        public bool IsPointerOverGameObject()
        {
            // Answers from the one host flag, where Unity raycasts the pointer against UI objects.
            return pointerOverUI;
        }

        /// <summary>
        /// The pointer id is ignored; the same host flag answers for every pointer.
        /// </summary>
        public bool IsPointerOverGameObject(int pointerId)
        {
            return pointerOverUI;
        }
    }

    public interface IEventSystemHandler
    {
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }

        public Vector2 position { get; set; }
    }
}

// Stand-in for the Unity engine (UnityEngine.EventSystems): EventSystem, pointer events.
namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current;
        public int pixelDragThreshold = 10;
        /// <summary>
        /// Disabling leaves current set here; Unity drops a disabled EventSystem from current.
        /// </summary>
        void OnEnable() => current = this;
    }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem) { }
    }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
}

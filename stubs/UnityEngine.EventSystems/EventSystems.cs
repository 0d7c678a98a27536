// Stand-in for Unity's UnityEngine.EventSystems: the UI base behaviour, the event system, the
// pointer event data and the handler interfaces the scripts and the UI stand-ins implement.
// Nothing raycasts: a host or test calls a handler (Button.OnPointerClick...) itself.
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() { return isActiveAndEnabled; }
    }

    public class EventSystem : UIBehaviour
    {
        static EventSystem last;
        public static EventSystem current { get { return last ? last : (last = FindObjectOfType<EventSystem>()); } set { last = value; } }
        public GameObject currentSelectedGameObject { get; private set; }
        public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }


    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
}

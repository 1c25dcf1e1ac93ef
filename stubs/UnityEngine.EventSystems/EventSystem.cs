// Stand-in for the engine's UnityEngine.EventSystems: UIBehaviour, the EventSystem (current,
// selection, RaycastAll / IsPointerOverGameObject over the UI graphics under a Canvas), the event
// data types and EventTrigger. There is no input module: nothing is sent by itself; a caller
// (host or test) asks for an event, e.g. EventTrigger.OnPointerClick(data).
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Pointer queries here go straight to Graphic.RaycastAll at a screen position, unlike Unity,
    /// which routes them through raycaster and input-module components; the selection is a plain
    /// stored field that the event data reads and writes.
    /// </summary>
    public abstract class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() { return isActiveAndEnabled; }
        public bool IsDestroyed() { return this == null; }
    }

    public class EventSystem : UIBehaviour
    {
        static EventSystem s_current;
        GameObject selected;

        // The scene's EventSystem: the one enabled last, else any in the scene, else one made for
        // the scene (as every UI scene holds one).
        public static EventSystem current
        {
            get
            {
                // Unity's getter returns null when no EventSystem is enabled; this stub searches
                // the scene and creates one instead, so callers here never get null.
                if (!s_current || !s_current.gameObject || !s_current.isActiveAndEnabled)
                {
                    s_current = FindObjectOfType<EventSystem>();
                    if (!s_current) s_current = new GameObject("EventSystem").AddComponent<EventSystem>();
                }
                return s_current;
            }
            set { s_current = value; }
        }

        public GameObject firstSelectedGameObject { get; set; }
        public GameObject currentSelectedGameObject { get { return selected ? selected : null; } }
        public bool sendNavigationEvents { get; set; } = true;
        public int pixelDragThreshold { get; set; } = 10;

        protected virtual void OnEnable() { s_current = this; }
        protected virtual void OnDisable() { if (s_current == this) s_current = null; }

        public void SetSelectedGameObject(GameObject selected) { SetSelectedGameObject(selected, null); }
        /// <summary>
        /// Only stores the object; Unity's also sends Deselect to the previous object and Select to
        /// the new one, so selection handlers never run here.
        /// </summary>
        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer) { this.selected = selected; }

        // Hits are the raycast-target graphics under an enabled Canvas whose screen rectangle holds
        // the position, topmost first (higher canvas sortingOrder, then later in drawing order).
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            UI.Graphic.RaycastAll(eventData.position, raycastResults);
        }

        public bool IsPointerOverGameObject() { return IsPointerOverGameObject(-1); }
        public bool IsPointerOverGameObject(int pointerId)
        {
            // Unity's answers from the input module's last pointer data for that id (false without
            // a module); this stub raycasts the UI at the mouse position, or at a touch's position
            // when its fingerId matches pointerId.
            Vector2 position = Input.mousePosition;
            for (int i = 0; i < Input.touchCount; i++)
                if (pointerId >= 0 && Input.GetTouch(i).fingerId == pointerId) position = Input.GetTouch(i).position;
            var hits = new List<RaycastResult>();
            UI.Graphic.RaycastAll(position, hits);
            return hits.Count > 0;
        }
    }

    public class BaseEventData
    {
        readonly EventSystem eventSystem;

        public BaseEventData(EventSystem eventSystem) { this.eventSystem = eventSystem; }

        public bool used { get; private set; }
        public void Use() { used = true; }
        public void Reset() { used = false; }

        // The EventSystem's selected object: setting it selects that object.
        public GameObject selectedObject
        {
            get { return eventSystem != null ? eventSystem.currentSelectedGameObject : null; }
            set { if (eventSystem != null) eventSystem.SetSelectedGameObject(value, this); }
        }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left = 0, Right = 1, Middle = 2 }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

        public int pointerId { get; set; } = -1;
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public Vector2 pressPosition { get; set; }
        public Vector2 scrollDelta { get; set; }
        public InputButton button { get; set; }
        public int clickCount { get; set; }
        public float clickTime { get; set; }
        public bool dragging { get; set; }
        public GameObject pointerEnter { get; set; }
        public GameObject pointerPress { get; set; }
        public RaycastResult pointerCurrentRaycast { get; set; }
    }

    public struct RaycastResult
    {
        public GameObject gameObject { get; set; }
        public float distance;
        public int index;
        public int depth;
        public int sortingOrder;
        public Vector2 screenPosition;
        public Vector3 worldPosition;
        public bool isValid { get { return gameObject != null; } }
        public void Clear() { this = new RaycastResult(); }
    }

    public enum EventTriggerType
    {
        PointerEnter = 0, PointerExit = 1, PointerDown = 2, PointerUp = 3, PointerClick = 4, Drag = 5, Drop = 6,
        Scroll = 7, UpdateSelected = 8, Select = 9, Deselect = 10, Move = 11, InitializePotentialDrag = 12,
        BeginDrag = 13, EndDrag = 14, Submit = 15, Cancel = 16
    }

    // Holds entries (event type + callback); an On...(data) call invokes the callbacks of the
    // entries of that type, in list order.
    public class EventTrigger : MonoBehaviour
    {
        [System.Serializable]
        public class TriggerEvent : UnityEvent<BaseEventData> { }

        [System.Serializable]
        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers { get; set; } = new List<Entry>();

        void Execute(EventTriggerType id, BaseEventData eventData)
        {
            foreach (Entry entry in triggers.ToArray())
                if (entry.eventID == id && entry.callback != null) entry.callback.Invoke(eventData);
        }

        public virtual void OnPointerEnter(PointerEventData eventData) { Execute(EventTriggerType.PointerEnter, eventData); }
        public virtual void OnPointerExit(PointerEventData eventData) { Execute(EventTriggerType.PointerExit, eventData); }
        public virtual void OnPointerDown(PointerEventData eventData) { Execute(EventTriggerType.PointerDown, eventData); }
        public virtual void OnPointerUp(PointerEventData eventData) { Execute(EventTriggerType.PointerUp, eventData); }
        public virtual void OnPointerClick(PointerEventData eventData) { Execute(EventTriggerType.PointerClick, eventData); }
        public virtual void OnInitializePotentialDrag(PointerEventData eventData) { Execute(EventTriggerType.InitializePotentialDrag, eventData); }
        public virtual void OnBeginDrag(PointerEventData eventData) { Execute(EventTriggerType.BeginDrag, eventData); }
        public virtual void OnDrag(PointerEventData eventData) { Execute(EventTriggerType.Drag, eventData); }
        public virtual void OnEndDrag(PointerEventData eventData) { Execute(EventTriggerType.EndDrag, eventData); }
        public virtual void OnDrop(PointerEventData eventData) { Execute(EventTriggerType.Drop, eventData); }
        public virtual void OnScroll(PointerEventData eventData) { Execute(EventTriggerType.Scroll, eventData); }
        public virtual void OnUpdateSelected(BaseEventData eventData) { Execute(EventTriggerType.UpdateSelected, eventData); }
        public virtual void OnSelect(BaseEventData eventData) { Execute(EventTriggerType.Select, eventData); }
        public virtual void OnDeselect(BaseEventData eventData) { Execute(EventTriggerType.Deselect, eventData); }
        public virtual void OnSubmit(BaseEventData eventData) { Execute(EventTriggerType.Submit, eventData); }
        public virtual void OnCancel(BaseEventData eventData) { Execute(EventTriggerType.Cancel, eventData); }
    }
}

// Stand-in for the engine's UnityEngine.UI controls: Selectable, Button, Toggle, ToggleGroup,
// Slider, InputField and ScrollRect. They hold their state and fire their events when it changes;
// nothing is drawn and no input arrives by itself: a click is onClick.Invoke() (or
// OnPointerClick(data), which checks that the control is active and interactable), typing is
// setting text, and scrolling is setting the normalized position (there is no layout engine).
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;

        // Interactable unless a CanvasGroup above says otherwise.
        public virtual bool IsInteractable()
        {
            if (!interactable) return false;
            for (Transform t = transform; t != null; t = t.parent)
            {
                CanvasGroup group = t.GetComponent<CanvasGroup>();
                if (group == null || !group.enabled) continue;
                if (!group.interactable) return false;
                if (group.ignoreParentGroups) break;
            }
            return true;
        }

        /// <summary>
        /// There is no check that an EventSystem exists, so with EventSystem.current null this
        /// throws; Unity's Select returns without doing anything when there is no current
        /// EventSystem.
        /// </summary>
        public virtual void Select() { EventSystem.current.SetSelectedGameObject(gameObject); }
    }

    public class Button : Selectable
    {
        [System.Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left && IsActive() && IsInteractable()) onClick.Invoke();
        }
    }

    public class Toggle : Selectable
    {
        [System.Serializable]
        public class ToggleEvent : UnityEvent<bool> { }

        bool m_IsOn;
        ToggleGroup m_Group;

        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();

        public ToggleGroup group
        {
            get { return m_Group; }
            set
            {
                if (m_Group != null) m_Group.UnregisterToggle(this);
                m_Group = value;
                if (m_Group != null)
                {
                    m_Group.RegisterToggle(this);
                    if (m_IsOn) m_Group.NotifyToggleOn(this);
                }
            }
        }

        public bool isOn { get { return m_IsOn; } set { Set(value, true, false); } }
        public void SetIsOnWithoutNotify(bool value) { Set(value, false, false); }

        // In a group that does not allow switching off, the toggle that is on stays on until
        // another one of the group is turned on.
        internal void Set(bool value, bool sendCallback, bool byGroup)
        {
            if (value == m_IsOn) return;
            if (!value && !byGroup && m_Group != null && !m_Group.allowSwitchOff) return;
            m_IsOn = value;
            if (value && m_Group != null) m_Group.NotifyToggleOn(this, sendCallback);
            if (sendCallback) onValueChanged.Invoke(m_IsOn);
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left && IsActive() && IsInteractable()) isOn = !isOn;
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        readonly List<Toggle> toggles = new List<Toggle>();

        public bool allowSwitchOff { get; set; }

        public void RegisterToggle(Toggle toggle) { if (!toggles.Contains(toggle)) toggles.Add(toggle); }
        public void UnregisterToggle(Toggle toggle) { toggles.Remove(toggle); }

        /// <summary>
        /// There is no check that the toggle belongs to this group; Unity's NotifyToggleOn throws
        /// an ArgumentException for a toggle that is not registered with the group.
        /// </summary>
        public void NotifyToggleOn(Toggle toggle, bool sendCallback = true)
        {
            foreach (Toggle other in toggles.ToList())
                if (other != toggle && other) other.Set(false, sendCallback, true);
        }

        public bool AnyTogglesOn() { return toggles.Any(t => t && t.isOn); }
        public IEnumerable<Toggle> ActiveToggles() { return toggles.Where(t => t && t.isOn); }
        public void SetAllTogglesOff(bool sendCallback = true)
        {
            foreach (Toggle t in toggles.ToList()) if (t) t.Set(false, sendCallback, true);
        }
    }

    public class Slider : Selectable
    {
        [System.Serializable]
        public class SliderEvent : UnityEvent<float> { }

        float m_MinValue, m_MaxValue = 1f, m_Value;
        bool m_WholeNumbers;

        public SliderEvent onValueChanged { get; set; } = new SliderEvent();

        public float minValue { get { return m_MinValue; } set { m_MinValue = value; Set(m_Value, true); } }
        public float maxValue { get { return m_MaxValue; } set { m_MaxValue = value; Set(m_Value, true); } }
        public bool wholeNumbers { get { return m_WholeNumbers; } set { m_WholeNumbers = value; Set(m_Value, true); } }
        public float value { get { return m_Value; } set { Set(value, true); } }
        public float normalizedValue
        {
            get { return Mathf.Approximately(m_MinValue, m_MaxValue) ? 0f : Mathf.InverseLerp(m_MinValue, m_MaxValue, m_Value); }
            set { this.value = Mathf.Lerp(m_MinValue, m_MaxValue, value); }
        }
        public void SetValueWithoutNotify(float input) { Set(input, false); }

        // The value is kept within minValue..maxValue (and whole when wholeNumbers is set).
        void Set(float input, bool sendCallback)
        {
            float v = Mathf.Clamp(input, Mathf.Min(m_MinValue, m_MaxValue), Mathf.Max(m_MinValue, m_MaxValue));
            if (m_WholeNumbers) v = Mathf.Round(v);
            if (v == m_Value) return;
            m_Value = v;
            if (sendCallback) onValueChanged.Invoke(v);
        }
    }

    public class InputField : Selectable
    {
        [System.Serializable]
        public class OnChangeEvent : UnityEvent<string> { }
        [System.Serializable]
        public class SubmitEvent : UnityEvent<string> { }

        string m_Text = "";
        int m_CharacterLimit;

        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
        public bool isFocused { get; private set; }

        public int characterLimit { get { return m_CharacterLimit; } set { m_CharacterLimit = Mathf.Max(0, value); SetText(m_Text, true); } }
        public string text { get { return m_Text; } set { SetText(value, true); } }
        public void SetTextWithoutNotify(string input) { SetText(input, false); }

        void SetText(string input, bool sendCallback)
        {
            string t = input ?? "";
            if (m_CharacterLimit > 0 && t.Length > m_CharacterLimit) t = t.Substring(0, m_CharacterLimit);
            if (t == m_Text) return;
            m_Text = t;
            if (sendCallback) onValueChanged.Invoke(m_Text);
        }

        // Editing starts on activation; deactivation ends it and sends onEndEdit with the text.
        public void ActivateInputField()
        {
            if (!IsActive() || !IsInteractable()) return;
            // Focus comes at once here; in Unity, ActivateInputField only asks for focus, and
            // isFocused turns true on a later frame update.
            isFocused = true;
            Select();
        }
        public void DeactivateInputField()
        {
            if (!isFocused) return;
            isFocused = false;
            onEndEdit.Invoke(m_Text);
        }
    }

    public class ScrollRect : UIBehaviour
    {
        [System.Serializable]
        public class ScrollRectEvent : UnityEvent<Vector2> { }

        Vector2 m_NormalizedPosition = new Vector2(0f, 1f);

        public RectTransform content { get; set; }
        public RectTransform viewport { get; set; }
        public bool horizontal { get; set; } = true;
        public bool vertical { get; set; } = true;
        public Vector2 velocity { get; set; }
        public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();

        // 0 is left/bottom, 1 is right/top; a new scroll view starts at the top left.
        public Vector2 normalizedPosition
        {
            get { return m_NormalizedPosition; }
            set
            {
                if (value == m_NormalizedPosition) return;
                m_NormalizedPosition = value;
                // The event is raised straight from this setter. In Unity it comes from the scroll
                // view's frame update once the content has moved, and the position is worked out
                // from the content and viewport rectangles.
                onValueChanged.Invoke(value);
            }
        }
        public float horizontalNormalizedPosition
        {
            get { return m_NormalizedPosition.x; }
            set { normalizedPosition = new Vector2(value, m_NormalizedPosition.y); }
        }
        public float verticalNormalizedPosition
        {
            get { return m_NormalizedPosition.y; }
            set { normalizedPosition = new Vector2(m_NormalizedPosition.x, value); }
        }

        public void StopMovement() { velocity = Vector2.zero; }
    }
}

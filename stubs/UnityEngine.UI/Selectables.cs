// Stand-in for Unity's UI controls (UnityEngine.UI Selectable, Button, Toggle, InputField,
// Slider, Scrollbar, Dropdown, ScrollRect). As in Unity, setting isOn, text or value from code
// raises onValueChanged when the value changes; a click (OnPointerClick) does nothing on a
// control that is not interactable. A Dropdown's caption shows the chosen option after a change
// of value, ClearOptions or RefreshShownValue, not after options are added to its list.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
        public Graphic targetGraphic;
        public bool IsInteractable()
        {
            // Every CanvasGroup up to the root is checked without stopping, whereas Unity stops
            // climbing at a group whose ignoreParentGroups is set; this stub's CanvasGroup has no
            // such field.
            for (var t = transform; t != null; t = t.parent)
                foreach (var g in t.GetComponents<CanvasGroup>())
                    if (g.enabled && !g.interactable) return false;
            return interactable;
        }
        public virtual void Select()
        {
            if (EventSystem.current) EventSystem.current.SetSelectedGameObject(gameObject);
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            // The event data is ignored here, so a click with any button invokes onClick, whereas
            // Unity reacts only to the left button.
            if (IsActive() && IsInteractable()) onClick.Invoke();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        bool on;
        public bool isOn
        {
            get { return on; }
            set { if (on == value) return; on = value; onValueChanged.Invoke(value); }
        }
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            // As with Button, this stub ignores which mouse button clicked, whereas Unity toggles
            // only on the left button.
            if (IsActive() && IsInteractable()) isOn = !isOn;
        }
    }

    public class InputField : Selectable
    {
        public enum ContentType { Standard, Autocorrected, IntegerNumber, DecimalNumber, Alphanumeric, Name, EmailAddress, Password, Pin, Custom }
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public SubmitEvent onEndEdit = new SubmitEvent();
        public ContentType contentType;
        public int caretPosition;
        public bool isFocused { get; private set; }
        string value = "";
        public string text
        {
            get { return value; }
            set
            {
                // Here the text is stored as given, whereas Unity's InputField first validates set
                // text against its content type and character limit.
                value = value ?? "";
                if (this.value == value) return;
                this.value = value;
                onValueChanged.Invoke(value);
            }
        }
        public override void Select() { base.Select(); ActivateInputField(); }
        public void ActivateInputField() { if (IsActive() && IsInteractable()) isFocused = true; }
        public void DeactivateInputField() { isFocused = false; }
        /// <summary>
        /// The shift argument is ignored here, whereas in Unity shift extends the selection to the
        /// end instead of only moving the caret.
        /// </summary>
        public void MoveTextEnd(bool shift) { caretPosition = value.Length; }
    }

    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        public float minValue, maxValue = 1f;
        public bool wholeNumbers;
        float v;
        public float value
        {
            get { return v; }
            set
            {
                float n = Mathf.Clamp(value, minValue, maxValue);
                if (wholeNumbers) n = Mathf.Round(n);
                if (v == n) return;
                v = n;
                onValueChanged.Invoke(n);
            }
        }
    }

    public class Scrollbar : Selectable
    {
        [Serializable] public class ScrollEvent : UnityEvent<float> { }
        public ScrollEvent onValueChanged = new ScrollEvent();
        float v, s = 0.2f;
        public float size { get { return s; } set { s = Mathf.Clamp01(value); } }
        public float value
        {
            get { return v; }
            set { float n = Mathf.Clamp01(value); if (v == n) return; v = n; onValueChanged.Invoke(n); }
        }
    }

    public class ScrollRect : UIBehaviour
    {
        public RectTransform content;
        public Scrollbar verticalScrollbar;
        public Scrollbar horizontalScrollbar;
    }

    public class Dropdown : Selectable
    {
        [Serializable]
        public class OptionData
        {
            public string text;
            public Sprite image;
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
            public OptionData(Sprite image) { this.image = image; }
            public OptionData(string text, Sprite image) { this.text = text; this.image = image; }
        }
        [Serializable] public class DropdownEvent : UnityEvent<int> { }
        public DropdownEvent onValueChanged = new DropdownEvent();
        public List<OptionData> options = new List<OptionData>();
        int v;
        public int value
        {
            get { return v; }
            set
            {
                int n = Mathf.Clamp(value, 0, options.Count - 1);
                if (n < 0 || v == n) return;
                v = n;
                RefreshShownValue();
                onValueChanged.Invoke(n);
            }
        }
        public Text captionText { get; set; }
        public void SetValueWithoutNotify(int input)
        {
            int n = Mathf.Clamp(input, 0, options.Count - 1);
            if (n < 0 || v == n) return;
            v = n;
            RefreshShownValue();
        }
        public void RefreshShownValue()
        {
            if (captionText) captionText.text = options.Count > 0 ? options[Mathf.Clamp(v, 0, options.Count - 1)].text ?? "" : "";
        }
        public void ClearOptions() { options.Clear(); v = 0; RefreshShownValue(); }
    }
}

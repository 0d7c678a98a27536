// Stand-in for TextMesh Pro (TMPro): TMP_Text, TextMeshProUGUI, TextMeshPro, TMP_FontAsset,
// TMP_Settings and TMP_InputField. A text without its own font uses the default font asset,
// whose material is shared, so a value set on fontSharedMaterial reaches every text using that
// font; fontMaterial gives the text its own copy of that material (then its shared one too). An
// input field's text component shows its text followed by a zero-width space, as in TMP, from
// when the field is enabled. Nothing is drawn.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_FontAsset : UnityEngine.Object
    {
        public Material material = new Material();
    }

    public static class TMP_Settings
    {
        static TMP_FontAsset defaultFont;
        static TMP_Settings() { Host.Resets.Add(() => defaultFont = null); }
        public static TMP_FontAsset defaultFontAsset
        {
            get { return defaultFont ? defaultFont : (defaultFont = new TMP_FontAsset { name = "LiberationSans SDF" }); }
        }
    }

    /// <summary>Not abstract here (it is in TMP), so a field of this type can hold a plain one.</summary>
    public class TMP_Text : MaskableGraphic
    {
        public string text = "";
        public float fontSize = 36f;
        TMP_FontAsset fontAsset;
        Material sharedMaterial;
        public TMP_FontAsset font
        {
            get { return fontAsset ? fontAsset : TMP_Settings.defaultFontAsset; }
            set { fontAsset = value; sharedMaterial = null; }
        }
        public Material fontSharedMaterial
        {
            get { return sharedMaterial ? sharedMaterial : font.material; }
            set { sharedMaterial = value; }
        }
        Material ownMaterial;
        public Material fontMaterial
        {
            get
            {
                if (!ownMaterial || sharedMaterial != ownMaterial) sharedMaterial = ownMaterial = new Material(fontSharedMaterial);
                return ownMaterial;
            }
        }
    }

    public class TextMeshProUGUI : TMP_Text { }
    public class TextMeshPro : TMP_Text { }

    public class TMP_InputField : Selectable
    {
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public SubmitEvent onEndEdit = new SubmitEvent();
        public TMP_Text textComponent;
        public Scrollbar verticalScrollbar;
        public int caretPosition;
        public bool isFocused { get; private set; }
        string value = "";
        public string text
        {
            get { return value; }
            set
            {
                value = value ?? "";
                if (this.value == value) return;
                this.value = value;
                if (textComponent) textComponent.text = value + "\u200B";
                onValueChanged.Invoke(value);
            }
        }
        void OnEnable() { if (textComponent) textComponent.text = value + "\u200B"; }
        public override void Select() { base.Select(); ActivateInputField(); }
        public void ActivateInputField() { if (IsActive() && IsInteractable()) isFocused = true; }
        public void DeactivateInputField(bool clearSelection = false) { isFocused = false; }
        public void MoveTextEnd(bool shift) { caretPosition = value.Length; }
    }
}

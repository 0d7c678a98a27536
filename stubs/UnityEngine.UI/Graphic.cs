// Stand-in for Unity's UI graphics (UnityEngine.UI Graphic, Text, Image, RawImage), the canvas
// parts (Canvas, CanvasGroup, CanvasScaler) and the layout groups: they keep what the scripts
// set. Nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        /// <summary>
        /// This stub keeps null until a material is set, whereas Unity's getter returns the default
        /// UI material when none is set.
        /// </summary>
        public Material material;
        public bool raycastTarget = true;
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        public string text = "";
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        float fill = 1f;
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture;
    }

    public class CanvasScaler : UIBehaviour
    {
        public float matchWidthOrHeight;
    }

    public abstract class LayoutGroup : UIBehaviour { }
    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup { }
    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
}

namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        /// <summary>
        /// This stub's body is empty, whereas Unity recalculates the layout of every canvas before
        /// returning.
        /// </summary>
        public static void ForceUpdateCanvases() { }
    }

    public class CanvasGroup : Behaviour
    {
        float a = 1f;
        public float alpha { get { return a; } set { a = Mathf.Clamp01(value); } }
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }
}

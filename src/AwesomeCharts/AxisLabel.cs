/*
 * Declares an abstract Unity component for axis labels; each subclass decides how text, size,
 * font, alignment and color get applied.
 */
using UnityEngine;
using UnityEngine.UI;

namespace AwesomeCharts
{
    public abstract class AxisLabel : MonoBehaviour
    {
        public abstract void SetLabelText(string text);
        public abstract void SetLabelTextSize(int size);
        public abstract void SetLabelFont(Font font);
        public abstract void SetLabelTextAlignment(TextAnchor anchor);
        public abstract void SetLabelColor(Color color);
    }
}

// Stand-in for Unity's UI: the base of every drawn UI component. Nothing is drawn.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }
}

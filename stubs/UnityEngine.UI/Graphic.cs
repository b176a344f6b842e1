// Stand-in for the engine's UnityEngine.UI graphics (Graphic, Image, Text): plain holders of their
// values; nothing is laid out or drawn.
namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        public virtual Color color { get; set; } = Color.white;

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }

        public virtual void SetNativeSize()
        {
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }

        public float fillAmount { get; set; } = 1f;
    }

    public class Text : Graphic
    {
        public virtual string text { get; set; } = "";

        public Font font { get; set; }
    }
}

// Stand-in for the engine's UnityEngine.UI.CanvasScaler and ScrollRect: plain holders; nothing is
// scaled; a ScrollRect's content is moved only by the host's drag.
namespace UnityEngine.UI
{
    public class CanvasScaler : MonoBehaviour
    {
        public Vector2 referenceResolution { get; set; } = new Vector2(800f, 600f);

        public float matchWidthOrHeight { get; set; }
    }

    public class ScrollRect : MonoBehaviour
    {
        public RectTransform content { get; set; }
    }
}

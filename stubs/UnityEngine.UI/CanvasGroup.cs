// Stand-in for the engine's UnityEngine.CanvasGroup and CanvasRenderer (UI module): CanvasGroup
// holds the alpha and the flags the panels are shown and hidden with; nothing is drawn.
namespace UnityEngine
{
    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;

        public bool interactable { get; set; } = true;

        public bool blocksRaycasts { get; set; } = true;
    }

    public sealed class CanvasRenderer : Component
    {
    }
}

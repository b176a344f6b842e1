// Stand-in for the engine's UnityEngine.Camera: an orthographic mapping between world and screen
// from the camera's position and rotation, orthographicSize (half the screen height in world units)
// and Screen.width/height. Draws nothing.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 5f;

        // The first enabled camera tagged "MainCamera", else the first enabled camera.
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (Camera c in Engine.cameras)
                {
                    if (c.isDestroyed || !c.enabled || !c.go.activeCache)
                        continue;
                    if (c.tag == "MainCamera")
                        return c;
                    if (first == null)
                        first = c;
                }
                return first;
            }
        }

        float PixelsPerUnit { get { return orthographicSize > 0f ? Screen.height / (2f * orthographicSize) : 1f; } }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float ppu = PixelsPerUnit;
            return new Vector3(local.x * ppu + Screen.width / 2f, local.y * ppu + Screen.height / 2f, local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float ppu = PixelsPerUnit;
            Vector3 local = new Vector3((position.x - Screen.width / 2f) / ppu, (position.y - Screen.height / 2f) / ppu, position.z);
            return transform.position + transform.rotation * local;
        }
    }
}

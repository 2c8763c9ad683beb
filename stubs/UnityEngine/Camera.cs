// Stand-in for the Unity engine: an orthographic Camera on a 1280x720 screen.
namespace UnityEngine
{
    /// <summary>An orthographic camera; Camera.main is the camera tagged MainCamera.</summary>
    public class Camera : Behaviour
    {
        /// <summary>
        /// Unity's default orthographic size is 5, not 3.6.
        /// </summary>
        public float orthographicSize = 3.6f;
        public Rect rect = new Rect(0, 0, 1, 1);

        public static Camera main
        {
            get
            {
                foreach (Behaviour b in Engine.Behaviours)
                {
                    Camera c = b as Camera;
                    if (c != null && !c.destroyed && c.isEnabled && c.gameObject.activeInHierarchy && c.CompareTag("MainCamera"))
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        private float UnitsPerPixel
        {
            get { return orthographicSize * 2f / Screen.height; }
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            // Unity also applies the camera's rotation and viewport rect. Here only the camera's
            // position counts.
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 c = transform.position;
            return new Vector3((w.x - c.x) / UnitsPerPixel + Screen.width / 2f, (w.y - c.y) / UnitsPerPixel + Screen.height / 2f, w.z - c.z);
        }

        public Ray ScreenPointToRay(Vector3 p)
        {
            Vector3 o = ScreenToWorldPoint(new Vector3(p.x, p.y, 0));
            return new Ray(o, Vector3.forward);
        }
    }
}

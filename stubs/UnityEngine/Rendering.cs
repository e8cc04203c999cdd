// Stand-in for Unity's camera, screen, sprites and animator, written for this project: an
// orthographic camera of size 5 on a 1920 x 1080 screen; nothing is drawn, and Animator.Play
// records the state it was told.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        [SerializeField] float m_OrthographicSize = 5f;
        [SerializeField] Rect m_Rect = new Rect(0, 0, 1, 1);

        /// <summary>
        /// Returns the first enabled, active camera in Engine.Objects, whatever its tag, unlike
        /// Unity, which looks for the camera tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.Objects)
                {
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.enabled && go.activeInHierarchy) return c;
                }
                return null;
            }
        }

        public Rect rect
        {
            get { return m_Rect; }
            set { m_Rect = value; }
        }

        /// <summary>
        /// Screen width over height, ignoring rect, unlike Unity, which takes the camera's pixel
        /// rect.
        /// </summary>
        public float aspect
        {
            get { return (float)Screen.width / Screen.height; }
        }

        /// <summary>
        /// Ignores the camera's rotation and rect, both of which Unity's conversion applies.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 cam = transform.position;
            float x = cam.x + (position.x / Screen.width - 0.5f) * 2f * m_OrthographicSize * aspect;
            float y = cam.y + (position.y / Screen.height - 0.5f) * 2f * m_OrthographicSize;
            return new Vector3(x, y, cam.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 cam = transform.position;
            float x = ((position.x - cam.x) / (2f * m_OrthographicSize * aspect) + 0.5f) * Screen.width;
            float y = ((position.y - cam.y) / (2f * m_OrthographicSize) + 0.5f) * Screen.height;
            return new Vector3(x, y, position.z - cam.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 p = ScreenToWorldPoint(new Vector3(position.x, position.y, 0));
            return new Ray(p, Vector3.forward);
        }
    }

    public static class Screen
    {
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }

    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] int m_SortingOrder;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public int sortingOrder
        {
            get { return m_SortingOrder; }
            set { m_SortingOrder = value; }
        }
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Renderer
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] Color m_Color = Color.white;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        public Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }
    }

    public class Animator : Behaviour
    {
        [SerializeField] string m_State = "";

        /// <summary>The state that Play was told last.</summary>
        public string state
        {
            get { return m_State; }
        }

        public void Play(string stateName)
        {
            Play(stateName, -1);
        }

        public void Play(string stateName, int layer)
        {
            m_State = stateName;
        }

        public void StopPlayback()
        {
        }
    }
}

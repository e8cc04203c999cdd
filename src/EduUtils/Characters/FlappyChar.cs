/*
 * Moves a side-scrolling character on a Rigidbody2D. While dead is true, the body is made
 * kinematic every frame. Otherwise each left click pushes it upward, and LateUpdate holds a
 * constant horizontal speed and clamps its tilt. A click on a collider that carries a component
 * named in hitExceptionScriptNames is ignored, so clicks on such objects don't cause a flap. Init
 * must be called before anything moves, because dead starts out true.
 */
using UnityEngine;

namespace EduUtils.Characters
{

    [RequireComponent(typeof(Rigidbody2D))]
    public class FlappyChar : MonoBehaviour
    {
        public string[] hitExceptionScriptNames = new[] { "GameCloseButton" };
        public float forceToAdd = 2f;
        public float speed = 4f;

        public bool dead = true;

        private Rigidbody2D body;

        protected void Awake()
        {
            body = gameObject.GetComponent<Rigidbody2D>();
        }

        public void Init()
        {
            dead = false;
        }

        private bool checkHit(RaycastHit2D hit)
        {
            // Physics2D.Raycast returns a hit whose collider is null when nothing was struck, so
            // this means "the ray hit something".
            return (hit.collider != null);
        }

        void Update()
        {
            if (dead)
            {
                body.isKinematic = true;
            }
            else
            {
                body.isKinematic = false;
            }

            if (Input.GetMouseButtonDown(0))
            {
                Vector3 mposition = EduUtils.Common.EDUCam.Instance.mousePosition;
                Ray ray = Camera.main.ScreenPointToRay(mposition);
                RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction);

                if (checkHit(hit))
                {
                    foreach (var exceptionName in hitExceptionScriptNames)
                    {
                        // GetComponent(string) looks up a component by its type name, so entries
                        // must match script class names exactly.
                        Component c = hit.collider.gameObject.GetComponent(exceptionName);

                        if (c != null)
                        {
                            return;
                        }
                    }
                }
                
                body.AddForce(new Vector2(0, forceToAdd));
            }
        }

        void LateUpdate()
        {
            if (dead)
            {
                return;
            }

            body.velocity = new Vector2(speed, body.velocity.y);
            // Keeps the body's angle between -45 and 45 degrees after physics has turned it.
            body.rotation = Mathf.Clamp(body.rotation, -45, 45);
        }

    }

}

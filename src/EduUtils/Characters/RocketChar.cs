/*
 * Moves a rocket sideways between minX and maxX, using arrow keys or A/D, and adds upward force
 * when addJump is called. Collisions and trigger entries are passed on to listeners through two
 * events. Sideways motion sets the transform position directly, while the jump goes through the
 * Rigidbody2D that Awake fetches. Awake also hides both arrow objects.
 */
using UnityEngine;
using UnityEngine.Events;

namespace EduUtils.Characters
{
    public class RocketChar : MonoBehaviour
    {
        public float minX;
        public float maxX;

        public GameObject leftArrow;
        public GameObject rightArrow;
        [ReadOnly]
        public Rigidbody2D body;

        private bool goLeft;
        private bool goRight;

        public string[] exceptioNames = new[] { "Arrow" };
        public bool canMove = true;
        public float horizontalSpeed = 0.5f;
        public float jumpMaxForce = 500f;

        /// <summary>
        /// Raised with this rocket, the other collider and the full collision. The null checks mean
        /// nothing happens when there are no subscribers.
        /// </summary>
        public event UnityAction<RocketChar, Collider2D, Collision2D> RocketCharHit;
        public event UnityAction<RocketChar, Collider2D> RocketCharTriggered; 

        private void Awake()
        {
            body = GetComponent<Rigidbody2D>();

            if (leftArrow != null)
            {
                leftArrow.SetActive(false);
            }

            if (rightArrow != null)
            {
                rightArrow.SetActive(false);
            }
        }

        public void addJump()
        {
            // A falling rocket has its velocity zeroed, so the whole jumpMaxForce is applied
            // instead of first cancelling the fall.
            if (body.velocity.y < 0)
            {
                // stop falling
                body.velocity = Vector2.zero;
            }

            // This is the force that would produce the current upward speed in one physics step.
            // For example, velocity.y 2, fixedDeltaTime 0.02 and mass 1 give 100, so 500 - 100 =
            // 400 is added.
            float impulse = (body.velocity.y / Time.fixedDeltaTime * body.mass);

            // If the rocket already rises fast enough that impulse reaches jumpMaxForce, no force
            // is added.
            if (jumpMaxForce - impulse > 0)
            {
                body.AddForce(new Vector2(0, jumpMaxForce - impulse));
            }
        }

        void OnTriggerEnter2D(Collider2D collider)
        {
            if (RocketCharTriggered != null)
            {
                RocketCharTriggered(this, collider);
            }
        }

        void OnCollisionEnter2D(Collision2D col)
        {
            if (RocketCharHit != null)
            {
                RocketCharHit(this, col.collider, col);
            }
        }

        protected virtual void FixedUpdate()
        {
            if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A) || goLeft)
            {
                moveLeft();
            }

            if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D) || goRight)
            {
                moveRight();
            }
        }

        public void moveLeft()
        {
            if (!canMove)
            {
                return;
            }

            // Called from FixedUpdate, so Time.deltaTime here equals the fixed step.
            float maxDist = horizontalSpeed * Time.deltaTime;
            Vector3 curPos = gameObject.transform.position;

            // A step that would pass minX is dropped rather than clamped. With minX -5, x -4.995
            // and a step of 0.01, the rocket stays at -4.995.
            if (curPos.x - maxDist >= minX)
            {
                curPos.x -= maxDist;
            }
            gameObject.transform.position = curPos;
        }

        public void moveRight()
        {
            if (!canMove)
            {
                return;
            }

            float maxDist = horizontalSpeed * Time.deltaTime;
            Vector3 curPos = gameObject.transform.position;

            // Same rule as moveLeft: a step that would pass maxX leaves the position unchanged.
            if (curPos.x + maxDist <= maxX)
            {
                curPos.x += maxDist;
            }
            gameObject.transform.position = curPos;
        }
    }

}

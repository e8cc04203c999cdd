using UnityEngine;

namespace EduUtils.Events
{
    /// <summary>
    /// Tells its listeners when another collider enters its trigger.
    /// </summary>
    public class ColliderEventSystem : MonoBehaviour
    {
        public delegate void ColliderDelegate(ColliderEventSystem trigger, Collider2D other);

        public event ColliderDelegate TriggerEntered;

        void OnTriggerEnter2D(Collider2D other)
        {
            if (TriggerEntered != null)
            {
                TriggerEntered(this, other);
            }
        }
    }
}

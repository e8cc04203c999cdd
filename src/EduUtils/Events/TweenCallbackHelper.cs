using UnityEngine;

namespace EduUtils.Events
{
    /// <summary>
    /// Lets an animation event (or a tween's callback) tell listeners that it reached its end.
    /// </summary>
    public class TweenCallbackHelper : MonoBehaviour
    {
        public delegate void TweenCallbackDelegate<T>(T arg);

        public event TweenCallbackDelegate<GameObject> TweenEventGameObject;

        /// <summary>
        /// Raises TweenEventGameObject with this GameObject; called by the animation event.
        /// </summary>
        public void raiseTweenEventGameObject()
        {
            if (TweenEventGameObject != null)
            {
                TweenEventGameObject(gameObject);
            }
        }
    }
}

using UnityEngine;

namespace EduUtils.Events
{
    /// <summary>
    /// Tells its listeners about mouse events on the object, naming the target as T.
    /// </summary>
    public class GenericMouseEvent<T> : MonoBehaviour
    {
        public delegate void MouseDelegate(T target, MouseEventType type);

        public event MouseDelegate MouseEvent;

        protected void raiseMouseEvent(T target, MouseEventType type)
        {
            if (MouseEvent != null)
            {
                MouseEvent(target, type);
            }
        }
    }
}

using UnityEngine;

namespace EduUtils.Events
{
    /// <summary>
    /// Raises MOUSE_DOWN when the mouse is pressed on the object's collider and CLICK when it is
    /// released over it, with the object as target.
    /// </summary>
    public class MouseEventSystem : GenericMouseEvent<GameObject>
    {
        void OnMouseDown()
        {
            raiseMouseEvent(gameObject, MouseEventType.MOUSE_DOWN);
        }

        void OnMouseUpAsButton()
        {
            raiseMouseEvent(gameObject, MouseEventType.CLICK);
        }
    }
}

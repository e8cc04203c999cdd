/*
 * The two kinds of mouse event MouseEventSystem raises: press and click.
 */
namespace EduUtils.Events
{
    public enum MouseEventType
    {
        MOUSE_DOWN,
        CLICK
    }
}

/*
 * Tracks a held on-screen button: a mouse-down on this object sets pressed, and Update clears it
 * again.
 */
using UnityEngine;
using EduUtils.Events;

namespace EduUtils.Games.Snake{
public class SnakeMobileInputButton : MonoBehaviour {

	public bool pressed;

	public enum Direction {LEFT, RIGHT, UP, DOWN, NONE}
	public Direction buttonDirection = Direction.NONE;

    // Use this for initialization
    void Start () {
        this.gameObject.AddComponent<MouseEventSystem>().MouseEvent += this.HandleMouseEvent;
    }


        void HandleMouseEvent(GameObject target, MouseEventType type)
        {
            if (type == MouseEventType.MOUSE_DOWN)
            {
                pressed = true;
            }
        }

        void Update () {
		if(!pressed){
			return;
		}
		// Release is checked anywhere on screen, so pressed clears even when the pointer has left
		// the button.
		if(Input.GetMouseButtonUp(0) || Input.GetMouseButtonUp(1) || Input.GetMouseButtonUp(2)){
			pressed = false;
		}
	}
}
}

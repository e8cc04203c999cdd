/*
 * Lets the player attach balloons to a physics body by clicking it. Each mouse-down plays a sound,
 * spawns a balloon at the clicked world point and joins it to this body through the balloon's
 * HingeJoint2D. The total is kept in MainWoodLifter.countTheBaloons on the object named SCRIPT; it
 * is raised here and lowered by Baloon when a balloon pops.
 */
using UnityEngine;
using EduUtils.Common;
using EduUtils.GameUtil;
using EduUtils.Visual;
using EduUtils.Events;
using EduUtils.Sound;

public class LiftableWood : MonoBehaviour
{
    #region SerializeFields
    [SerializeField] public GameObject BaloonPrefab;
	[SerializeField]public AudioClip putFX;
    #endregion //end Serialize Fields

    #region Variables
    private Rigidbody2D body;
	private SoundManager sManager;
	private SoundClip putFXClip;
	private bool canClick = true;
	#endregion //end Variables

    #region Awake
    private void Awake()
	{
		SoundManager.reset();
		sManager = SoundManager.getInstance();
		putFXClip = sManager.addSound(putFX, "SFX");
		this.gameObject.GetOrAddComponent<MouseEventSystem>().MouseEvent += this.doMouseEvent;
		body = this.gameObject.GetComponent<Rigidbody2D>();
	}
	#endregion //end Awake

	#region doMouseEvent
	private void doMouseEvent(GameObject target, MouseEventType type)
	{
		// Placement stops once the shared count reaches 20; further clicks do nothing until a
		// balloon pops or the level is reset.
		if (type == MouseEventType.MOUSE_DOWN && canClick && GameObject.Find("SCRIPT").GetComponent<MainWoodLifter>().countTheBaloons< 20)
		{               
            Vector3 mousePos = EDUCam.Instance.attachedCamera.ScreenToWorldPoint(EDUCam.Instance.mousePosition);
            // Flattened onto the z = 0 plane, whatever depth the camera conversion gives.
            mousePos.z = 0;
			sManager.Play (putFXClip);
			GameObject balloon = Instantiate(this.BaloonPrefab);
			balloon.transform.position = mousePos;
			// Kept under the level, so the balloons go with it when the level is destroyed.
			balloon.transform.parent = this.transform.parent;
			balloon.GetComponent<HingeJoint2D>().connectedBody = this.body;
			// The connected anchor is expressed in the connected body's local space, so the
			// clicked point is converted into this body's coordinates.
			balloon.GetComponent<HingeJoint2D>().connectedAnchor = this.transform.InverseTransformPoint(mousePos);
            GameObject.Find("SCRIPT").GetComponent<MainWoodLifter>().countTheBaloons++;
		}
	}
	#endregion //end doMouseEvent
}

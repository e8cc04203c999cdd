using UnityEngine;
/*
 * StopOwl - stops the owl's animation
 */
public class StopOwl : MonoBehaviour 
{

	/*
	 * animator - owl's animator
	 */
	public Animator animator;
	
	void Start () 
	{
	
	}
	
	/*
	 * stopThere - stops the owl's animation
	 */
	public void stopThere()
	{
		// Turning the animator off freezes the owl in its current pose.
		this.animator.enabled = false;//owl's animator
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}

using UnityEngine;

/// <summary>
/// Lets an animation event return the given animator to idle.
/// </summary>
public class PlayIdle : MonoBehaviour {

    public Animator animator;

	// Use this for initialization
	void Start () {
	
	}
	


    public void backToIdle()
    {
        animator.Play("idle", 0);
    }

	// Update is called once per frame
	void Update () {
	
	}
}

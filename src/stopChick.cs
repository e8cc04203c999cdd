/*
 * Puts the assigned animator back into its idle state when stopIt is called.
 */
using UnityEngine;

public class stopChick : MonoBehaviour {

    public Animator animator;

    public stopChick()
    {
    }

    public void stopIt()
    {
        animator.Play("idle", 0);
    }

}

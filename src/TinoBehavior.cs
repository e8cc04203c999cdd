/*
 * Ties an animator to the Eggs object in reference: addOmlets shows the next omlet, returns to
 * idle and re-enables clicking, and 2D trigger contacts are passed on to reference.
 */
using UnityEngine;

public class TinoBehavior : MonoBehaviour
{
    public Eggs reference;
    public Animator tino;

    // Use this for initialization
    void Start()
    {
    }

    public void addOmlets()
    {
       // omletCounter indexes the next omlet to show and moves on by one each call.
       reference.omlets[reference.omletCounter].SetActive(true);
        reference.omletCounter++;
        tino.Play("idle", 0);
        reference.canClick = true;
    }

    public void stopHim()
    {
        tino.StopPlayback();
    }

    public void goToIdle()
    {
        tino.Play("idle", 0);
    }

    // Update is called once per frame
    void Update()
    {
        


    }

    void OnTriggerEnter2D (Collider2D other)
    {
        reference.tajaaasTouchingTino(other.gameObject);
    }

}

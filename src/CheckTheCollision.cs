using UnityEngine;
using EduUtils.Sound;
/*
 * CheckTheCollision - this script is attached to the owl - the colliding point of the balloon
 */
public class CheckTheCollision : MonoBehaviour 
{

	public GameObject effect;//effect when the balloon is hit

	public BalloonPoff reference;
	
	public AudioClip popFX;
	
	private SoundManager sManager;
	
	private SoundClip popFXClip;

	void Start () 
	{
		// This resets the shared sound manager too, so it runs in the same Start phase as the game
		// script.
		SoundManager.reset ();
		sManager = SoundManager.getInstance ();
		
		popFXClip = sManager.addSound (popFX, "SFX");
	}
	
	void  OnTriggerEnter2D (Collider2D other)
	{
		Debug.Log ("is touching");
		GameObject go = Instantiate(effect);
		go.transform.position = other.transform.position;

		this.sManager.Play (popFXClip);

		// The balloon is removed before counting, so the same balloon is counted only once.
		Destroy(other.gameObject);
		reference.countRaise ();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}

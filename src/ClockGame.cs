using UnityEngine;
using System.Collections.Generic;
using EduUtils.Interface;
using EduUtils.GameUtil;
using EduUtils.Visual;
using EduUtils.Events;
using EduUtils.Common;
using EduUtils.GameUtil.RandomizerRules;
using EduUtils.Sound;


/*
 * ClockGame - the main class for clocks objects
 */
public class ClockGame : MainGameScript
{
	public ParticleSystemCleaner goodEffect;
	public DigitalClockFace[] digitalClocks;
	public ClockFace analogClock;
	
	
	/* how many questions have been asked so far
	 */
	[ReadOnly]
	public int asked;
	public int questionsToAsk = 5;
	
	/*
	 * minutes - the time allocated to every clock
	 */
	public int[] minutes = {0, 30};
	
	/*
	 *  when it is disabled, the digital clocks cannot send a mouse event
	 */
	[ReadOnly]
	public bool canClick  =  true;
	
	/*
	 * the randomizer that decides the correct result
	 */
	public Randomizer correctRandom;

	public AudioClip bg;
	public AudioClip goodFX;
	public AudioClip badFX;
	
	public LifeHUD lifeHUD;
	private SoundManager sManager;
	
	private SoundClip goodFXClip;
	private SoundClip badFXClip;
	private SoundClip bgClip;
	
	/*
	 * the already clicked wrong digital clock the player cannot choose them again
	 */
	List<GameObject> clickedAlready;
	
	// Use this for initialization
	void Start ()
	{


		SoundManager.reset ();
		sManager = SoundManager.getInstance ();
		
		bgClip = sManager.addSound (bg, "BACKGROUND");
		goodFXClip = sManager.addSound (goodFX, "SFX");
		badFXClip = sManager.addSound (badFX, "SFX");

		


		sManager.getLayerByName ("BACKGROUND").Volume = 0.126f; // raport 15 la 119
		sManager.Play (bgClip).loop = true;

		// Uses 1-based indexes; askQuestion subtracts 1 to pick a digital clock.
		correctRandom  = new Randomizer(1, digitalClocks.Length);
		
		// choose the first question
		askQuestion ();
		
		// subscribe to all the digital clock events
		foreach (DigitalClockFace clock in digitalClocks) {
			clock.gameObject.GetOrAddComponent<MouseEventSystem> ().MouseEvent += digitalClockClick;
		}
	}
	
	/*
	 * digitalClockClick - handle digital clock events, check if the right one is clicked
	 */
	void digitalClockClick (GameObject go, MouseEventType type)
	{
		// Clicks are ignored while the correct-answer effect plays and on clocks already found
		// wrong.
		if (!canClick || clickedAlready.Contains(go))
			return;
		
		if (type == MouseEventType.MOUSE_DOWN) {
			DigitalClockFace clock = go.GetComponent<DigitalClockFace> ();
			if (clock.minutes == analogClock.minutes && clock.hours == analogClock.hours) {
				// the player click on the right choice
				
				Vector3 pos = EDUCam.Instance.attachedCamera.ScreenToWorldPoint(EDUCam.Instance.mousePosition);
				pos.z = 0;
				// The next question comes only when the effect ends, in HandleParticleSystemDone.
				Instantiate(goodEffect, pos, new Quaternion()).ParticleSystemDone += HandleParticleSystemDone;
				sManager.Play(goodFXClip);
				canClick = false;
				
			}
			else
			{
				clickedAlready.Add(go);
				if (lifeHUD.decreaseLifes() == 0)
				{
					Debug.Log("end game bad!");
					canClick = false;
					// end game bad
					die(0);
				}
				else{
					Debug.Log("bad click");
					this.sManager.Play(badFXClip);
				}
			}
		}
	}
	/*
	 * HandleParticleSystemDone - check the number of asked questions and asks the next one
	 */
	void HandleParticleSystemDone (ParticleSystemEvent target)
	{
		asked ++;
		// The game is won after questionsToAsk correct answers.
		if (asked >= questionsToAsk) {
			Debug.Log("end game good!");
			// end game good
			die(1);
		}
		else
			askQuestion ();
		
	}
	
	/*
	 * ask a question
	 */
	void askQuestion ()
	{
		canClick = true;
		clickedAlready = new List<GameObject>();
		
		Randomizer hoursRandom = Randomizer.CreateRandomizer<SemiRandom> (1, 23);
		Randomizer minutesRandom = Randomizer.CreateRandomizer<SemiRandom> (1, minutes.Length);
		bool hasSameHours = false;
		// All clocks are drawn again until no two show the same time, counting 5:30 and 17:30 as
		// equal.
		while (!hasSameHours) 
		{
			hasSameHours = true;
			
			List<string> values = new List<string> ();
			foreach (DigitalClockFace clock in digitalClocks) 
			{
				clock.hours = hoursRandom.getRandom ();
				clock.minutes = minutes[minutesRandom.getRandom () -1];
				if (values.Contains (clock.ToString ()) || values.Contains (clock.ToString (true)))
					hasSameHours = false;
				else {
					values.Add (clock.ToString ());
					values.Add (clock.ToString (true));
				}
			}
		}
		
		// one of them is the result
		analogClock.hours = digitalClocks[correctRandom.getRandom() -1 ].hours;
		// Reads the last value drawn by correctRandom, so hours and minutes both come from the
		// same clock.
		analogClock.minutes = digitalClocks[correctRandom.randomRule.getLastBlock () - 1].minutes;				
	}
	
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}

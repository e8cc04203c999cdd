/*
 * Runs an arithmetic round seven times: Randomizer picks a first number with bounds 19 and 31, a
 * second with bounds 1 and 9, and an add-or-subtract sign. The digits of the first number and of
 * the result are shown through ObjectSequence child indices. The player moves the nr digit with
 * the plus and minus buttons and presses ok; a match with the second number wins the round, and a
 * mismatch costs a life. canClick gates all three buttons and is turned on only when the gray bar
 * tween finishes.
 */
using System;
using UnityEngine;
using EduUtils.Events;
using DG.Tweening;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Visual;
using EduUtils.GameUtil;
using System.Collections.Generic;

public class MainTermostat : MainGameScript
{
	public GameObject plusBtn;
	public GameObject minusBtn;
	public GameObject okBtn;
	public GameObject nr;
	public GameObject grayBar;
	public GameObject effect;
	public GameObject questionMark;
	public GameObject jelek;
	public AudioClip bg;
	public AudioClip goodFX;
	public AudioClip badFX;
	public LifeHUD lifeHUD;
	
	public GameObject[] firstTerm = new GameObject[2];
	public GameObject[] endTerm = new GameObject[2];
	public GameObject[] tinoNr = new GameObject[2];
	
	Randomizer firstTermRand = new Randomizer(19, 31, false);
	Randomizer secondTermRand = new Randomizer(1, 9, false);
	
	int firstNr;
	int secondNr;
	int totalNr;
	
	bool canClick;
	
	int counter;
	
	EduUtils.Sound.SoundManager sManager;
	EduUtils.Sound.SoundClip goodFXClip;
	EduUtils.Sound.SoundClip badFXClip;
	EduUtils.Sound.SoundClip bgClip;
	
	List<GameObject> clickedAlready;

	void Start ()
	{
		SoundManager.reset ();
		sManager = SoundManager.getInstance ();
		bgClip = sManager.addSound (bg, "BACKGROUND");
		goodFXClip = sManager.addSound (goodFX, "SFX");
		badFXClip = sManager.addSound (badFX, "SFX");
		sManager.getLayerByName ("BACKGROUND").Volume = 0.126f;
		sManager.Play (bgClip).loop = true;
		
		// The handlers get every mouse event and act only on CLICK themselves.
		plusBtn.AddComponent<MouseEventSystem> ().MouseEvent += up;
		minusBtn.AddComponent<MouseEventSystem> ().MouseEvent += down;
		okBtn.AddComponent<MouseEventSystem> ().MouseEvent += check;
		
		
		doGame();
	}
	
	void doGame ()
	{		
		firstNr = firstTermRand.getRandom(); 
		Debug.Log(firstNr);
		secondNr = secondTermRand.getRandom(true); 
		Debug.Log(secondNr);
		
		// 0 selects addition and 1 selects subtraction, and the same value picks the sign child
		// shown by jelek.
		int addOrSubstract = new Randomizer(0, 1, false).getRandom();
		
		if(addOrSubstract == 0)
		{
			totalNr = firstNr + secondNr;
		}
		else
		{
			totalNr = firstNr - secondNr;
		}
		
		jelek.GetComponent<ObjectSequence>().CurrentChildIndex = (uint)addOrSubstract;
		
		// Splits two-digit numbers into tens and units child indices. For example, 27 minus 4
		// gives totalNr 23, shown as 2 and 3; with these bounds the result stays between 10 and
		// 40, so two digits are enough.
		firstTerm[0].GetComponent<ObjectSequence>().CurrentChildIndex = (uint)Mathf.FloorToInt(firstNr/10);
		firstTerm[1].GetComponent<ObjectSequence>().CurrentChildIndex = (uint)(firstNr % 10);
		endTerm[0].GetComponent<ObjectSequence> ().CurrentChildIndex = (uint)Mathf.FloorToInt (totalNr / 10);
		endTerm[1].GetComponent<ObjectSequence> ().CurrentChildIndex = (uint)(totalNr % 10);
		tinoNr[0].GetComponent<ObjectSequence> ().CurrentChildIndex = (uint)Mathf.FloorToInt (totalNr / 10);
		tinoNr[1].GetComponent<ObjectSequence> ().CurrentChildIndex = (uint)(totalNr % 10);
		
		// The bar slides to x = -2.07 + 0.21 per unit, for example 3.60 for 27, and input opens
		// only in katt once the one-second tween completes.
		grayBar.transform.DOMove(new Vector3(-2.07f +0.21f*firstNr, grayBar.transform.position.y, 0), 1).OnComplete(katt);
	}
	
	private void katt()
	{
		// A fresh list clears any ok presses rejected in the previous round.
		clickedAlready = new List<GameObject> ();
		canClick = true;
	}
	
	void check (GameObject target, MouseEventType type)
	{
		if (type == MouseEventType.CLICK && canClick && !clickedAlready.Contains(target))
		{
			// Only the magnitude is compared; the player never enters the sign, which is already
			// shown.
			if(secondNr == nr.GetComponent<ObjectSequence> ().CurrentChildIndex)
			{
				Debug.Log("ok");
				sManager.Play(goodFXClip);
				// Input stays off through the bar's move to the result and the two-second wait
				// before reloadGame.
				canClick = false;
				GameObject effectInstance = Instantiate(effect);
				effectInstance.transform.position = target.transform.position;
				grayBar.transform.DOMove(new Vector3(-2.07f + 0.21f * totalNr, grayBar.transform.position.y, 0), 1);
				Invoke("reloadGame", 2);
			}
			else
			{
				Debug.Log("nem ok");
				// The target here is the ok button, so after a wrong answer further ok presses are
				// ignored until plus or minus changes the digit and clears this list.
				clickedAlready.Add(target);
				// A return of 0 from decreaseLifes ends the game as a loss.
				if(lifeHUD.decreaseLifes() == 0)
				{
					Debug.Log("end game bad!");
					die(0);
				}
				else
				{
					Debug.Log("bad click");
					sManager.Play(badFXClip);
				}
			}
		}
	}
	
	void reloadGame ()
	{
		canClick = false;
		// counter counts correctly answered rounds; the seventh ends the game as a win.
		counter ++;
		if(counter == 7)
		{
			Debug.Log("end game good");
			die(1);
		}
		else
		{
			// Puts the bar back at the zero position and the digit back to 0. canClick stays false
			// until the next bar tween completes.
			grayBar.transform.position = new Vector3(-2.07f, grayBar.transform.position.y, 0);
			nr.GetComponent<ObjectSequence>().CurrentChildIndex = 0;
			doGame();
		}
	}
	
	void down (GameObject target, MouseEventType type)
	{
		// The digit stays within 0 to 9: down stops at 0 and up stops at 9.
		if (type == MouseEventType.CLICK && canClick && nr.GetComponent<ObjectSequence> ().CurrentChildIndex > 0)
		{
			nr.GetComponent<ObjectSequence> ().CurrentChildIndex = nr.GetComponent<ObjectSequence> ().CurrentChildIndex - 1;
			canClick = true;
			clickedAlready = new List<GameObject> ();
		}
	}
	
	void up (GameObject target, MouseEventType type)
	{
		if (type == MouseEventType.CLICK && canClick && nr.GetComponent<ObjectSequence> ().CurrentChildIndex < 9)
		{
			nr.GetComponent<ObjectSequence> ().CurrentChildIndex = nr.GetComponent<ObjectSequence> ().CurrentChildIndex + 1;
			canClick = true;
			clickedAlready = new List<GameObject> ();
		}
	}

	void Update ()
	{
	}
}

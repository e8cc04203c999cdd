using UnityEngine;
using EduUtils.Sound;
using EduUtils.Visual;
using EduUtils.Events;
using EduUtils.Interface;
using EduUtils.GameUtil;
using DG.Tweening;
using System.Collections.Generic;



/*
 * Umbrela
 * Througth this game, Ursul has to help a cute quirrel select the right summation numbers
 */
public class Umbrela : MainGameScript 
{
	
	public GameObject symb1;
	/* symb1 - the game has for symbols, that correspond to the 
	 * addition or substraction opperation. This one is the first
	 */

	public GameObject nr12;
	// nr12 - the first number that is generated on the left side of the game screen
	
	public GameObject bifTotal1;
	/* bifTotal1 - four buttons, the right ones will make the cute quirrel happy,
	 * and screen will change in the next mini-game 
	 */
	
	public GameObject nr21;
	public GameObject bifTotal2;
	public GameObject symb3;
	public GameObject bifTotal3;
	public GameObject bifTotal4;

	public GameObject effect;//effect on good click

	public SpriteRenderer white;//screen flashes white after every mini-game

	public AudioClip bg;
	public AudioClip goodFX;
	public AudioClip badFX;
	
	
	public   LifeHUD lifeHUD;//life system for this game
	
	/*
	 * upArrow - up arrows that give a calue
	 */
	public GameObject[] upArrow  = new GameObject[8];
	
	/*
	 * downArrow - down arrows that give a calue
	 */
	public GameObject[] downArrow  = new GameObject[8];
	
	/*
	 * total - frame for every number
	 */
	public GameObject[] total = new GameObject[8];
	
	/*
	 * allBif - includes all buttons
	 */
	List<GameObject> allBif = new List<GameObject> ();
	
	
	//to be disable on wrong click
	bool canClick  = true;
	
	/// <summary>
	/// Number of rows answered correctly in the current screen; reaching 4 ends the screen and
	/// fadeScreen resets it to 0.
	/// </summary>
	int counter;
	
	
	/// <summary>
	/// Expected results of the four rows, compared digit by digit with the two total frames of each
	/// row in check.
	/// </summary>
	int totalNr1;
	int totalNr2;
	int totalNr3;
	int totalNr4;
	
	/*
	 * clickedAlready - number of buttons clicked that have a wrong result
	 */
	List<GameObject> clickedAlready;
	
	/*
	 * clickedAlreadyFinal - right buttons that have been clicked
	 */
	List<GameObject> clickedAlreadyFinal;
	
	/* first number has an intiger number higher than 1 digit,
	 * so we create a special reandomizer for it
	 */
	Randomizer firstNrRand = new Randomizer (20, 90);//e una ideie de random pentru primele numere care trebuie sa 
	//fie de 2 cifre
	
	/*
	 * nr11 - the left number on the screan- first digit of the umber
	 */
	public GameObject[] nr11 = new GameObject[2];
	
	/*
	 * nr22 - the left number on the screan- second digit of the umber
	 */
	public GameObject[] nr22  = new GameObject[2];

	/// <summary>
	/// Completed screens; the second one that ends with all rows right finishes the game with
	/// die(1).
	/// </summary>
	int rounds;

	private SoundManager sManager;
	
	private SoundClip goodFXClip;
	private SoundClip badFXClip;
	private SoundClip bgClip;


	void Start () 
	{
		// The sound manager is reset before use so that sounds registered by an earlier scene are
		// not kept.
		SoundManager.reset ();
		sManager = SoundManager.getInstance ();

		bgClip = sManager.addSound (bg, "BACKGROUND");
		goodFXClip = sManager.addSound (goodFX, "SFX");
		badFXClip = sManager.addSound (badFX, "SFX");

		// The background layer is set quieter than the effects so the correct and wrong sounds
		// stay audible.
		sManager.getLayerByName ("BACKGROUND").Volume = 0.126f; // raport 15 la 119
		sManager.Play (bgClip).loop = true;

		allBif.Add (bifTotal1);
		allBif.Add (bifTotal2);
		allBif.Add (bifTotal3);
		allBif.Add (bifTotal4);
		// The four answer buttons are reused for every screen, so their handlers are attached only
		// once here.
		for (int i = 0; i < allBif.Count; i++) 
		{
			allBif[i].AddComponent<MouseEventSystem> ().MouseEvent += check;
		}


		//assign mouse Events
		for (int i = 0; i < 8; i++) 
		{
			upArrow [i].AddComponent<MouseEventSystem> ().MouseEvent += numberUp;
			downArrow [i].AddComponent<MouseEventSystem> ().MouseEvent += numberDown;
		}

		// doGame must run after the lists are filled, because it reactivates every button in
		// allBif.
		doGame ();
	}
	
	/*
	 * numberDown - decrease the value of a down arrow
	 */
	void numberDown(GameObject target, MouseEventType type)
	{
		// Arrows already added to clickedAlreadyFinal belong to a solved row and stay locked.
		if (type == MouseEventType.MOUSE_DOWN && canClick && !clickedAlreadyFinal.Contains(target))
		{
			int indx  = System.Array.IndexOf(downArrow, target);
			// Changing a digit clears the wrong-answer list, so a button clicked wrongly can be
			// tried again with the new digits.
			clickedAlready  = new List<GameObject> ();
			// Digit frames stop at 0; pressing down on 0 does nothing.
			if (total [indx].gameObject.GetComponent<ObjectSequence> ().CurrentChildIndex > 0) 
			{
				total [indx].gameObject.GetComponent<ObjectSequence> ().CurrentChildIndex--;
			}
		}
	}
	
	/*
	 * numberUp - increase the value of a up arrow
	 */
	void numberUp(GameObject target, MouseEventType type)
	{
		if (type == MouseEventType.MOUSE_DOWN && canClick && !clickedAlreadyFinal.Contains(target))
		{
			int indx  = System.Array.IndexOf(upArrow, target);
			clickedAlready  = new List<GameObject> ();
			// Digit frames stop at 9; pressing up on 9 does nothing.
			if (total [indx].gameObject.GetComponent<ObjectSequence> ().CurrentChildIndex < 9) 
			{
				total [indx].gameObject.GetComponent<ObjectSequence> ().CurrentChildIndex ++;
			}
		}
	}
	
	/*
	 * doGame - initialize all the numbers and  the signs
	 */
	void doGame()
	{
		canClick  = true;
		clickedAlready  = new List<GameObject> ();
		clickedAlreadyFinal  = new List<GameObject> ();
		for (int i = 0; i < allBif.Count; i++) 
		{
			allBif [i].SetActive (true);
		}


		// first number is generates with 2 digts, one for every nr11 object
		int nr11Value = firstNrRand.getRandom ();// an interger number between 20, 90

		// Example: 47 gives tens digit 4 and units digit 7; the randomizer range keeps the tens
		// digit between 2 and 9.
		nr11 [0].gameObject.GetComponent<ObjectSequence> ().CurrentChildIndex = (uint)Mathf.FloorToInt (nr11Value / 10); // first digit is between 2 and 9
		nr11 [1].gameObject.GetComponent<ObjectSequence> ().CurrentChildIndex = (uint)nr11Value % 10;				// second digit is between 0 and 9
		
		// secon number
		Randomizer digitRand = new Randomizer (1, 9);
		int nr12Value = digitRand.getRandom ();
		nr12.gameObject.GetComponent<ObjectSequence> ().CurrentChildIndex = (uint)nr12Value;
		
		// symbol
		Randomizer symbolRand = new Randomizer (0, 1);
		// 0 selects addition and 1 subtraction, and the same value is the symbol frame index.
		int symbol1 = symbolRand.getRandom (true);
		if (symbol1 == 0) 
		{
			totalNr1  = nr11Value + nr12Value;
			symb1.GetComponent<ObjectSequence> ().CurrentChildIndex = 0;
		} 
		else 
		{
			// The first number is at least 20 and the second at most 9, so a subtraction result is
			// never negative.
			totalNr1  = nr11Value - nr12Value;
			symb1.GetComponent<ObjectSequence> ().CurrentChildIndex = 1;
		}
		
		// second row
		int nr21Value = digitRand.getRandom ();
		nr21.gameObject.GetComponent<ObjectSequence> ().CurrentChildIndex = (uint)nr21Value;
		
		// second number is also 2 digts
		int nr22Value = firstNrRand.getRandom ();
		nr22 [0].gameObject.GetComponent<ObjectSequence> ().CurrentChildIndex = (uint)Mathf.FloorToInt (nr22Value / 10);
		nr22 [1].gameObject.GetComponent<ObjectSequence> ().CurrentChildIndex = (uint)nr22Value % 10;
		
		// Row 2 is always an addition; example: 6 + 58 gives 64.
		totalNr2  = nr21Value + nr22Value;
		
		// symbol
		int symbol3 = symbolRand.getRandom (true);
		if (symbol3 == 0) 
		{
			totalNr3  = nr11Value + nr21Value;
			symb3.gameObject.GetComponent<ObjectSequence> ().CurrentChildIndex = 0;
		} 
		else 
		{
			totalNr3  = nr11Value - nr21Value;
			symb3.gameObject.GetComponent<ObjectSequence> ().CurrentChildIndex = 1;
		}
		
		// Row 4 adds the single digit of row 1 to the two-digit number of row 2, so its result can
		// exceed 90.
		totalNr4  = nr12Value + nr22Value;
		
	}
	
	/*
	 * check - check it the result corresponds to one of the buttons
	 */
	void check(GameObject target, MouseEventType type)
	{
		// A button that was already judged wrong or right is ignored until the digits change or
		// the screen restarts.
		if (type == MouseEventType.MOUSE_DOWN  && canClick && !clickedAlready.Contains(target) && !clickedAlreadyFinal.Contains(target)) // u clicked the result
		{
			// Each row is identified by the answer button's scene name, so renaming those objects
			// stops the row from being accepted.
			if (target.name  == "bifa rosie" 
			    && total [0].gameObject.GetComponentInChildren<ObjectSequence> ().CurrentChildIndex == Mathf.FloorToInt (totalNr1 / 10) 
			    && total [1].gameObject.GetComponentInChildren<ObjectSequence> ().CurrentChildIndex == (uint)totalNr1 % 10) 
			{
				Debug.Log ("ok");
				this.sManager.Play(goodFXClip);
				GameObject go = Instantiate(effect);
				go.transform.position = new Vector3(target.transform.position.x - 2, target.transform.position.y, 0);
				// Locking the button and the four arrows of the row keeps a solved answer from
				// being changed.
				clickedAlreadyFinal.Add (target);
				target.SetActive (false);
				clickedAlreadyFinal.Add (upArrow [0]);
				clickedAlreadyFinal.Add (downArrow [0]);
				clickedAlreadyFinal.Add (upArrow [1]);
				clickedAlreadyFinal.Add (downArrow [1]);
				counter++;
				// Only the fourth solved row ends the screen, and clicks are blocked while the
				// fade is pending.
				if (counter == 4)
				{
					Debug.Log("end round");
					canClick  =false;
					Invoke("fadeScreen", 2);
				}
			}
			
			else if (target.name  == "bifa rosie (1)" 
			         && total [2].gameObject.GetComponentInChildren<ObjectSequence> ().CurrentChildIndex == Mathf.FloorToInt (totalNr2 / 10) 
			         && total [3].gameObject.GetComponentInChildren<ObjectSequence> ().CurrentChildIndex == (uint)totalNr2 % 10) 
			{
				Debug.Log ("ok");
				this.sManager.Play(goodFXClip);
				GameObject go = Instantiate(effect);
				go.transform.position = new Vector3(target.transform.position.x - 2, target.transform.position.y, 0);
				clickedAlreadyFinal.Add (target);
				target.SetActive (false);
				clickedAlreadyFinal.Add (upArrow [2]);
				clickedAlreadyFinal.Add (downArrow [2]);
				clickedAlreadyFinal.Add (upArrow [3]);
				clickedAlreadyFinal.Add (downArrow [3]);
				counter++;
				if (counter == 4)
				{
					Debug.Log("end round");
					canClick  =false;
					Invoke("fadeScreen", 2);
				}
			}
			
			else if (target.name  == "bifa rosie (2)" 
			         && total[4].gameObject.GetComponentInChildren<ObjectSequence>().CurrentChildIndex == Mathf.FloorToInt(totalNr3/10) 
			         && total[5].gameObject.GetComponentInChildren<ObjectSequence>().CurrentChildIndex ==  (uint)totalNr3 % 10) 
			{
				Debug.Log ("ok");
				this.sManager.Play(goodFXClip);
				GameObject go = Instantiate(effect);
				go.transform.position = new Vector3(target.transform.position.x - 2, target.transform.position.y, 0);
				clickedAlreadyFinal.Add (target);
				target.SetActive (false);
				clickedAlreadyFinal.Add (upArrow [4]);
				clickedAlreadyFinal.Add (downArrow [4]);
				clickedAlreadyFinal.Add (upArrow [5]);
				clickedAlreadyFinal.Add (downArrow [5]);
				counter++;
				if (counter == 4)
				{
					Debug.Log("end round");
					canClick  =false;
					Invoke("fadeScreen", 2);
				}
				
			}
			
			else if (target.name  == "bifa rosie (3)" && total[6].gameObject.GetComponentInChildren<ObjectSequence>().CurrentChildIndex == Mathf.FloorToInt(totalNr4/10) && total[7].gameObject.GetComponentInChildren<ObjectSequence>().CurrentChildIndex ==  (uint)totalNr4 % 10) 
			{
				Debug.Log ("ok");
				this.sManager.Play(goodFXClip);
				GameObject go = Instantiate(effect);
				go.transform.position = new Vector3(target.transform.position.x - 2, target.transform.position.y, 0);
				clickedAlreadyFinal.Add (target);
				target.SetActive (false);
				clickedAlreadyFinal.Add (upArrow [6]);
				clickedAlreadyFinal.Add (downArrow [6]);
				clickedAlreadyFinal.Add (upArrow [7]);
				clickedAlreadyFinal.Add (downArrow [7]);
				counter++;
				if (counter == 4)
				{
					Debug.Log("end round");
					canClick  =false;
					Invoke("fadeScreen", 2);
				}
			}
			else // the choice isn't right  
			{
				// A wrong answer costs a life and the button stays blocked until a digit changes.
				Debug.Log("nem ok");
				clickedAlready.Add (target);
				// When no lives remain the game ends as lost instead of playing the error sound.
				if (lifeHUD.decreaseLifes() == 0)
				{
					Debug.Log ("end game bad!");
					canClick  =false;
					die(0);
					// end game bad
				}
				else{
					Debug.Log("bad click");
					this.sManager.Play(badFXClip);
				}
			}
		}
	}
	
	/*
	 * fadeScreen - end mini-game, the screen fade in a white color with the same colour and then start another mini-game 
	 */
	void fadeScreen()
	{
		rounds++;
		if (rounds == 2) 
		{
			Debug.Log ("end Game Good");
			die(1);
			return;
		}
		// Counter and digit frames are reset before the new numbers appear, so leftover answers do
		// not count.
		counter = 0;
		for (int i = 0; i < total.Length; i++) 
		{
			
			total[i].gameObject.GetComponent<ObjectSequence> ().CurrentChildIndex = 0;
		}
		white.gameObject.SetActive (true);
		// The screen fades to white in 0.5 s, new numbers are drawn while it is fully white, then
		// it fades back over the next 0.5 s.
		white.DOFade (1, 0.5f).OnComplete (doGame);
		white.DOFade (0, 0.5f).SetDelay (0.5f);
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}

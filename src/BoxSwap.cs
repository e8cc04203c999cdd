/*
 * Runs a number-balancing puzzle. A two-digit target is drawn, and boxes showing 1 to 9 are dealt
 * so that each column's numbers can add up to it. A few boxes are then swapped across columns, and
 * the player restores the totals by clicking one box in each of two columns. Start sets up sound
 * and calls doGame, which picks the target for the round and calls divisionAndNumbers to deal.
 * boxChanger handles clicks and tweens the chosen pair, and fallDown gives the boxes back their
 * physics when the tween ends. Update sums each column every frame while canCalculate is set,
 * shows the totals and decides the win, then reloadGame moves the round counter on.
 */
using DG.Tweening;
using UnityEngine;
using EduUtils.GameUtil;
using System.Collections.Generic;
using EduUtils;
using EduUtils.Common;
using EduUtils.Sound;
using EduUtils.Visual;
using EduUtils.Events;
using EduUtils.Interface;
using DG.Tweening.Core;

/// <summary>
/// Round state lives in fields shared by all methods: curLvl picks the layout (0 has two columns, 1
/// has three), counter counts rounds within that layout, and canClick, canCalculate and wonGame
/// gate input and scoring.
/// </summary>
public class BoxSwap : MainGameScript {
	/// <summary>
	/// Layout roots indexed by curLvl; doGame hides every one of them and divisionAndNumbers shows
	/// only the current one.
	/// </summary>
	public GameObject[] levels = new GameObject[2];
	/// <summary>
	/// Digit displays for the target: element 0 shows the tens and element 1 the units.
	/// </summary>
	public GameObject[] numbersOnBoard = new GameObject[2];
	/// <summary>
	/// Column total digits for the first layout, in the order left tens, left units, right tens,
	/// right units.
	/// </summary>
	public GameObject[] numbersOnBoxesLvl1 = new GameObject[4];
	/// <summary>
	/// Column total digits for the second layout, for left, middle and right in turn, each as tens
	/// then units.
	/// </summary>
	public GameObject[] numbersOnBoxesLvl2 = new GameObject[6];
	/// <summary>
	/// Elements 0 and 1 are the win effect spots for the first layout; elements 2 to 4 serve the
	/// second.
	/// </summary>
	public GameObject[] effectPos = new GameObject[5];
	/// <summary>
	/// Column lights, with child 0 off and child 1 lit; 0 and 1 belong to the first layout, and 2
	/// to 4 to the left, middle and right columns of the second.
	/// </summary>
	public GameObject[] redLight = new GameObject[5];
	public GameObject  effect;
	public SpriteRenderer whiteFade;
	public AudioClip bg;
	public AudioClip goodFX;
	public AudioClip clickFX;
	/// <summary>
	/// Cleared while a swap is in flight or once a round is settled, so clicks made then do
	/// nothing.
	/// </summary>
	private bool canClick=true;
	/// <summary>
	/// The box chosen in each column; the matching PosX field holds its x at click time, and each
	/// swap sends a box to the other box's stored x.
	/// </summary>
	private GameObject leftBox;
	private GameObject rightBox;
	private GameObject middleBox;
	/// <summary>
	/// 0 for the two-column layout and 1 for the three-column one; reaching 2 ends the game in
	/// reloadGame.
	/// </summary>
	private int curLvl;
	private float fistBoxPosX;
	private float secondBoxPosX;
	private float middleBoxPosX;
	private Randomizer mainRandom;
	/// <summary>
	/// The total every column must reach; it is set to 0 once a round is settled.
	/// </summary>
	private int mainTotal;
	/// <summary>
	/// Rounds finished in the current layout, from 0 to 5; it chooses both the target range and the
	/// number of scrambling swaps.
	/// </summary>
	private int  counter;
	/// <summary>
	/// Boxes of the current layout in name order, rebuilt on every deal and read by the click
	/// handler and Update.
	/// </summary>
	private List<GameObject> currentBoxesOnStage = new List<GameObject>();
	private List<GameObject> boxesLeftLvl1;
	private List<GameObject> boxesRightLvl1;
	private List<GameObject> boxesLeftLvl2;
	private List<GameObject> boxesRightLvl2;
	private List<GameObject> boxesMiddleLvl2;
	private int leftSideTotal; 
	private int rightSideTotal; 
	private int middleTotal; 
	/// <summary>
	/// False from the start of a swap tween until fallDown, so Update does not sum boxes while they
	/// are in the air between columns.
	/// </summary>
	private bool canCalculate=true;
	/// <summary>
	/// Three sets of four box numbers, each summing to mainTotal; the first layout uses two sets
	/// and the second uses all three.
	/// </summary>
	private int[] numberFr;
	private int[] numberFr1;
	private int[] numberFr2;
	/// <summary>
	/// Shuffled orders; in the second layout, element 0 after shuffling picks which pair of columns
	/// gets scrambled.
	/// </summary>
	private int[] lvl1BoxNr;
	private int[] lvl2BoxNr;

	/// <summary>
	/// Set on a win so Update stops scoring until doGame clears it.
	/// </summary>
	private bool wonGame;

	/// <summary>
	/// Swaps made this round; a match reached with no swaps is dealt again rather than scored.
	/// </summary>
	private int swapCount;
	#region SOUND

	SoundManager sManager;
	EduUtils.Sound.SoundClip goodFXClip;
	EduUtils.Sound.SoundClip clickFXClip;
	EduUtils.Sound.SoundClip bgClip;

	#endregion
	// Use this for initialization
	void Start() {
		// Resets the shared sound manager, then registers this scene's clips on a background layer
		// and an effects layer and loops the music at low volume before the first deal.
		SoundManager.reset();
		sManager = EduUtils.Sound.SoundManager.getInstance();
		bgClip = sManager.addSound(bg, "BACKGROUND");
		goodFXClip = sManager.addSound(goodFX, "SFX");
		clickFXClip = sManager.addSound(clickFX, "SFX");
		sManager.getLayerByName("BACKGROUND").Volume = 0.126f;
		sManager.Play(bgClip).loop = true;
		doGame();
	}

	/// <summary>
	/// Starts a round: it clears per-round state, hides all layouts, draws the target for the
	/// current counter and deals the boxes. It runs from Start, from the fade in reloadGame, and
	/// from Update when the sums match before any swap.
	/// </summary>
	void doGame() {
		swapCount=0;
		boxesLeftLvl1= new List<GameObject>();
		 boxesRightLvl1= new List<GameObject>();

		 boxesLeftLvl2= new List<GameObject>();
		 boxesRightLvl2= new List<GameObject>();

		boxesMiddleLvl2= new List<GameObject>();
		lvl1BoxNr = new int[]{0,1}; 
		lvl2BoxNr = new int[]{0,1,2};

		numberFr = new int[]{1,1,1,1};
		numberFr1 =new int[]{1,1,1,1};
		numberFr2 =new int[]{1,1,1,1};
		for (int i = 0; i < levels.Length; i++) {
			levels[i].SetActive(false);
		}
		// Rounds 0–1 draw the target from the Randomizer range 10 to 17, rounds 2–3 from 18 to 24,
		// and rounds 4–5 from 25 to 31.
		if (counter<2) {

			mainRandom= new Randomizer (10, 17, false);
		}else if (counter > 1 && counter <4) {
			mainRandom= new Randomizer (18, 24, false);
		}else  {
			mainRandom= new Randomizer (25, 31, false);
		}
		mainTotal = mainRandom.getRandom ();
		Debug.Log (mainTotal);
		// Splits the target into digits, so 23 gives tens 2 and units 3; the integer division
		// already drops the remainder before the floor.
		numbersOnBoard [0].GetComponent<ObjectSequence> ().CurrentChildIndex = (uint)Mathf.FloorToInt (mainTotal / 10);
		numbersOnBoard [1].GetComponent<ObjectSequence> ().CurrentChildIndex = (uint)mainTotal % 10;
		for (int i = 0; i < redLight.Length; i++) {
			redLight [i].GetComponent<ObjectSequence> ().CurrentChildIndex = 0;
		}
		divisionAndNumbers ();
		// Cleared after dealing so Update resumes scoring on the next frame.
		wonGame = false;
		canClick=true;
	}

	/// <summary>
	/// Deals the boxes for curLvl. It finds them by name, builds sets of four numbers that each add
	/// up to mainTotal, writes them to the boxes, groups the boxes into columns by x, then swaps a
	/// few values across two columns. If the scramble leaves the columns on target, it clears the
	/// column lists and calls itself to deal again.
	/// </summary>
	void divisionAndNumbers() {
		currentBoxesOnStage = new List<GameObject> ();
		int boxCount = 0;

		// The first layout has eight boxes in two columns of four, and the second has twelve in
		// three columns of four.
		if (curLvl == 0) {
			boxCount = 8;
		} else  {
			boxCount = 12;
		}



		levels [curLvl].SetActive (true);
		for (int i = 0; i <boxCount; i++) {
			// Boxes are found by name: the level digit followed by the box number, such as "05" or
			// "111". The scene must hold exactly these names. The click handler is removed before it
			// is attached, so each deal leaves one.
			GameObject.Find (curLvl+""+i).GetOrAddComponent<MouseEventSystem> ().MouseEvent -= boxChanger;
			GameObject.Find (curLvl+""+i).GetOrAddComponent<MouseEventSystem> ().MouseEvent += boxChanger;

			// The list keeps name order, and that order decides which number set each box
			// receives.
			currentBoxesOnStage.Add (GameObject.Find (curLvl+""+i));
		}	

		bool runningNumbers = true;

		// Each pass starts every number at 1 and adds mainTotal-4 single units to random slots; a
		// slot already at 9 is skipped and that step is retried. Each set therefore sums to
		// mainTotal with every number between 1 and 9. For 13, nine units are spread, for example
		// into 4,2,5,2. This needs mainTotal between 4 and 36, and the targets here run from 10 to
		// 31.
		while (runningNumbers) {
			numberFr = new int[]{1,1,1,1};
			numberFr1 =new int[]{1,1,1,1};
			numberFr2 =new int[]{1,1,1,1};
			for (int i = 0; i < mainTotal-4; i++) {
				Randomizer rNr = new Randomizer (0, 3, false);
				int index = rNr.getRandom ();
				if (numberFr[index] > 8) {
					i--;
				} else {
					numberFr[index]++;
				}
			}
			for (int i = 0; i < mainTotal-4; i++) {
				Randomizer rNr = new Randomizer (0, 3, false);
				int index = rNr.getRandom ();
				if (numberFr1[index] > 8) {
					i--;
				} else {
					numberFr1[index]++;
				}
			}
			for (int i = 0; i < mainTotal-4; i++) {
				Randomizer rNr = new Randomizer (0,3, false);
				int index = rNr.getRandom ();
				if (numberFr2[index] > 8) {
					i--;
				} else {
					numberFr2[index]++;
				}
			}
			// A pass is kept only if no two sets share more than two numbers, as
			// Find_Common_Elements counts them; otherwise all three sets are rebuilt.
			runningNumbers = false;
			if (Find_Common_Elements(numberFr,numberFr1).Length>2) {
				runningNumbers=true;
			}
			if (Find_Common_Elements(numberFr,numberFr2).Length>2) {
				runningNumbers=true;
			}
			if (Find_Common_Elements(numberFr1,numberFr2).Length>2) {
				runningNumbers=true;
			}
		}
		// Shuffling changes only the order of each set, not its sum.
		ArrayUtils.randomize(ref numberFr);
		ArrayUtils.randomize(ref numberFr1);
		ArrayUtils.randomize(ref numberFr2);
		// Boxes named 0–3 get the first set and 4–7 the second; a child index is the number minus
		// 1.
		if (curLvl == 0) {
			for (int i = 0; i < currentBoxesOnStage.Count; i++) {
				if (i < 4) {
					currentBoxesOnStage [i].GetComponent<ObjectSequence> ().CurrentChildIndex = (uint)numberFr [i] - 1;
				} else {
					currentBoxesOnStage [i].GetComponent<ObjectSequence> ().CurrentChildIndex = (uint)numberFr1 [i - 4] - 1;
				}
			}



			// Columns come from scene positions, not from name order: x below 0 is the left column
			// and anything else is the right.
			for (int i = 0; i < currentBoxesOnStage.Count; i++) {
				if (currentBoxesOnStage [i].transform.position.x < 0) {
					boxesLeftLvl1.Add (currentBoxesOnStage [i]);
				} else {
					boxesRightLvl1.Add (currentBoxesOnStage [i]);
				}
			}

			ArrayUtils.randomize (ref lvl1BoxNr);
			// Rounds 0–1 scramble with one swap and later rounds with two. Each swap exchanges the
			// numbers of a random left box and a random right box, with indices drawn from
			// Randomizer(0, 3) into four-box columns. If the pair shows the same number, the swap
			// would change nothing, so the step is retried.
			if (counter<2) {

				Randomizer r = new Randomizer (0, 3, false);
				for (int i = 0; i < 1; i++) {
					int firstBox=r.getRandom();
					int secondBox=r.getRandom();
					if (boxesLeftLvl1[firstBox].GetComponent<ObjectSequence>().CurrentChildIndex!=boxesRightLvl1[secondBox].GetComponent<ObjectSequence>().CurrentChildIndex) {

						int tempFirst = (int)boxesLeftLvl1[firstBox].GetComponent<ObjectSequence>().CurrentChildIndex;
						int tempSecond =(int) boxesRightLvl1[secondBox].GetComponent<ObjectSequence>().CurrentChildIndex;
						boxesLeftLvl1[firstBox].GetComponent<ObjectSequence>().CurrentChildIndex=(uint)tempSecond;
						boxesRightLvl1[secondBox].GetComponent<ObjectSequence>().CurrentChildIndex=(uint)tempFirst;

					} else {
						i--;
					}

				}
			}else {

				Randomizer r1 = new Randomizer (0, 3, false);
				Debug.Log ("Swapping 2");

				// Both draws reuse r1, and the same pair can come up twice; the values are then
				// swapped back.
				for (int i = 0; i < 2; i++) {
					
					int firstBox=r1.getRandom();
					int secondBox=r1.getRandom();
					Debug.Log ("Swaping "+firstBox);
					if (boxesLeftLvl1[firstBox].GetComponent<ObjectSequence>().CurrentChildIndex!=boxesRightLvl1[secondBox].GetComponent<ObjectSequence>().CurrentChildIndex) {
						int tempFirst = (int)boxesLeftLvl1[firstBox].GetComponent<ObjectSequence>().CurrentChildIndex;
						int tempSecond =(int) boxesRightLvl1[secondBox].GetComponent<ObjectSequence>().CurrentChildIndex;
						boxesLeftLvl1[firstBox].GetComponent<ObjectSequence>().CurrentChildIndex=(uint)tempSecond;
						boxesRightLvl1[secondBox].GetComponent<ObjectSequence>().CurrentChildIndex=(uint)tempFirst;

					} else {
						i--;
					}


				}

			}
		} else {
			// Boxes 0–3 take the first set, 4–7 the second and 8–11 the third.
			for (int i = 0; i < currentBoxesOnStage.Count; i++) {
				if (i < 4) {
					currentBoxesOnStage [i].GetComponent<ObjectSequence> ().CurrentChildIndex = (uint)numberFr [i] - 1;
				} else if (i > 3 && i < 8) {
					currentBoxesOnStage [i].GetComponent<ObjectSequence> ().CurrentChildIndex = (uint)numberFr1 [i -4] - 1;
				} else {
					currentBoxesOnStage [i].GetComponent<ObjectSequence> ().CurrentChildIndex = (uint)numberFr2 [i-8] - 1;
				}
			}

			// Three columns split at x=-5 and x=5; a box exactly on a boundary falls into the
			// middle column here.
			for (int i = 0; i < currentBoxesOnStage.Count; i++) {
				if (currentBoxesOnStage [i].transform.position.x <-5) {
					boxesLeftLvl2.Add (currentBoxesOnStage [i]);
				} else if (currentBoxesOnStage [i].transform.position.x >5) {
					boxesRightLvl2.Add (currentBoxesOnStage [i]);
				} else {
					boxesMiddleLvl2.Add (currentBoxesOnStage [i]);
				}
			}

			// Only element 0 of the shuffled array is read: 0 scrambles left with right, 1 left
			// with middle, and 2 middle with right. Every swap in one deal uses that same pair of
			// columns, so the third column keeps its dealt numbers.
			ArrayUtils.randomize (ref lvl2BoxNr);

			// Rounds 0–1 make one swap, 2–3 two and 4–5 three; each swap redraws on equal numbers,
			// as in the first layout.
			if (counter<2) {
				Randomizer r = new Randomizer (0, 3, false);
				for (int i = 0; i < 1; i++) {
					if (lvl2BoxNr [0] == 0) {
						int firstBox=r.getRandom();
						int secondBox=r.getRandom();
						if (boxesLeftLvl2[firstBox].GetComponent<ObjectSequence>().CurrentChildIndex!=boxesRightLvl2[secondBox].GetComponent<ObjectSequence>().CurrentChildIndex) {

							int tempFirst = (int)boxesLeftLvl2[firstBox].GetComponent<ObjectSequence>().CurrentChildIndex;
							int tempSecond =(int) boxesRightLvl2[secondBox].GetComponent<ObjectSequence>().CurrentChildIndex;
							boxesLeftLvl2[firstBox].GetComponent<ObjectSequence>().CurrentChildIndex=(uint)tempSecond;
							boxesRightLvl2[secondBox].GetComponent<ObjectSequence>().CurrentChildIndex=(uint)tempFirst;

						} else {
							i--;
						}
					} else if (lvl2BoxNr [0] == 1) {
						int firstBox=r.getRandom();
						int secondBox=r.getRandom();
						if (boxesLeftLvl2[firstBox].GetComponent<ObjectSequence>().CurrentChildIndex!=boxesMiddleLvl2[secondBox].GetComponent<ObjectSequence>().CurrentChildIndex) {

							int tempFirst = (int)boxesLeftLvl2[firstBox].GetComponent<ObjectSequence>().CurrentChildIndex;
							int tempSecond =(int) boxesMiddleLvl2[secondBox].GetComponent<ObjectSequence>().CurrentChildIndex;
							boxesLeftLvl2[firstBox].GetComponent<ObjectSequence>().CurrentChildIndex=(uint)tempSecond;
							boxesMiddleLvl2[secondBox].GetComponent<ObjectSequence>().CurrentChildIndex=(uint)tempFirst;

						} else {
							i--;
						}

					} else if (lvl2BoxNr [0] == 2) {
						int firstBox=r.getRandom();
						int secondBox=r.getRandom();
						// Here firstBox indexes the middle column and secondBox the right one; the
						// temporaries are named the other way round, but the exchange is the same.
						if (boxesMiddleLvl2[firstBox].GetComponent<ObjectSequence>().CurrentChildIndex!=boxesRightLvl2[secondBox].GetComponent<ObjectSequence>().CurrentChildIndex) {

							int tempFirst = (int)boxesRightLvl2[secondBox].GetComponent<ObjectSequence>().CurrentChildIndex;
							int tempSecond =(int) boxesMiddleLvl2[firstBox].GetComponent<ObjectSequence>().CurrentChildIndex;
							boxesRightLvl2[secondBox].GetComponent<ObjectSequence>().CurrentChildIndex=(uint)tempSecond;
							boxesMiddleLvl2[firstBox].GetComponent<ObjectSequence>().CurrentChildIndex=(uint)tempFirst;

						} else {
							i--;
						}

					}
				}
			} else if (counter > 1&& counter < 4) {
				Randomizer r = new Randomizer (0, 3, false);
				for (int i = 0; i < 2; i++) {
					if (lvl2BoxNr [0] == 0) {
						int firstBox=r.getRandom();
						int secondBox=r.getRandom();
						if (boxesLeftLvl2[firstBox].GetComponent<ObjectSequence>().CurrentChildIndex!=boxesRightLvl2[secondBox].GetComponent<ObjectSequence>().CurrentChildIndex) {

							int tempFirst = (int)boxesLeftLvl2[firstBox].GetComponent<ObjectSequence>().CurrentChildIndex;
							int tempSecond =(int) boxesRightLvl2[secondBox].GetComponent<ObjectSequence>().CurrentChildIndex;
							boxesLeftLvl2[firstBox].GetComponent<ObjectSequence>().CurrentChildIndex=(uint)tempSecond;
							boxesRightLvl2[secondBox].GetComponent<ObjectSequence>().CurrentChildIndex=(uint)tempFirst;

						} else {
							i--;
						}
					} else if (lvl2BoxNr [0] == 1) {
						int firstBox=r.getRandom();
						int secondBox=r.getRandom();
						if (boxesLeftLvl2[firstBox].GetComponent<ObjectSequence>().CurrentChildIndex!=boxesMiddleLvl2[secondBox].GetComponent<ObjectSequence>().CurrentChildIndex) {

							int tempFirst = (int)boxesLeftLvl2[firstBox].GetComponent<ObjectSequence>().CurrentChildIndex;
							int tempSecond =(int) boxesMiddleLvl2[secondBox].GetComponent<ObjectSequence>().CurrentChildIndex;
							boxesLeftLvl2[firstBox].GetComponent<ObjectSequence>().CurrentChildIndex=(uint)tempSecond;
							boxesMiddleLvl2[secondBox].GetComponent<ObjectSequence>().CurrentChildIndex=(uint)tempFirst;

						} else {
							i--;
						}
					} else if (lvl2BoxNr [0] == 2) {
						int firstBox=r.getRandom();
						int secondBox=r.getRandom();
						if (boxesMiddleLvl2[firstBox].GetComponent<ObjectSequence>().CurrentChildIndex!=boxesRightLvl2[secondBox].GetComponent<ObjectSequence>().CurrentChildIndex) {

							int tempFirst = (int)boxesRightLvl2[secondBox].GetComponent<ObjectSequence>().CurrentChildIndex;
							int tempSecond =(int) boxesMiddleLvl2[firstBox].GetComponent<ObjectSequence>().CurrentChildIndex;
							boxesRightLvl2[secondBox].GetComponent<ObjectSequence>().CurrentChildIndex=(uint)tempSecond;
							boxesMiddleLvl2[firstBox].GetComponent<ObjectSequence>().CurrentChildIndex=(uint)tempFirst;

						} else {
							i--;
						}

					}
				}
			} else {
				Randomizer r1 = new Randomizer (0, 3, false);
				for (int i = 0; i < 3; i++) {
					if (lvl2BoxNr [0] == 0) {
						int firstBox=r1.getRandom();
						int secondBox=r1.getRandom();
						if (boxesLeftLvl2[firstBox].GetComponent<ObjectSequence>().CurrentChildIndex!=boxesRightLvl2[secondBox].GetComponent<ObjectSequence>().CurrentChildIndex) {


							int tempFirst = (int)boxesLeftLvl2[firstBox].GetComponent<ObjectSequence>().CurrentChildIndex;
							int tempSecond =(int) boxesRightLvl2[secondBox].GetComponent<ObjectSequence>().CurrentChildIndex;
							boxesLeftLvl2[firstBox].GetComponent<ObjectSequence>().CurrentChildIndex=(uint)tempSecond;
							boxesRightLvl2[secondBox].GetComponent<ObjectSequence>().CurrentChildIndex=(uint)tempFirst;

						} else {
							i--;
						}
					} else if (lvl2BoxNr [0] == 1) {
						int firstBox=r1.getRandom();
						int secondBox=r1.getRandom();
						if (boxesLeftLvl2[firstBox].GetComponent<ObjectSequence>().CurrentChildIndex!=boxesMiddleLvl2[secondBox].GetComponent<ObjectSequence>().CurrentChildIndex) {


							int tempFirst = (int)boxesLeftLvl2[firstBox].GetComponent<ObjectSequence>().CurrentChildIndex;
							int tempSecond =(int) boxesMiddleLvl2[secondBox].GetComponent<ObjectSequence>().CurrentChildIndex;
							boxesLeftLvl2[firstBox].GetComponent<ObjectSequence>().CurrentChildIndex=(uint)tempSecond;
							boxesMiddleLvl2[secondBox].GetComponent<ObjectSequence>().CurrentChildIndex=(uint)tempFirst;

						} else {
							i--;
						}
					} else if (lvl2BoxNr [0] == 2) {
						int firstBox=r1.getRandom();
						int secondBox=r1.getRandom();
						if (boxesMiddleLvl2[firstBox].GetComponent<ObjectSequence>().CurrentChildIndex!=boxesRightLvl2[secondBox].GetComponent<ObjectSequence>().CurrentChildIndex) {

							int tempFirst = (int)boxesRightLvl2[secondBox].GetComponent<ObjectSequence>().CurrentChildIndex;
							int tempSecond =(int) boxesMiddleLvl2[firstBox].GetComponent<ObjectSequence>().CurrentChildIndex;
							boxesRightLvl2[secondBox].GetComponent<ObjectSequence>().CurrentChildIndex=(uint)tempSecond;
							boxesMiddleLvl2[firstBox].GetComponent<ObjectSequence>().CurrentChildIndex=(uint)tempFirst;

						} else {
							i--;
						}
					}
				}
			}
		}

		// Turns off the selection tint on each box's current face so that no box starts the round
		// highlighted.
		for (int i = 0; i < boxCount; i++) {
			GameObject.Find (curLvl+""+i).GetComponent<ObjectSequence>().CurrentChild.GetComponent<_2dxFX_ColorChange>().enabled=false;
		}

		// Sums the dealt boxes and re-deals if the scramble still matches the target. Child index
		// plus one is the number shown.
		if (curLvl == 0) {
			
			int total = 0;

			foreach (GameObject item in boxesLeftLvl1) {
				total += (int)item.GetComponent<ObjectSequence> ().CurrentChildIndex + 1;
			}


			// The eight boxes hold two sets that each sum to mainTotal, so the board adds up to
			// twice the target. A left total on target therefore puts the right total on target
			// too.
			if (total == mainTotal) {
				boxesLeftLvl1.Clear ();
				boxesRightLvl1.Clear ();
				divisionAndNumbers ();
			}
		} else {
			int totalL = 0;

			foreach (GameObject item in boxesLeftLvl2) {
				totalL += (int)item.GetComponent<ObjectSequence> ().CurrentChildIndex + 1;
			}
			int totalM=0 ;
			foreach (GameObject item in boxesMiddleLvl2) {
				totalM += (int)item.GetComponent<ObjectSequence> ().CurrentChildIndex + 1;
			}

			int totalR = 0;
			foreach (GameObject item in boxesRightLvl2) {
				totalR += (int)item.GetComponent<ObjectSequence> ().CurrentChildIndex + 1;
			}

			// The twelve boxes add up to three times the target, so any two columns on target fix
			// the third as well; a re-deal happens only in that case.
			if (totalL == mainTotal && totalM == mainTotal || totalL==mainTotal && totalR == mainTotal || totalM==mainTotal && totalR == mainTotal) {
				boxesLeftLvl2.Clear ();
				boxesMiddleLvl2.Clear ();
				boxesRightLvl2.Clear ();
				divisionAndNumbers ();
			}
		}
	}

	/// <summary>
	/// Click handler attached to every box. A click stores the box as the selection for its column,
	/// clears the tint on other boxes in that column and tints this one. Once boxes in two columns
	/// are selected, it freezes their physics, raises them in draw order and tweens each to the
	/// other's x at height 2.4 over 0.8 s, then runs fallDown when the second tween completes.
	/// </summary>
	void boxChanger(GameObject target,MouseEventType type)
	{
		// Only clicks count, and only while canClick is set.
		if (type == MouseEventType.CLICK && canClick) {
			if (curLvl == 0) {
				// A box at exactly x=0 selects nothing in this layout.
				if (target.transform.position.x <0) {
					leftBox = target;
					fistBoxPosX = leftBox.transform.position.x;

					for (int i = 0; i < currentBoxesOnStage.Count; i++) {
						if (currentBoxesOnStage [i].transform.position.x <0 &&  currentBoxesOnStage [i].GetComponent<ObjectSequence>().CurrentChild.GetComponent<_2dxFX_ColorChange>().enabled==true) {
							currentBoxesOnStage [i].GetComponent<ObjectSequence>().CurrentChild.GetComponent<_2dxFX_ColorChange>().enabled=false;
						}

					}

					target.GetComponent<ObjectSequence>().CurrentChild.GetComponent<_2dxFX_ColorChange>().enabled=true;
					sManager.Play(clickFXClip);
				} else if (target.transform.position.x > 0) {
					rightBox = target;
					secondBoxPosX= rightBox.transform.position.x;

					for (int i = 0; i < currentBoxesOnStage.Count; i++) {
						if (currentBoxesOnStage [i].transform.position.x  > 0 &&  currentBoxesOnStage [i].GetComponent<ObjectSequence>().CurrentChild.GetComponent<_2dxFX_ColorChange>().enabled==true) {
							currentBoxesOnStage [i].GetComponent<ObjectSequence>().CurrentChild.GetComponent<_2dxFX_ColorChange>().enabled=false;
						}

					}
					sManager.Play(clickFXClip);
					target.GetComponent<ObjectSequence>().CurrentChild.GetComponent<_2dxFX_ColorChange>().enabled=true;

				}

				// Kinematic bodies with colliders turned off let the pair pass through other boxes
				// on a straight tween, and sorting order 1 draws them on top.
				if (leftBox != null & rightBox != null) {

					canClick=false;
					leftBox.GetComponent<Rigidbody2D>().isKinematic=true;
					leftBox.GetComponent<BoxCollider2D>().enabled=false;
					leftBox.GetComponent<ObjectSequence> ().CurrentChild.GetComponent<SpriteRenderer>().sortingOrder=1;
					rightBox.GetComponent<Rigidbody2D>().isKinematic=true;
					rightBox.GetComponent<BoxCollider2D>().enabled=false;
					rightBox.GetComponent<ObjectSequence> ().CurrentChild.GetComponent<SpriteRenderer>().sortingOrder=1;

					leftBox.transform.DOMove (new Vector3(secondBoxPosX,2.4f,0), 0.8f);
					rightBox.transform.DOMove (new Vector3(fistBoxPosX,2.4f,0), 0.8f).OnComplete (fallDown);

					// Scoring pauses until fallDown, and swapCount marks the round as played.
					canCalculate = false;
					swapCount++;
				}

			} else {
				// Second layout: x below -5 is left, above 5 is right, and strictly between is
				// middle; a box exactly at ±5 is not selected here.
				if (target.transform.position.x <-5) {
					leftBox = target;
					fistBoxPosX = leftBox.transform.position.x;

					for (int i = 0; i < currentBoxesOnStage.Count; i++) {
						if (currentBoxesOnStage [i].transform.position.x <-5 &&  currentBoxesOnStage [i].GetComponent<ObjectSequence>().CurrentChild.GetComponent<_2dxFX_ColorChange>().enabled==true) {
							currentBoxesOnStage [i].GetComponent<ObjectSequence>().CurrentChild.GetComponent<_2dxFX_ColorChange>().enabled=false;
						}

					}

					target.GetComponent<ObjectSequence>().CurrentChild.GetComponent<_2dxFX_ColorChange>().enabled=true;
					sManager.Play(clickFXClip);
				} else if (target.transform.position.x > 5) {
					rightBox = target;
					secondBoxPosX= rightBox.transform.position.x;

					for (int i = 0; i < currentBoxesOnStage.Count; i++) {
						if (currentBoxesOnStage [i].transform.position.x >5 &&  currentBoxesOnStage [i].GetComponent<ObjectSequence>().CurrentChild.GetComponent<_2dxFX_ColorChange>().enabled==true) {
							currentBoxesOnStage [i].GetComponent<ObjectSequence>().CurrentChild.GetComponent<_2dxFX_ColorChange>().enabled=false;
						}

					}
					sManager.Play(clickFXClip);
					target.GetComponent<ObjectSequence>().CurrentChild.GetComponent<_2dxFX_ColorChange>().enabled=true;
				}else if (target.transform.position.x < 5f) {
					if (target.transform.position.x > -5f) {
						middleBox = target;
						middleBoxPosX = middleBox.transform.position.x;
						for (int i = 0; i < currentBoxesOnStage.Count; i++) {
							if (currentBoxesOnStage [i].transform.position.x >-5f) {
								if (currentBoxesOnStage [i].transform.position.x <5f &&  currentBoxesOnStage [i].GetComponent<ObjectSequence>().CurrentChild.GetComponent<_2dxFX_ColorChange>().enabled==true) {
									currentBoxesOnStage [i].GetComponent<ObjectSequence>().CurrentChild.GetComponent<_2dxFX_ColorChange>().enabled=false;
								}
							}

						}
						target.GetComponent<ObjectSequence>().CurrentChild.GetComponent<_2dxFX_ColorChange>().enabled=true;
						sManager.Play(clickFXClip);
					}
				}


				// A swap needs exactly two columns; clicking another box in a column already
				// chosen only replaces that selection.
				if (leftBox != null & rightBox != null && middleBox == null) {

					canClick=false;
					leftBox.GetComponent<Rigidbody2D>().isKinematic=true;
					leftBox.GetComponent<BoxCollider2D>().enabled=false;
					leftBox.GetComponent<ObjectSequence> ().CurrentChild.GetComponent<SpriteRenderer>().sortingOrder=1;
					rightBox.GetComponent<Rigidbody2D>().isKinematic=true;
					rightBox.GetComponent<BoxCollider2D>().enabled=false;
					rightBox.GetComponent<ObjectSequence> ().CurrentChild.GetComponent<SpriteRenderer>().sortingOrder=1;

					leftBox.transform.DOMove (new Vector3(secondBoxPosX,2.4f,0), 0.8f);
					rightBox.transform.DOMove (new Vector3(fistBoxPosX,2.4f,0), 0.8f).OnComplete (fallDown);

					canCalculate = false;
					swapCount++;
				}else if (leftBox != null & middleBox != null && rightBox == null) {

					canClick=false;
					leftBox.GetComponent<Rigidbody2D>().isKinematic=true;
					leftBox.GetComponent<BoxCollider2D>().enabled=false;
					leftBox.GetComponent<ObjectSequence> ().CurrentChild.GetComponent<SpriteRenderer>().sortingOrder=1;
					middleBox.GetComponent<Rigidbody2D>().isKinematic=true;
					middleBox.GetComponent<BoxCollider2D>().enabled=false;
					middleBox.GetComponent<ObjectSequence> ().CurrentChild.GetComponent<SpriteRenderer>().sortingOrder=1;

					// Left and middle boxes trade places using the x values stored when each was
					// clicked.
					leftBox.transform.DOMove (new Vector3(middleBoxPosX,2.4f,0), 0.8f);
					middleBox.transform.DOMove (new Vector3(fistBoxPosX,2.4f,0), 0.8f).OnComplete (fallDown);

					canCalculate = false;
					swapCount++;
				}else if (rightBox != null & middleBox != null && leftBox == null) {

					canClick=false;

					middleBox.GetComponent<Rigidbody2D>().isKinematic=true;
					middleBox.GetComponent<BoxCollider2D>().enabled=false;
					middleBox.GetComponent<ObjectSequence> ().CurrentChild.GetComponent<SpriteRenderer>().sortingOrder=1;
					rightBox.GetComponent<Rigidbody2D>().isKinematic=true;
					rightBox.GetComponent<BoxCollider2D>().enabled=false;
					rightBox.GetComponent<ObjectSequence> ().CurrentChild.GetComponent<SpriteRenderer>().sortingOrder=1;

					// The middle box goes to the right box's x and the right box to the middle
					// box's x.
					middleBox.transform.DOMove (new Vector3(secondBoxPosX,2.4f,0), 0.8f);
					rightBox.transform.DOMove (new Vector3(middleBoxPosX,2.4f,0), 0.8f).OnComplete (fallDown);

					canCalculate = false;
					swapCount++;
				}
			}
		}
	}

	/// <summary>
	/// Ends a swap. It clears every tint, turns physics and colliders back on for the moved boxes,
	/// resets their draw order, clears all three selections and reopens clicks and scoring.
	/// </summary>
	void fallDown()
	{
		
		for (int i = 0; i < currentBoxesOnStage.Count; i++) {
			currentBoxesOnStage [i].GetComponent<ObjectSequence> ().CurrentChild.GetComponent<_2dxFX_ColorChange> ().enabled = false;
		}

		if(leftBox!=null){
			leftBox.GetComponent<Rigidbody2D>().isKinematic=false;
			leftBox.GetComponent<BoxCollider2D>().enabled=true;
			leftBox.GetComponent<ObjectSequence> ().CurrentChild.GetComponent<SpriteRenderer> ().sortingOrder = 0;
			leftBox=null;
		}
		if(rightBox!=null){
			rightBox.GetComponent<Rigidbody2D>().isKinematic=false;
			rightBox.GetComponent<BoxCollider2D>().enabled=true;
			rightBox.GetComponent<ObjectSequence> ().CurrentChild.GetComponent<SpriteRenderer>().sortingOrder=0;
			rightBox=null;
		}
		if(middleBox!=null){
			middleBox.GetComponent<Rigidbody2D>().isKinematic=false;
			middleBox.GetComponent<BoxCollider2D>().enabled=true;
			middleBox.GetComponent<ObjectSequence> ().CurrentChild.GetComponent<SpriteRenderer>().sortingOrder=0;
			middleBox=null;
		}
		canClick=true;
		canCalculate = true;
	}

	/// <summary>
	/// Runs two seconds after a win and counts the round. The sixth round moves to the next layout
	/// with counter back at 0, and the sixth round of the second layout calls die(1) instead of
	/// dealing. Otherwise the white overlay fades in over 0.5 s, doGame runs at full white, and a
	/// second fade that starts 0.5 s later clears the overlay.
	/// </summary>
	void reloadGame()
	{
		counter++;
		if (counter == 6) {
			counter = 0;
			curLvl++;
			if (curLvl == 2) {
				Debug.Log ("end Game Good!!!");
				die (1);
			} else {
				whiteFade.gameObject.SetActive (true);
				whiteFade.DOFade (1, 0.5f).OnComplete (doGame);
				whiteFade.DOFade (0, 0.5f).SetDelay (0.5f);
			}
		} else {
			whiteFade.gameObject.SetActive (true);
			whiteFade.DOFade (1, 0.5f).OnComplete (doGame);
			whiteFade.DOFade (0, 0.5f).SetDelay (0.5f);
		}	


	}

	/// <summary>
	/// Each frame while scoring is open and the round is unwon, sums each column from box x
	/// positions, shows each sum as two digits and checks them all against mainTotal.
	/// </summary>
	void Update() {
		if (canCalculate) {
			if (!wonGame) {
				if (curLvl == 0) {
					leftSideTotal = 0;
					rightSideTotal = 0;

					for (int i = 0; i < currentBoxesOnStage.Count; i++) {
						if (currentBoxesOnStage [i].transform.position.x <0) {
							leftSideTotal += (int)currentBoxesOnStage [i].GetComponent<ObjectSequence> ().CurrentChildIndex + 1;	
						} else {
							rightSideTotal += (int)currentBoxesOnStage [i].GetComponent<ObjectSequence> ().CurrentChildIndex + 1;	
						}
					}

					// Shows each side's total as tens and units; a total of 17 shows 1 and 7.
					numbersOnBoxesLvl1[0].GetComponent<ObjectSequence>().CurrentChildIndex=(uint)Mathf.FloorToInt(leftSideTotal/10);
					numbersOnBoxesLvl1[1].GetComponent<ObjectSequence>().CurrentChildIndex=(uint)leftSideTotal%10;
					numbersOnBoxesLvl1[2].GetComponent<ObjectSequence>().CurrentChildIndex=(uint)Mathf.FloorToInt(rightSideTotal/10);
					numbersOnBoxesLvl1[3].GetComponent<ObjectSequence>().CurrentChildIndex=(uint)rightSideTotal%10;
					if (leftSideTotal==mainTotal && rightSideTotal==mainTotal){
						

						// A match with no swap made is not scored; the round is dealt again at
						// once.
						if (swapCount == 0) {
							mainTotal=0;
							canClick=false;
							doGame();

						} else {

							Debug.Log ("DONE");
							wonGame = true;
							mainTotal=0;
							canClick=false;
							// Spawns effects at spots 0 and 1 and lights both first-layout lights.
							for (int i = 0; i < 2; i++) {
								GameObject ef =Instantiate(effect);

								ef.transform.position=effectPos[i].transform.position;
								redLight[i].GetComponent<ObjectSequence>().CurrentChildIndex=1;
							}
							sManager.Play(goodFXClip);
							// wonGame stops further scoring, and Invoke calls reloadGame by name
							// two seconds later.
							Invoke("reloadGame",2);
						}
					}	
				} else {
					leftSideTotal = 0;
					middleTotal=0;

					rightSideTotal = 0;

					// The first pass builds the three totals, setting lights from running sums as
					// it goes. The second pass below sets each light again whenever its column
					// holds a box, so those values stand at the end of the frame.
					for (int i = 0; i < currentBoxesOnStage.Count; i++) {
						if (currentBoxesOnStage [i].transform.position.x <-5) {
							leftSideTotal += (int)currentBoxesOnStage [i].GetComponent<ObjectSequence> ().CurrentChildIndex + 1;	
							if(leftSideTotal==mainTotal){
								redLight [2].GetComponent<ObjectSequence> ().CurrentChildIndex = 1;
							} else {
								redLight [2].GetComponent<ObjectSequence> ().CurrentChildIndex = 0;
							}
						}


						// The middle band goes up to 5, as grouping and clicks do.
						if (currentBoxesOnStage [i].transform.position.x <= 5f) {
							if (currentBoxesOnStage [i].transform.position.x > -5f) {
								middleTotal += (int)currentBoxesOnStage [i].GetComponent<ObjectSequence> ().CurrentChildIndex + 1;	
								if(leftSideTotal==mainTotal){
									redLight [3].GetComponent<ObjectSequence> ().CurrentChildIndex = 1;
								} else {
									redLight [3].GetComponent<ObjectSequence> ().CurrentChildIndex = 0;
								}
							}
						}

						if (currentBoxesOnStage [i].transform.position.x >5) {
							rightSideTotal += (int)currentBoxesOnStage [i].GetComponent<ObjectSequence> ().CurrentChildIndex + 1;	
							if(leftSideTotal==mainTotal){
								redLight [4].GetComponent<ObjectSequence> ().CurrentChildIndex = 1;
							} else {
								redLight [4].GetComponent<ObjectSequence> ().CurrentChildIndex = 0;
							}
						}
					}
					numbersOnBoxesLvl2[0].GetComponent<ObjectSequence>().CurrentChildIndex=(uint)Mathf.FloorToInt(leftSideTotal/10);
					numbersOnBoxesLvl2[1].GetComponent<ObjectSequence>().CurrentChildIndex=(uint)leftSideTotal%10;
					numbersOnBoxesLvl2[2].GetComponent<ObjectSequence>().CurrentChildIndex=(uint)Mathf.FloorToInt(middleTotal/10);
					numbersOnBoxesLvl2[3].GetComponent<ObjectSequence>().CurrentChildIndex=(uint)middleTotal%10;
					numbersOnBoxesLvl2[4].GetComponent<ObjectSequence>().CurrentChildIndex=(uint)Mathf.FloorToInt(rightSideTotal/10);
					numbersOnBoxesLvl2[5].GetComponent<ObjectSequence>().CurrentChildIndex=(uint)rightSideTotal%10;
					// Lights 2, 3 and 4 follow the left, middle and right totals; each is written
					// once per box in its column, with the same value each time.
					for (int i = 0; i < currentBoxesOnStage.Count; i++) {
						if (currentBoxesOnStage [i].transform.position.x <-5) {
							
								if(leftSideTotal==mainTotal){
									
									redLight [2].GetComponent<ObjectSequence> ().CurrentChildIndex = 1;
								} else {
									redLight [2].GetComponent<ObjectSequence> ().CurrentChildIndex = 0;
								}
							
						}


						if (currentBoxesOnStage [i].transform.position.x <= 5f) {
							if (currentBoxesOnStage [i].transform.position.x > -5f) {
									if(middleTotal==mainTotal){
										redLight [3].GetComponent<ObjectSequence> ().CurrentChildIndex = 1;
									} else {
										redLight [3].GetComponent<ObjectSequence> ().CurrentChildIndex = 0;
									}
							}
						}

						if (currentBoxesOnStage [i].transform.position.x >5) {
							if(rightSideTotal==mainTotal){
								redLight [4].GetComponent<ObjectSequence> ().CurrentChildIndex = 1;
							} else {
								redLight [4].GetComponent<ObjectSequence> ().CurrentChildIndex = 0;
							}
						}
					}
					// Uses the same no-swap re-deal and win path as the first layout, with effects
					// at spots 2 to 4; the lights have already been set by the pass above.
					if (leftSideTotal==mainTotal && rightSideTotal==mainTotal && middleTotal ==mainTotal){


						if (swapCount == 0) {
							mainTotal=0;
							canClick=false;
							doGame();

						} else {

							Debug.Log ("DONE");
							wonGame = true;
							mainTotal=0;
							canClick=false;
							for (int i = 2; i < 5; i++) {
								GameObject ef =Instantiate(effect);

								ef.transform.position=effectPos[i].transform.position;

							}
							sManager.Play(goodFXClip);
							Invoke("reloadGame",2);
						}
					}
				}

			}
		}
	}
	#region Functions
	/// <summary>
	/// Returns each element of p1 that occurs anywhere in p2, in p1 order, by counting first and
	/// then filling. Repeats in p1 each count, but repeats in p2 add nothing. For example,
	/// {2,2,5,9} against {2,7,8,9} gives {2,2,9}, of length 3, which makes divisionAndNumbers
	/// reject the pass. Empty input gives an empty array.
	/// </summary>
	int[] Find_Common_Elements(int[] p1, int[] p2)
	{
		int count = 0;
		for (int i = 0; i < p1.Length; i++)
		{
			for (int j = 0; j < p2.Length; j++)
			{
				if (p1[i] == p2[j])
				{
					count++;
					break;
				}
			}
		}
		// The second pass repeats the same search, so the array is filled to exactly the counted
		// length.
		int[] commonElements = new int[count];
		count = 0;
		for (int i = 0; i < p1.Length; i++)
		{
			for (int j = 0; j < p2.Length; j++)
			{
				if (p1[i] == p2[j])
				{
					commonElements[count++] = p1[i];
					break;
				}
			}
		}
		return commonElements;
	}
	#endregion
}

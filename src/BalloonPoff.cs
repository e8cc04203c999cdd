using UnityEngine;
using EduUtils.Events;
using EduUtils.Interface;
using EduUtils.Visual;
using EduUtils.GameUtil;
using DG.Tweening;
using EduUtils.Sound;
/*
 * BalloonPoff - the owl has to catch magic balloons in order to help the bear balance his ballance bar
 */
public class BalloonPoff : MainGameScript 
{
	
	public ScalingBar bar;//the thing that has to be levled by the end of the game

	public GameObject effect;//effect on every good click
	
	public GameObject balloons;//balloon prefab
	
	public Animator animator;//owl's animator
	
	/*
	 * spines - owl's spines that are shot when the user clicks on them
	 */
	public GameObject[] spines = new GameObject[5];
	
	/*
	 * targetPoint - a some ponints that are used as de target for spines, in order to hit a balloon, they need to
	 * match the path of it.
	 */
	public GameObject[] targetPoint = new GameObject[5];

	public AudioClip bg;
	public AudioClip owlFX;
	public AudioClip shootFX;
	
	int posX;//balloon start - end positon, there are 2 variants, left to right or right to left
	float posY;//balloon Y posittion, it is random
	int colorNr;// balloon color, it is random
	
	/// <summary>
	/// Number of balloons that reached the owl; at 30 the bar is full and the game is won.
	/// </summary>
	int counter;// how many balloons hit the owl
	
	Randomizer posXRand  = new Randomizer (0, 1);
	/// <summary>
	/// Divided by 100 this gives a height between 0.2 and 4.31 world units.
	/// </summary>
	Randomizer posYRand  = new Randomizer (20, 431);
	Randomizer balloonColor = new Randomizer (0, 9); //there are 10 colors

	private SoundManager sManager;
	
	private SoundClip owlFXClip;
	private SoundClip shootFXClip;
	private SoundClip bgClip;
	
	
	bool canClick  =  true;//to be disabled when the owl's spines are being shot
	
	/*
	 * initPos - owl's spine initialpositions
	 */
	Vector3[] initPos = new Vector3[5]; // owl spine initial position
	
	void Start () 
	{
		SoundManager.reset ();
		sManager = SoundManager.getInstance ();
		
		bgClip = sManager.addSound (bg, "BACKGROUND");
		owlFXClip = sManager.addSound (owlFX, "SFX");
		shootFXClip = sManager.addSound (shootFX, "SFX");
		
		sManager.getLayerByName ("BACKGROUND").Volume = 0.126f; // raport 15 la 119
		sManager.Play (bgClip).loop = true;
		animator.Play ("idle", 0);
		for (int i = 0; i < spines.Length; i++) 
		{
			spines[i].AddComponent<MouseEventSystem>().MouseEvent += launch;
			initPos[i] = spines[i].transform.position;//initalpositions
		}
		// A new balloon starts immediately and then every 2 seconds until CancelInvoke in Update.
		InvokeRepeating ("tm_Tick", 0f, 2f);
	}
	
	/*
	 * tm_Tick - initiates eyery ballon
	 */
	void tm_Tick()
	{
		colorNr  = balloonColor.getRandom (true);//generate color
		
		GameObject bal = Instantiate (balloons);
		bal.GetComponent<ObjectSequence> ().CurrentChildIndex= (uint)colorNr;
		
		posX  = posXRand.getRandom (true);// generate side to fly to - or <-
		// Integer division truncates before the conversion to float; example: 256 / 100 gives 2,
		// so heights are whole units from 0 to 4.
		posY  = posYRand.getRandom () / 100;//generate Y position
		if (posX == 0) 
		{
			bal.transform.position = new Vector3(-10.35f, posY, 0);//instantiate
			// The balloon crosses from one screen edge to the other in 15 s at constant speed and
			// is destroyed if nothing pops it.
			bal.transform.DOMove (new Vector3 (10.35f, posY, 0), 15).SetEase (Ease.Linear).OnComplete(()=>cutItOut(bal));// make it fly
		} 
		else 
		{
			bal.transform.position = new Vector3(10.35f, posY, 0);
			bal.transform.DOMove (new Vector3 (-10.35f, posY, 0), 15).SetEase (Ease.Linear).OnComplete(()=>cutItOut(bal));
		}
	}
	
	/*
	 * ball missed the owl
	 */
	void cutItOut(GameObject balloon)
	{
		Destroy(balloon);
	}
	
	/*
	 * launch - shoot the spines when owl is clicked
	 */
	void launch(GameObject target, MouseEventType type)
	{
		if (type == MouseEventType.MOUSE_DOWN && canClick)  
		{
			Debug.Log("launched");

			this.sManager.Play(shootFXClip);

			// Spine names choose the target point; any name not listed uses the fifth one.
			if (target.name == "spine") 
			{
				target.transform.DOMove (targetPoint [0].transform.position, 0.5f).OnComplete(()=>backToOrigPlace(target));
			}
			else if (target.name == "spine (1)") 
			{
				target.transform.DOMove (targetPoint [1].transform.position, 0.5f).OnComplete(()=>backToOrigPlace(target));
			}
			else if (target.name == "spine (2)") 
			{
				target.transform.DOMove (targetPoint [2].transform.position, 0.5f).OnComplete(()=>backToOrigPlace(target));
			}
			else if (target.name == "spine (3)") 
			{
				target.transform.DOMove (targetPoint [3].transform.position, 0.5f).OnComplete(()=>backToOrigPlace(target));
			}
			else
			{
				target.transform.DOMove (targetPoint [4].transform.position, 0.5f).OnComplete(()=>backToOrigPlace(target));
			}
		}
	}
	
	/*
	 * send spine back
	 */
	void backToOrigPlace(GameObject target)
	{
		// Uses the same name mapping as launch so each spine returns to the start it recorded in
		// Start.
		if (target.name == "spine") 
		{
			target.transform.position  = initPos[0];
		}
		else if (target.name == "spine (1)") 
		{
			target.transform.position  = initPos[1];
		}
		else if (target.name == "spine (2)") 
		{
			target.transform.position  = initPos[2];
		}
		else if (target.name == "spine (3)") 
		{
			target.transform.position  = initPos[3];
		}
		else
		{
			target.transform.position  = initPos[4];
		}
		
	}
	
	/// <summary>
	/// Called on every pop; at 10 and 20 the owl shows a short bad animation, and at 30 it stays on
	/// the last one.
	/// </summary>
	public void countRaise()
	{
		counter++;
		Debug.Log (counter);
		if (counter == 10)  
		{
			animator.Play("bad1", 0);
			this.sManager.Play(owlFXClip);
			Invoke ("backToIdle", 0.5f);
		} 
		else if (counter == 20) 
		{
			animator.Play("bad2", 0);
			this.sManager.Play(owlFXClip);
			Invoke ("backToIdle", 0.5f);
		} 
		else if (counter == 30) 
		{
			this.sManager.Play(owlFXClip);
			animator.Play("bad3", 0);
		}
		// Fill percentage of the bar; example: 15 pops give 15 * 100 / 30 = 50.
		bar.precentage  = ((float)counter * 100 / 30);
	}
	
	void backToIdle()
	{
		animator.Play("idle", 0);
		Invoke ("blink", 0.5f);
	}
	
	/// <summary>
	/// Repeats the bad animation once, only while the count is still 10 or 20.
	/// </summary>
	void blink()
	{
		if (counter == 10)  
		{
			animator.Play("bad1", 0);
			Invoke ("backToIdle1", 0.5f);

		} 
		else if (counter == 20) 
		{
			animator.Play("bad2", 0);
			Invoke ("backToIdle1", 0.5f);
		} 
	}
	
	void backToIdle1()
	{
		animator.Play("idle", 0);
	}
	
	void Update () 
	{
		// canClick makes the win run only once, and CancelInvoke stops spawning and any pending
		// animation calls.
		if (counter == 30 && canClick) 
		{
			CancelInvoke();
			canClick  = false;
			die (1);
		}
	}
}

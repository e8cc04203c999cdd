/*
 * Ends the propeller-charging round by watching three fields that the OnEliceCode instances write:
 * counter (batteries filled), lifesCount (spins that cost a life but left lives) and noLifes.
 * Start begins the looping background music. Update checks the end rules once per frame until
 * isEnd is set, then stops clicks and repeating timers and calls die(1) on a win or die(0) on a
 * loss.
 */
using UnityEngine;
using EduUtils.Interface;
using EduUtils.Visual;
using EduUtils.GameUtil;
using EduUtils.Sound;
using System.Collections.Generic;


public class ChargerGame : MainGameScript
{
	public GameObject[] batteries = new GameObject[4];
	public GameObject[] elice = new GameObject[4];
	
	List<float> initPos = new List<float>() ;
	
	public bool isEnd;
	
	public AudioClip bg;
	public AudioClip endFX;
	
	public LifeHUD lifeHUD;
	
	public int counter;
	
	public int lifesCount;
	
	public bool noLifes;
	
	private SoundManager sManager;
		private SoundClip endFXClip;
		private SoundClip bgClip;
	
	void Start () {
		SoundManager.reset();
		sManager = SoundManager.getInstance();
		bgClip = sManager.addSound(bg, "BACKGROUND");
		endFXClip = sManager.addSound(endFX, "SFX");
		sManager.getLayerByName("BACKGROUND").Volume = 0.126f;
		sManager.Play(bgClip).loop = true;
		for(int i = 0; i < batteries.Length; i++)
		{
			initPos.Add(batteries[i].transform.position.x);
		}
	}
	
	void endGameGood ()
	{
		// Index i is used on both arrays, so batteries needs at least as many entries as elice.
		for(int i = 0; i < elice.Length; i++)
		{
			elice[i].GetComponent<OnEliceCode>().canClick = false;
			elice[i].GetComponent<OnEliceCode>().stopInvoke();
			batteries[i].GetComponent<BatteryCharging>().stopInvoke();
		}
		die(1);
	}
	
	void endGameBad ()
	{
		
		if(isEnd)
		{
			for(int i = 0; i < elice.Length; i++)
			{
				elice[i].GetComponent<OnEliceCode>().canClick = false;
				elice[i].GetComponent<OnEliceCode>().stopInvoke();
				batteries[i].GetComponent<BatteryCharging>().stopInvoke();
			}
			Debug.Log("dead");
			die(0);
		}
	}
	
	void Update ()
	{
		if(!isEnd)
		{
			// Win rule below: with no life lost, all four batteries must fill (counter 4); once
			// lifesCount is 1 or more, three full batteries are enough.
			if(noLifes)
			{
				Debug.Log("end game BAD 1");
				isEnd = true;
				endGameBad();
			}
			else if ((counter >= 4 && lifesCount == 0) || (counter > 2 && lifesCount > 0)) 
			{
				Debug.Log("end game GOOD");
				sManager.Play(endFXClip);
				isEnd = true;
				endGameGood();
			}
		}
	}
}

/*
 * Drives one clickable propeller that charges its battery while it spins. A click starts a
 * five-second spin of just over a full turn. growTheInt, repeated every second, adds one level to
 * myBattery while isRotating is set, up to 10, and updates its two lights. When the spin finishes,
 * stopIt ends charging, blocks further clicks on that target and takes a life, reporting the
 * outcome to the ChargerGame in reference.
 */
using UnityEngine;
using EduUtils.Events;
using DG.Tweening;
using System;
using System.Collections.Generic;
using EduUtils.Sound;


public class OnEliceCode : MonoBehaviour
{
	public GameObject myBattery;
	
	public bool isRotating;
	
	public bool firstClickDone;
	
	public AudioClip clickFX;
	
	public ChargerGame reference;
	
	public bool canClick = true;
	
	List<GameObject> clickedAlready = new List<GameObject> ();
	
	private SoundManager sManager;
	private SoundClip clickFXClip;

	
	void Start ()
	{
		SoundManager.reset();
		sManager = SoundManager.getInstance();
		clickFXClip = sManager.addSound(clickFX, "SFX");
		this.gameObject.GetOrAddComponent<MouseEventSystem> ().MouseEvent += rotateIt;
		InvokeRepeating("growTheInt", 0,1);
	}
	
	void rotateIt (GameObject target, MouseEventType type)
	{
		if (type == MouseEventType.CLICK && canClick && !clickedAlready.Contains (target)) 
		{
			DOTween.Kill (target.GetInstanceID ());
			sManager.Play(clickFXClip);
			target.transform.DORotate (new Vector3 (0, 0, -361), 5, RotateMode.FastBeyond360).OnComplete (() => stopIt (target)).SetId (gameObject.GetInstanceID ());
			isRotating = true;
		}
	}
	
	void growTheInt ()
	{
		// The < 10 check keeps a full battery from counting again, so counter rises once each time
		// the level climbs to 10 from below.
		if (isRotating && myBattery.GetComponent<BatteryCharging> ().batteryLevel < 10) 
		{
			myBattery.GetComponent<BatteryCharging> ().batteryLevel++;
            firstClickDone = true;

			if (myBattery.GetComponent<BatteryCharging> ().batteryLevel >= 10) 
			{
				myBattery.GetComponent<BatteryCharging> ().lights [0].SetActive (true);
				myBattery.GetComponent<BatteryCharging> ().lights [1].SetActive (true);
				reference.counter++;
				Debug.Log ("done : " + reference.counter);
			} 
			else if (myBattery.GetComponent<BatteryCharging> ().batteryLevel >= 5) 
			{
				// Below 5 both lights go off here, while BatteryCharging's own three-second tick
				// keeps the first light on from 2 to 4.
				myBattery.GetComponent<BatteryCharging> ().lights [0].SetActive (true);
				myBattery.GetComponent<BatteryCharging> ().lights [1].SetActive (false);
			} 
			else 
			{
				myBattery.GetComponent<BatteryCharging> ().lights [0].SetActive (false);
				myBattery.GetComponent<BatteryCharging> ().lights [1].SetActive (false);
			}
		}
	}
	
	void stopIt (GameObject target)
	{
		isRotating = false;
		// A propeller whose spin has completed is not accepted again, since rotateIt skips targets
		// in this list.
		clickedAlready.Add(target);
		if(reference.lifeHUD.decreaseLifes() == 0)
		{
			reference.noLifes = true;
			Debug.Log("no lifes");
		}
		else
		{
			// lifesCount counts spins that cost a life without ending the game; ChargerGame lowers
			// its win goal once it is above 0.
			reference.lifesCount += 1;
		}
	}
	
	public void stopInvoke ()
	{
		CancelInvoke ();
	}
	
	void Update ()
	{
	}
}

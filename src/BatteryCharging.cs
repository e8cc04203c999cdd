using UnityEngine;
using UnityEngine.Events;
using EduUtils.Visual;

/// <summary>
/// One battery: the level drains by one every three seconds, and the battery slides right by 1.55
/// units per ten levels.
/// </summary>
public class BatteryCharging : MonoBehaviour
{
	public GameObject[] lights = new GameObject[2];
	
	
	public float batteryLevel;

	
	float initPosX;
	// Use this for initialization
	void Start ()
	{
		for(int i=0; i< lights.Length; i++)
		{
			lights[i].SetActive(false);
		}
		
		initPosX = gameObject.transform.position.x;
		
		// The first drain happens immediately, then every three seconds.
		InvokeRepeating("lowTheInt", 0, 3);
	}
	
	void lowTheInt()
	{
		if(batteryLevel > 0)
		{
			Debug.Log("low");
			batteryLevel--;
		}
		
		// Both lights from 10 up, the first from 2 to 9; a level of exactly 1 matches no branch.
		if(batteryLevel <= 0)
		{
			lights[0].SetActive(false);
			lights[1].SetActive(false);
		}
		else if(batteryLevel >= 5 && batteryLevel < 10)
		{
			lights[0].SetActive(true);
			lights[1].SetActive(false);
		}
		else if(batteryLevel < 5 && batteryLevel > 1)
		{
			lights[0].SetActive(true);
			lights[1].SetActive(false);
		}
		else if(batteryLevel >= 10)
		{
			lights[0].SetActive(true);
			lights[1].SetActive(true);
		}
	}
	
	public void stopInvoke()
	{
		CancelInvoke();

	}
	// Update is called once per frame
	void Update ()
	{	
		// Level 10 moves the battery 1.55 units to the right of its starting x.
		gameObject.transform.position = new Vector3( initPosX + (1.55f*(batteryLevel / 10)), gameObject.transform.position.y, 0);
	}
}

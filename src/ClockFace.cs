using UnityEngine;

public class ClockFace : MonoBehaviour
{
	/*
	 * hourHand - object that is the head of the hour hand
	 */
	public GameObject hourHand;
	
	/*
	 * minuteHand - object that is the head of the minute hand
	 */
	public GameObject minuteHand;
	
	/*
	 * minutes - minute component of the time, in a range from 0 to 59
	 */
	public int minutes;
	private int oldMinutes;
	
	/*
	 * hours - hour component of the time in a range from 0 to 24
	 */
	public int hours = 12;
	private int oldHours = 12;
	
	
	// Update is called once per frame
	void Update ()
	{
		// Hands are moved only when the time changes.
		if (hours != oldHours || minutes != oldMinutes) {

			
			// 30 degrees per hour on a 12-hour dial; example: 14:30 gives -30 * 2.5 = -75 degrees.
			if (hours > 12)
				hourHand.transform.eulerAngles = new Vector3 (0, 0, -30 * ((hours + (minutes / 60f) - 12)));
			else
				hourHand.transform.eulerAngles = new Vector3 (0, 0, -30 * ((hours + (minutes / 60f))));
			oldHours = hours;
			// the minutes are always (min/60)  * 360°, so there is no need to interpolate
			minuteHand.transform.eulerAngles = new Vector3(0,0, -6 * minutes);
			oldMinutes = minutes;
		}
	}
}

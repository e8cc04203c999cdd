using UnityEngine;
using EduUtils.Visual;
/*
 * this class is used for the digital clocks, it applies "minute" and "hour" components to
 * the indexes of the objects part of object sequences
 * it also provides a string Conversion format
 */
public class DigitalClockFace : MonoBehaviour
{
	/*
	 * digits - the displayed digits of the digital clock
	 */
	public ObjectSequence[] digits;
	
	/*
	 * hours - the hours of the clock
	 */
	public int hours;
	
	/*
	 * minutes - the minutes of the clock
	 */
	public int minutes;

	private int oldHours;
	private int oldMinutes;

	/* 
	 * displays the clock, also changes 0 to 0:0 or 9:0, because a normal
	 * object sequence doesn't know how to work with decimals (hours > 9 and minutes > 9)
	 */
	void Update ()
	{
		// Only changed values rewrite the digit frames.
		if (hours != oldHours) {
			// Values below 9 get a leading zero; 9 and above split into tens and units, and 9
			// gives 0 and 9 either way.
			if (hours < 9) {
				digits [0].CurrentChildIndex = 0;
				digits [1].CurrentChildIndex = (uint)hours;
			} else {
				digits [0].CurrentChildIndex = (uint)hours / 10;
				digits [1].CurrentChildIndex = (uint)hours % 10;
			}
			oldHours = hours;
		}
		if (minutes != oldMinutes) {
			if (minutes < 9) {
				digits [2].CurrentChildIndex = 0;
				digits [3].CurrentChildIndex = (uint)minutes;
			} else {
				digits [2].CurrentChildIndex = (uint)minutes / 10;
				digits [3].CurrentChildIndex = (uint)minutes % 10;
			}
			oldMinutes = minutes;
		}
	}
	
	/*
	 * creates a string version hh:mm
	 */
	public override string ToString()
	{
		string hoursString = hours.ToString();
		string minutesString = minutes.ToString();
		if (hoursString.Length < 2)
			hoursString = "0" + hoursString;
		if (minutesString.Length < 2)
			minutesString = "0" + minutesString;
		return hoursString + ":" + minutesString;
	}

	/// <summary>
	/// With alternative set, shifts by 12 hours so both readings of one dial position can be
	/// compared; example: 05:30 gives 17:30, 17:30 gives 05:30.
	/// </summary>
	public string ToString(bool alternative)
	{
		// e.g. 5:30 = 17:30
		string minutesString = minutes.ToString();
		if (!alternative)
			return ToString();
		else {
			if (minutesString.Length < 2)
				minutesString = "0" + minutesString;
			string hoursString; 
			// Hours up to 12 go up by 12, so 12:00 becomes 24:00.
			if (hours <= 12) 
			{
				hoursString = (hours + 12).ToString();
				return hoursString + ":" + minutesString;
			}
			else
			{
				hoursString = (hours - 12).ToString();
				if (hoursString.Length < 2)
					hoursString = "0" + hoursString;
				return hoursString + ":" + minutesString;
			}
		}
	}
}

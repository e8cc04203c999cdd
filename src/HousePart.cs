/*
 * Numbers a house part, reading the number from its GameObject name on Awake, in edit mode as
 * well.
 */
using EduUtils.Common;
using System;
using UnityEngine;

[ExecuteInEditMode ()]
public class HousePart : MonoBehaviour
{

    public int partIndex = -1;

	// Use this for initialization
	void Awake ()
    {
        // A number other than -1 that was set beforehand is kept.
        if (partIndex != -1)
            return;

        char[] charArr = name.ToCharArray();
        string digits = string.Empty;
        bool readingDigits = true;
        int index = -1;
        for (int i = 0; i < charArr.Length; i++)
        {
            if (StringUtils.isInt(charArr[i]))
            {
                index = i;
                break;
            }
        }
        if (index == -1)
            throw new Exception("Wrong gameObject.name format");
        // Takes the first run of digits, so "Roof12b" gives 12; a name with no digit throws.
        while (readingDigits)
        {
            if (StringUtils.isInt(charArr[index]))
                digits += charArr[index];

            if (!StringUtils.isInt(charArr[index]))
                readingDigits = false;

            index++;
            if (index == charArr.Length)
                readingDigits = false;
        }
        partIndex = Int32.Parse(digits);
	}
	
}

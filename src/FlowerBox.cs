/*
 * Holds one box's tiles, shows their sum as two digits, and sets a bottom indicator when the sum
 * equals target. StateChanged fires only when the box moves into or out of that solved state.
 */
using System.Collections.Generic;
using EduUtils.GameUtil;
using EduUtils.Visual;
using UnityEngine;
using UnityEngine.Events;

public class FlowerBox : MonoBehaviour
{
    /// <summary>
    /// The list order is the slot order. BoxSwaper replaces entries in place when tiles are
    /// swapped.
    /// </summary>
    public List<ObjectSequence> boxes;
    public ObjectSequence[] numbers;
    public ObjectSequence bottomIndicator;

    public int target;

    public bool sumIsGood;


    public event UnityAction<bool> StateChanged; 
    // Use this for initialization
    void Awake()
    {
        foreach (ObjectSequence box in boxes)
        {
            // Makes each tile's Rigidbody2D kinematic, so physics does not push the tiles.
            box.GetComponent<Rigidbody2D>().isKinematic=true;
        }
    }

    // Update is called once per frame
    public void Update()
    {
        // A sum of 14 shows 1 and 4. A sum of 7 shows 0 and 7.
        int sum = getSum();
        if (sum > 9)
        {
            numbers[0].CurrentChildIndex = (uint)(sum / 10);
            numbers[1].CurrentChildIndex = (uint)(sum % 10);
        }
        else
        {
            numbers[0].CurrentChildIndex = 0;
            numbers[1].CurrentChildIndex = (uint)sum;
        }

        // The earlier state is compared with the new one, so events fire only on changes and not
        // every frame.
        bool oldState = sumIsGood;

        if (target == sum)
        {
            sumIsGood = true;
            if (!oldState)
            {
                StateChanged(true);
            }
            bottomIndicator.CurrentChildIndex = 1;
        }
        else
        {
            bottomIndicator.CurrentChildIndex = 0;
            sumIsGood = false;
            if (oldState)
            {
                // Leaving the solved state raises false.
                StateChanged(false);
            }
        }
    }

    public void disableAllEffects()
    {
        foreach (var box in boxes)
            box.gameObject.GetComponentInChildren<_2dxFX_ColorChange>().enabled = false;
    }

    /// <summary>
    /// A tile is worth its child index plus one, so indices 0 to 8 give values 1 to 9.
    /// </summary>
    public int getSum()
    {
        int sum = 0;
        foreach (ObjectSequence box in boxes)
        {
            sum += (int)box.CurrentChildIndex + 1;
        }
        return sum;
    }

    /// <summary>
    /// Returns a new array of length 4 on each call. Any slots beyond the tile count stay 0.
    /// </summary>
    public int[] getArray()
    {
        int[] arr = new int[4];
        for (int i = 0; i < boxes.Count; i++)
        {
            arr[i] = (int)boxes[i].CurrentChildIndex + 1;
        }
        return arr;
    }
}

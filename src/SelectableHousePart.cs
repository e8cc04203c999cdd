/*
 * Offered house part with possibleIndex, a second accepted number.
 */
using UnityEngine;

public class SelectableHousePart : HousePart
{
    public int possibleIndex = -1;
}

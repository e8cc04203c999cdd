/*
 * Wraps a jagged array of rows as a grid addressed by GridPoint, with x as the row and y as the
 * column. Awake builds two semi-random pickers from the row count and the length of row 0.
 * getRandomPoint turns their values into zero-based indices and keeps the result in
 * lastRandomPoint. The other members find a cell's position, list its up to four orthogonal
 * neighbors, test bounds and enumerate cells row by row; rows and cols treat row 0's length as the
 * width of every row.
 */
using System;
using System.Collections;
using EduUtils.GameUtil;
using EduUtils.Visual;
using UnityEngine;

/// <summary>
/// Simple sprite grid.
/// </summary>
[Serializable]
public class SimpleSpriteGrid : MonoBehaviour, IEnumerable
{
	#region Members 

	public MultiDimensionalSpriteArray[] grid;
	public GridPoint lastRandomPoint;
	Randomizer rowRandom, cellRandom;

	#endregion

	#region Unity Callbacks

	void Awake ()
	{
		// grid must hold at least one row before Awake, since the cell range comes from grid[0].
		rowRandom = Randomizer.CreateRandomizer<RandomizerRules.SemiRandom>(1,grid.Length);
		cellRandom = Randomizer.CreateRandomizer<RandomizerRules.SemiRandom>(1,grid[0].Length);
	}
	
	#endregion
	#region Grid Functions

	public GridPoint getRandomPoint()
	{
		lastRandomPoint = new GridPoint(rowRandom.getRandom() - 1, cellRandom.getRandom() - 1);
	
		return lastRandomPoint;
	}
			
	public bool isNeighbor (GridPoint a, GridPoint b)
	{
		// b counts only if it equals, by GridPoint's ==, one of a's orthogonal neighbors; diagonal
		// cells never do.
		GridPoint[] aNeihgbors = getNeighbors (a);
		
		foreach (GridPoint p in aNeihgbors) {
			if (p== b) return true;
		}
		return false;
	}
	
	public GridPoint IndexOf (ObjectSequence seq)
	{
		for (int rowIndex=0; rowIndex<grid.Length; rowIndex++) 
		{
			for (int cellIndex=0; cellIndex<grid[rowIndex].Length; cellIndex++) 
			{
				if(grid[rowIndex][cellIndex] == seq)	
					return new GridPoint(rowIndex, cellIndex);
			}
		}
				
		// Returns null when seq is not found, while getPositionOfDirectChild returns (-1,-1)
		// instead.
		return null;
	}
	
	public GridPoint[] getNeighbors (GridPoint position)
	{		
		System.Collections.Generic.List<GridPoint> ret = new System.Collections.Generic.List<GridPoint>();
		int row = position.x;
		int col = position.y;
		// Neighbors come in the order above, below, left, right. For example, (0,2) in a 3 by 4
		// grid yields (1,2), (0,1) and (0,3).
		if (hasAbove(position))
		{
			ret.Add(new GridPoint(row - 1,col));
		}
		if (hasBelow(position))
		{
			ret.Add(new GridPoint(row + 1,col));
		}
		if (hasToLeft(position))
		{
			ret.Add(new GridPoint(row,col - 1));
		}
		if (hasToRight(position))
		{
			ret.Add(new GridPoint(row,col + 1));
		}
		return ret.ToArray();	
	}

	#endregion

	#region Action conditions
	
	public bool hasAbove (GridPoint poz)
	{
		return poz.x>0;
	}
	
	public bool hasBelow (GridPoint poz)
	{
		return poz.x < rows - 1;
	}
	
	public bool hasToLeft (GridPoint poz)
	{
		return poz.y > 0;
	}
	
	public bool hasToRight (GridPoint poz)
	{
		return poz.y < cols - 1;
	}
	

	
	#endregion 

	#region Sequence Child Helpers
	
	public GridPoint getPositionOfDirectChild(GameObject child)
	{
		for (int rowindex=0; rowindex < rows; rowindex++)
			for (int colindex=0; colindex < cols; colindex++)
				if(grid[rowindex][colindex] == child)
					return new GridPoint(rowindex, colindex);
		
		return new GridPoint(-1,-1);
	}
	
	
	#endregion

	#region Properties

	[SerializeField]
	public int rows { get { return this.Length; } }
	
	[SerializeField]
	public int cols { get { return grid[0].Length; } }
	
	public int Length { get { return grid.Length; } }
	
	public MultiDimensionalSpriteArray this[int index] { get{ return grid[index]; } set{ grid[index] = value; } }

	#endregion

	#region Enumerator
	
	public IEnumerator GetEnumerator ()
	{
		// Each row's own length is used here, unlike rows and cols.
		for (int row = 0; row < grid.Length; row++)
		{
			for (int col = 0; col < grid[row].Length; col++)
			{
				yield return grid [row][col];
			}
		}
	}
	
	#endregion

}

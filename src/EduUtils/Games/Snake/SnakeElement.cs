/*
 * Snake segment: current cell, cell before last move, segment ahead.
 */
using UnityEngine;
using EduUtils.GameUtil;

namespace EduUtils.Games.Snake{
public class SnakeElement:MonoBehaviour {
	public GridPoint position;
	public GridPoint prevPosition;
	public SnakeElement prevElement;
}
}

/*
 * Snake grid occupant; eatable decides whether the head enters or dies.
 */
using UnityEngine;
using EduUtils.GameUtil;

namespace EduUtils.Games.Snake{
public class SnakeBlock : MonoBehaviour {
	public bool eatable;

	public GridPoint position;
}
}

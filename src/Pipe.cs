/*
 * Holds a pipe shape's two end colliders, its grid position and its traced input end.
 */
using EduUtils.GameUtil;
using UnityEngine;

[ExecuteInEditMode]
public class Pipe : MonoBehaviour
{
	public BoxCollider2D[] colliders;
	public GridPoint position;
	public int inputIndex = -1;
	
	void Start ()
	{
	}
	
	void Update ()
	{
		
	}
}

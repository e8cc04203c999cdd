using UnityEngine;
using EduUtils.Interface;

/// <summary>
/// Follows the character vertically only, keeping the starting height as an offset.
/// </summary>
public class JumpCam : MonoBehaviour {

    public GameObject character;
    [ReadOnly]
    public float yOffset;

    // Use this for initialization

	void Awake () {
        // The character's starting height maps to camera y=0.
        yOffset = character.transform.position.y;
	}
	
	// Update is called once per frame
	void Update () {
        Vector3 cameraPosition = character.transform.position;
        cameraPosition.x = 0;
        cameraPosition.y -= yOffset;
        cameraPosition.z = -10;
        transform.position = cameraPosition;
    }
}

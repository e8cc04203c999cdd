using UnityEngine;

public class PosDebug : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Logs the object's name and world X and Y once at start, for placing objects by hand.
        Debug.Log("name: " + gameObject.name + "posX: " + gameObject.transform.position.x + "posY: " + gameObject.transform.position.y);
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}

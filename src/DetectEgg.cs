using UnityEngine;

/// <summary>
/// Holds an egg that enters the trigger and removes it 1.5 seconds later.
/// </summary>
public class DetectEgg : MonoBehaviour {

    public Eggs reference;

	// Use this for initialization
	void Start () {
	
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        // Only the most recent egg is kept, so if two eggs arrive within 1.5 seconds, the earlier
        // one is never removed here.
        reference.curEgg = other.gameObject;
        Invoke("disappear", 1.5f);
    }

    private void disappear()
    {
        DestroyImmediate(reference.curEgg);
    }

    // Update is called once per frame
    void Update()
    {

    }
}

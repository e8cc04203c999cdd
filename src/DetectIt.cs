/*
 * Takes any 2D collider that enters this trigger, snaps it to the launch point, makes it kinematic
 * and tweens it linearly over one second to the pan point's x and y, then destroys it when the
 * tween completes.
 */
using UnityEngine;
using DG.Tweening;

public class DetectIt : MonoBehaviour {

    public Eggs reference;

	// Use this for initialization
	void Start () {
	
	}

    void OnTriggerEnter2D (Collider2D other) {

        other.gameObject.transform.position = reference.launchPoint.transform.position;
        other.gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
        other.gameObject.transform.DOMove(new Vector3(reference.panPoint.transform.position.x, reference.panPoint.transform.position.y, 0), 1).SetEase(Ease.Linear).SetId(other.gameObject.GetInstanceID()).OnComplete(() =>
        {
            DestroyMe(other.gameObject);
        });
    }

	// Update is called once per frame
	void Update () {
	
	}


    private void DestroyMe(GameObject egg)
    {
        Destroy(egg);
    }

}

/*
 * Holds a platform's final and moving flags, and moves a moving platform back and forth between
 * minPosition and maxPosition with linear DOTween moves, each completion starting the next.
 * Landing players are made its children so they ride along.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;

public class Platform : MonoBehaviour {

    public bool isFinal = false;

    public bool isMoving = false;
    public Vector3 minPosition;
    public Vector3 maxPosition;
    public float speed;

    /// <summary>
    /// 0 sends the next move to maxPosition, 1 to minPosition.
    /// </summary>
    private int state = 0;

    // Use this for initialization
    public void Start() {
        if (isMoving) {
            transform.position = minPosition;
            animate();
        }
    }
    private void animate() {
        Vector3 target;
        if (state == 0) {
            target = maxPosition;
            state = 1;
        }
        else {
            target = minPosition;
            state = 0;
        }
        // speed is the duration of each leg in seconds.
        transform.DOMove(target, speed).SetEase(Ease.Linear).OnComplete(animate);
    }

    public virtual void addPlayer(JumperPlayer player) {
        player.transform.parent = this.transform;
    }

	// Update is called once per frame
	public void Update () {
	
	}
}

/*
 * Lets the player carry a bomb with the mouse and set it off. A first press spawns a radius circle
 * and starts following. A second press with the bomb below y 3.8 schedules the blast 0.5 seconds
 * later; the blast spawns an effect and a new bomb that already follows the mouse, then destroys
 * this bomb and its circle. Presses and movement both wait on canClick of the Garbage component on
 * the object named SCRIPT.
 */
using UnityEngine;
using EduUtils.Interface;
using EduUtils.Events;
using EduUtils.Sound;

public class BombCheck : MonoBehaviour {

    public Camera cam;
    private bool isFollowing;
    public GameObject radius;
    public GameObject bomb;
    private GameObject circle;
    public GameObject boomEffect;
    public AudioClip boomFX;
    private SoundClip boomFXClip;
    private SoundManager sManager;
    // Use this for initialization
    void Start () {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        boomFXClip = sManager.addSound(boomFX, "SFX");
		cam = Camera.main;
        gameObject.GetOrAddComponent<MouseEventSystem>().MouseEvent += takeIt;
    }
    private void init() {
        circle = Instantiate(this.radius);
    }
    private void takeIt(GameObject target, MouseEventType type) {
        if (type == MouseEventType.MOUSE_DOWN && GameObject.Find("SCRIPT").GetComponent<Garbage>().canClick) {
            if (!isFollowing) {
                circle = Instantiate(radius);
                isFollowing = true;
            }
            else if (target.transform.position.y < 3.8f) {
                isFollowing = false;
                // Removing the handler keeps further presses from scheduling a second blast during
                // the delay.
                target.GetComponent<MouseEventSystem>().MouseEvent -= takeIt;
                this.Invoke("boomBomb", 0.5f);
            }
        }
    }
    private void boomBomb() {
        sManager.Play(boomFXClip);
        GameObject go = Instantiate(boomEffect);
        go.transform.position = this.transform.position;
        go.GetOrAddComponent<TouchDetect>();
        GameObject bombe = Instantiate(bomb);
        // The new bomb gets its own circle from init and is placed under the mouse, so its Update
        // moves both from its first frame.
        bombe.GetComponent<BombCheck>().isFollowing = false;
        bombe.GetComponent<BombCheck>().init();
        bombe.transform.position = cam.ScreenToWorldPoint(Input.mousePosition);
        bombe.GetComponent<BombCheck>().isFollowing = true;
        DestroyImmediate(circle.gameObject);
        DestroyImmediate(gameObject);
    }
    private void puff() {
        Destroy(circle.gameObject);
        Destroy(gameObject);
    }

	// Update is called once per frame
	void Update () {
        if(isFollowing && GameObject.Find("SCRIPT").GetComponent<Garbage>().canClick)
        {
            gameObject.transform.position = cam.ScreenToWorldPoint(Input.mousePosition);
            // The mouse position has zero depth, so ScreenToWorldPoint lands on the camera's z; z
            // is reset to 0 to keep the bomb at depth 0.
            gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, 0);
            circle.transform.position = gameObject.transform.position;
        }
	}
}

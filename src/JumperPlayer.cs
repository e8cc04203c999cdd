/*
 * Drives the jumping character. Input starts a jump animation, a negative vertical velocity marks
 * when a fall begins, and a collision ends the fall by attaching the player to the platform hit. A
 * fall lasting past fallingAnimThreshold makes the player scared. A scared fall below y -12, a
 * fall onto box after a jump, or landing on the final platform ends the game. A progress bar
 * tracks height, and sounds go through a reset SoundManager.
 */
using UnityEngine;
using EduUtils.Interface;
using EduUtils.Visual;
using EduUtils.Common;
using EduUtils.Sound;
using EduUtils.Events;

public class JumperPlayer: MainGameScript {

    public float jumpForce;
    public Animator animator;
    public bool falling = false;
    private bool jumped = false;
    private Rigidbody2D body;
    public float fallingAnimThreshold = 0.5f;
    private float fallStarted;
    public bool jumping;
    public bool scared;
    public bool dead;

    public ScalingBar bar;
    private SoundManager sManager;
    private SoundClip tadaFXClip;
    private SoundClip jumpFXClip;
    private SoundClip endFXClip;
    public AudioClip bg;
    public AudioClip endFX;
    private SoundClip bgClip;
    public AudioClip tadaFX;
    public AudioClip jumpFX;

    // Use this for initialization
    void Awake () {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        bgClip = sManager.addSound(bg, "BACKGROUND");
        endFXClip = sManager.addSound(endFX, "SFX");
        tadaFXClip = sManager.addSound(tadaFX, "SFX");
        jumpFXClip = sManager.addSound(jumpFX, "SFX");
        
        sManager.getLayerByName("BACKGROUND").Volume = 0.126f;
        sManager.Play(bgClip).loop = true;
        body = GetComponent<Rigidbody2D>();
        animator.Play("idle");
    }
    bool checkHit(RaycastHit2D hit) {
        return hit.collider != null;
    }
    // Update is called once per frame
    void Update () {
        // Maps height to percent: y 0.364 gives 0 and y 85 gives 100; y 42.682 gives 42.318 × 100
        // / 84.636 = 50.
        bar.precentage = (gameObject.transform.position.y - 0.364f) * 100 / 84.636f;
        if (Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonDown(0)) {
            bool clickedCloseButton = false;
            // Space also runs this raycast at the mouse position, so a Space press while the
            // cursor is over the close button does not jump either.
            Vector3 mousePosFar = EDUCam.Instance.mousePosition;
            Ray ray = Camera.main.ScreenPointToRay(mousePosFar);
            RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction);
            if (checkHit(hit)) {
                GameCloseButton btn = hit.collider.gameObject.GetComponent<GameCloseButton>();
                if (btn != null)
                    clickedCloseButton = true;
            }
            if (!clickedCloseButton)
                Jump();
            else {
                // The ninth character of the loaded scene name must be a digit, or int.Parse
                // throws; the value is only logged.
                int level = int.Parse(Application.loadedLevelName.Substring(8, 1));
                Debug.Log("Telling capitol to jump to lesson:" + (level + 1));
            }
        }
        // The small negative threshold ignores velocity noise; falling is set once per fall, so
        // fallStarted keeps the moment the descent began.
        if(body.velocity.y < -0.0001 && !falling) {
            jumping = false;
            falling = true;
            fallStarted = Time.time;
        }
        if(falling) {
            // With the default threshold of 0.5, a player still falling half a second after the
            // descent began becomes scared.
            if (Time.time - fallStarted > fallingAnimThreshold && !scared) {
                scared = true;
            }
            if (scared && !dead) {
                // Only a scared player is checked, and dead keeps the end sound and die(0) from
                // repeating on later frames.
                if (transform.position.y < -12) {
                    body.isKinematic = true;
                    dead = true;
                    Debug.Log("End game bad!");
                    sManager.Play(endFXClip);
                    this.die(0);
                }
            }
        }
    }
    public void OnCollisionEnter2D(Collision2D col) {
        if (falling) {
            Debug.Log("stoped falling at:" + Time.time + ", because hit: " + col.gameObject.name);
            // jumped is set by addJumpForce and never cleared here, so hitting box ends the game
            // only once the player has jumped at least once.
            if (col.gameObject.name == "box" && jumped) {
                body.isKinematic = true;
                dead = true;
                Debug.Log("End game bad!");
                sManager.Play(endFXClip);
                this.die(0);
            }
            jumping = false;
            scared = false;
            falling = false;
            animator.Play("down");
            // Parenting to the platform lets the player ride a moving platform; CapraShooter reads
            // the parent's isMoving to hold fire.
            Platform platform = col.gameObject.GetComponent<Platform>();
            platform.addPlayer(this);
            if (platform.isFinal) {
                sManager.Play(tadaFXClip);
                bar.precentage = 100;
                body.isKinematic = true;
                dead = true;
                Debug.Log("End game good!");

                this.die(1);
                
            }
        }
    }

    /// <summary>
    /// Only starts the animation and sound; the upward force and detaching from the platform happen
    /// in addJumpForce.
    /// </summary>
    private void Jump() {
        animator.Play("jump");
        jumping = true;
        sManager.Play(jumpFXClip);
    }

    private void addJumpForce() {
        // Unparenting first frees the body from the platform, so the force moves it on its own.
        transform.parent = null;
        body.AddForce(new Vector2(0, jumpForce));
        jumped = true;
    }

    public void logAnim(string anim) {
    }

    public void doneLand() {
        animator.Play("idle");
    }
}

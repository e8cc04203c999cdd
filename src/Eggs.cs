/*
 * Runs an egg-catching round. Start sets up sound and idle chickens, then doTheEgg repeats every
 * two seconds from the first frame, making a random chicken lay a falling good or bad egg. Update
 * lets space toggle tino between down and up, and tajaaasTouchingTino scores eggs that reach tino
 * while it is down. Every third good catch plays the good animation; bad eggs cost a life, and
 * losing the last one stops spawning and calls die(0).
 */
using UnityEngine;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.GameUtil;

public class Eggs : MainGameScript {
    public GameObject[] chickens = new GameObject[4];
    public GameObject tino;
    public GameObject shooter;
    public GameObject launchPoint;

    public GameObject goodEgg;
    public GameObject badEgg;
    public GameObject effect;

    public GameObject panPoint;

    public GameObject curEgg;

    public Animator tinoAnim;

    public GameObject[] omlets = new GameObject[11];
    public int omletCounter = 1;

    public LifeHUD lifeHUD;
    
    /// <summary>
    /// isDown and isUp hold tino's pose, and only one is true during play; a lost game leaves both
    /// false, so space no longer toggles the pose.
    /// </summary>
    bool isDown = true;
    bool isUp;
    public bool canClick = true;
    public AudioClip bg;
    public AudioClip goodFX;
    public AudioClip badFX;
    SoundManager sManager;
    SoundClip goodFXClip;
    SoundClip badFXClip;
    SoundClip bgClip;

    public AudioClip chickFX;
    SoundClip chickFXClip;

    float eggsY = 3.54f;
    Randomizer chickRand = new Randomizer(0, 3);

    int szamol, countTheEggs;

    void Start () {

        SoundManager.reset();

        sManager = SoundManager.getInstance();

        bgClip = sManager.addSound(bg, "BACKGROUND");
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");

        chickFXClip = sManager.addSound(chickFX, "SFX");

        sManager.getLayerByName("BACKGROUND").Volume = .126f;

        sManager.Play(bgClip).loop = true;

        for (int i = 0; i < chickens.Length; i++) {
            chickens[i].GetComponent<Animator>().Play("idle", 0);
        }

        goGame();
    }

    private void goGame () {
        InvokeRepeating("doTheEgg", 0, 2);
    }

    private void doTheEgg () {

        int chickenIndex = chickRand.getRandom(false);
        // szamol counts laid eggs; on every third egg the chicken randomizer's rule is reset and
        // the count restarts at 0.
        szamol++;
        if(szamol == 3)
        {
            chickRand.randomRule.Reset();
            szamol = 0;
        }
        chickens[chickenIndex].GetComponent<Animator>().Play("move", 0);
        sManager.Play(chickFXClip);
        
        // About 60% of eggs are good: a roll of 0.6 still gives a good egg, while 0.61 gives a bad
        // one.
        float roll = Random.Range(0f, 1f);
        if (roll <= .6f) {
            
            GameObject egg = Instantiate(goodEgg);
            egg.transform.position = new Vector3(chickens[chickenIndex].transform.position.x + .2f, eggsY, 0);
            egg.AddComponent<Rigidbody2D>();
            egg.GetComponent<Rigidbody2D>().isKinematic = false;

        }  else {
            GameObject egg = Instantiate(badEgg);
            egg.transform.position = new Vector3(chickens[chickenIndex].transform.position.x + .2f, eggsY, 0);
            egg.AddComponent<Rigidbody2D>();
            egg.GetComponent<Rigidbody2D>().isKinematic = false;

        }

    }

    void Update () {

        if (canClick) {
            if (Input.GetKeyDown("space")) {
                Debug.Log("key was pressed");
                if (isDown) {
                    tinoAnim.Play("up", 0);
                    tino.GetComponent<BoxCollider2D>().enabled = false;
                    isDown = false;
                    isUp = true;
                } else if (isUp) {
                    tinoAnim.Play("down", 0);
                    tino.GetComponent<BoxCollider2D>().enabled = true;
                    isDown = true;
                    isUp = false;
                }
            }

            // This check sits inside the canClick branch, so it cannot fire once canClick is
            // false; CancelInvoke stops the repeating doTheEgg.
            if (omletCounter == 11) {
                Debug.Log("END GAME GOOD");
                canClick = false;
                CancelInvoke();
                die(1);
            }
        }

    }
    public void tajaaasTouchingTino(GameObject toj)
    {
        // Eggs touching tino are ignored once canClick is false or while tino is up, and in those
        // cases the egg is not destroyed here.
        if (!canClick) {
            return;
        }
        if (isDown)
        {
            Debug.Log("Killing:"+toj.GetInstanceID());
            // Good eggs are recognised by "eggGood" in the object's name, which also matches the
            // "(Clone)" names Unity gives instantiated prefabs; anything else counts as bad.
            if (toj.name.IndexOf("eggGood") != -1)
            {
                countTheEggs++;
                if (countTheEggs == 3)
                {
                    Debug.Log("omlett");
                    
                    // The third good catch sets canClick false, which also stops space input and
                    // further catches; nothing in this class sets it back to true.
                    canClick = false;
                    tinoAnim.Play("good", 0);
                    sManager.Play(goodFXClip);

                    countTheEggs = 0;
                }
            }
            else
            {
                tinoAnim.Play("bad", 0);
                if (lifeHUD.decreaseLifes() == 0) {
                    Debug.Log("end game bad!");
                    canClick = false;
                    isDown = false;
                    CancelInvoke();
                    die(0);
                } else {
                    Debug.Log("bad click");
                    sManager.Play(badFXClip);
                }
            }
            Destroy(toj);
        }
    }
}

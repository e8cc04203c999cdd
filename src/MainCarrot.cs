/*
 * Runs the carrot defence game: worms spawn at the screen edges on a speeding schedule and crawl
 * to the carrot, and each arrival costs a life. Meanwhile a radar sweeps back and forth and the
 * player drops bombs. wormAdd drives both spawning and difficulty through counter, and
 * reachedCarrot handles arrivals and the losing end. Update ends the game with die(1) once the
 * 21st worm has spawned. Bomb reads canClick, and isDead keeps either ending from running twice.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Visual;
using EduUtils.Events;
using EduUtils.Sound;


public class MainCarrot : MainGameScript
{
    public GameObject radar;
    public GameObject bombRadar;
    public GameObject carrotBar;
    public GameObject carrot;
    public GameObject worms;
    public GameObject bombPref;
    public GameObject[] bombs = new GameObject[12];
    public AudioClip bg;
    public AudioClip badFX;
    public AudioClip boomFX;
    public AudioClip deadWormFX;
    public LifeHUD lifeHUD;
    public List<float> posX = new List<float>();
    public bool canClick = true;
    public Camera cam;
    private Randomizer sidePositions = new Randomizer(0, 2);
    private Randomizer randSides = new Randomizer(-700, 175);
    private Randomizer randDown = new Randomizer(-1100, 1100);
    private List<GameObject> allWorms = new List<GameObject>();
    private int sidePosY;
    private int downPosX;
    private float bombPosX = -8.45f;
    private float bombPosY = 4.72f;
    private bool isDead;
    private SoundManager sManager;
    private SoundClip badFXClip;
    private SoundClip bgClip;
    private int counter;

	void Start ()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        bgClip = sManager.addSound(bg, "BACKGROUND");
        badFXClip = sManager.addSound(badFX, "SFX");
        sManager.addSound(boomFX, "SFX");
        sManager.addSound(deadWormFX, "SFX");
        sManager.getLayerByName("BACKGROUND").Volume = 0.126f;
        sManager.Play(bgClip).loop = true;
        // Spawning starts at once and repeats every 7 s; wormAdd itself shortens the interval
        // later.
        InvokeRepeating("wormAdd", 0, 7);

        // Only the first bomb is made here; each Bomb spawns its own replacement at the same point
        // after exploding.
        GameObject inst = Instantiate(bombPref);
        inst.transform.position = new Vector3(bombPosX, bombPosY, 0);
        inst.GetOrAddComponent<Bomb>();

        cam = Camera.main;

        startRadar();
	}

    void wormAdd()
    {
        // counter is the number of worms spawned. At the 4th, 8th and 11th spawn the schedule
        // restarts, giving gaps of 7, 5, 3 and then 2 seconds. CancelInvoke clears every pending
        // Invoke on this script, and wormAdd is the only one.
        counter++;
        if (counter == 4)
        {
            CancelInvoke();
            InvokeRepeating("wormAdd", 7, 5);
        }
        else if (counter == 8)
        {
            CancelInvoke();
            InvokeRepeating("wormAdd", 5, 3);
        }
        else if (counter == 11)
        {
            CancelInvoke();
            InvokeRepeating("wormAdd", 3, 2);
        }


        GameObject worm = Instantiate(worms);
        allWorms.Add(worm);
        int sidePos = sidePositions.getRandom(true);
        
        if (sidePos == 0)
        {
            // Integer division yields whole world units: -350 gives -3, so side spawns land at y
            // -7 to 1 and bottom spawns at x -11 to 11.
            sidePosY = randSides.getRandom()/100;
            worm.transform.position = new Vector3(-11.5f, sidePosY, 0);
        }
        else if (sidePos == 1)
        {
            downPosX = randDown.getRandom()/100;
            worm.transform.position = new Vector3(downPosX, -7f, 0);
        }
        else
        {
            sidePosY = randSides.getRandom()/100;
            worm.transform.position = new Vector3(11.5f, sidePosY, 0);
        }
        // The sprite variant follows the side the worm enters from.
        worm.GetComponent<ObjectSequence>().CurrentChildIndex = (uint)sidePos;


        // Travel time drops with counter: 30 s for worms 1–3, 25 s for 4–7, 20 s for 8–10 and 17 s
        // after that, each tween tagged with the worm's instance id.
        if (counter <4)
        {
            worm.transform.DOMove(carrot.transform.position, 30).SetEase(Ease.Linear).OnComplete(() =>
            {
                reachedCarrot(worm);
            }).SetId(worm.gameObject.GetInstanceID());

        }
           
        else if (counter >=4 && counter <8)
        {
            worm.transform.DOMove(carrot.transform.position, 25).SetEase(Ease.Linear).OnComplete(() =>
            {
                reachedCarrot(worm);
            }).SetId(worm.gameObject.GetInstanceID());
        }
            
        else if(counter >= 8 && counter < 11 )
        {
            worm.transform.DOMove(carrot.transform.position, 20).SetEase(Ease.Linear).OnComplete(() =>
            {
                reachedCarrot(worm);
            }).SetId(worm.gameObject.GetInstanceID());
        }             
        else
        {
            worm.transform.DOMove(carrot.transform.position, 17).SetEase(Ease.Linear).OnComplete(() =>
            {
                reachedCarrot(worm);
            }).SetId(worm.gameObject.GetInstanceID());
        }
            

        // Only the z and w parts of the look rotation are kept, so the worm turns in the 2D plane
        // toward the carrot; a negative w flips its y scale.
        Quaternion quaternion = Quaternion.LookRotation(carrot.transform.position - worm.transform.position, transform.TransformDirection(Vector3.right));
        worm.transform.rotation = new Quaternion(0, 0, quaternion.z, quaternion.w);
        if (quaternion.w < 0)
        {
            worm.transform.localScale = new Vector3(1, -1, 1);
        }

        if (isDead)
        {
            worm.transform.DOPause();
        }
    }

    void reachedCarrot(GameObject curWorm)
    {
        // The carrot bar shrinks by 0.2 on every arrival, even after the game has ended.
        carrotBar.transform.DOScaleX(carrotBar.transform.localScale.x - 0.2f, 0.1f);
        if (isDead)
        {
            return;
        }
        else
        {
            if (lifeHUD.decreaseLifes() == 0)
            {
                Debug.Log("end game bad!");
                canClick = false;
                isDead = true;
                CancelInvoke();
                // Worms destroyed elsewhere stay in allWorms and Unity's null check skips them;
                // the rest have their tweens killed first, so no OnComplete fires later.
                for (int i = 0; i < allWorms.Count; i ++)
                {
                    if (allWorms[i] != null)
                    {
                        Debug.Log(allWorms[i].transform.DOKill());
                        DestroyImmediate(allWorms[i]);
                    }
                }
                radar.transform.DOKill();
                die(0);
            }
            else
            {
                Debug.Log("bad click");
                // The arriving worm leaves the list before it is destroyed.
                allWorms.Remove(curWorm);
                DestroyImmediate(curWorm);
                sManager.Play(badFXClip);
            }
        }
    }

    void startRadar()
    {
        // startRadar and back call each other on completion, sweeping the radar between -140 and
        // -10 degrees every 4.5 s until DOKill stops it.
        radar.transform.DORotate(new Vector3(0, 0, -140), 4.5f).SetEase(Ease.Linear).OnComplete(back);
    }

    void back()
    {
        radar.transform.DORotate(new Vector3(0, 0, -10), 4.5f).SetEase(Ease.Linear).OnComplete(startRadar);
    }


    void Update ()
    {
        // Winning depends on the spawn count, not on kills; isDead makes this run once, and
        // CancelInvoke stops further spawns.
        if (counter == 21 && !isDead)
        {
            Debug.Log("end game good");
            canClick = false;
            isDead = true;
            CancelInvoke();
            radar.transform.DOKill();
            die(1);
        }
    }

}

/*
 * Runs a round-based click quiz: Start registers the voice, background and effect clips, hooks
 * click handlers on the buttons and the replay object, and shuffles the round order before calling
 * doGame. Each round, doGame picks the sentence child and the matching voice index from the
 * current group, and clicks are accepted only after that voice clip ends (playSound schedules
 * katt). A correct click plays effects and schedules reloadGame, which advances counter and either
 * ends with die(1) or starts the next round. A wrong click costs a life, and reaching zero lives
 * ends with die(0).
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using EduUtils.GameUtil;
using EduUtils.Events;
using EduUtils.Sound;

public class Afinata : EduUtils.Interface.MainGameScript {

    public GameObject sentences;
    /// <summary>
    /// check parses each button's name as an int and compares it with curGrup, then uses it to
    /// index plantParts, so names must be numbers within plantParts' range.
    /// </summary>
    public GameObject[] buttons = new GameObject[6];
    public GameObject[] plantParts = new GameObject[6];
    public GameObject reloadSound;
    public Animator animator;
    public GameObject effectPrefab;
    public AudioClip bg;
    public AudioClip goodFX;
    public AudioClip badFX;

    /// <summary>
    /// Start copies every clip into minden, which has 9 slots, and soundNr only takes the values 0
    /// to 8.
    /// </summary>
    public AudioClip[] hangok = new AudioClip[9];
    public LifeHUD lifeHUD;

    /// <summary>
    /// False while a voice clip plays and after a correct or final answer; only katt sets it true
    /// again.
    /// </summary>
    private bool canClick = false;
    /// <summary>
    /// Buttons already clicked wrongly this round; doGame replaces the list, so each wrong button
    /// costs at most one life per round.
    /// </summary>
    private List<GameObject> clickedAlready;
    /// <summary>
    /// Round order, shuffled once in Start; grup[counter] is both the current group and the number
    /// of the correct button.
    /// </summary>
    private int[] grup = { 0, 1, 2, 3, 4, 5 };
    private int curGrup;
    private int counter = 0;
    /// <summary>
    /// Picks one of two sentence variants for groups 0 to 2: a result of 0 takes the first,
    /// anything else takes the second.
    /// </summary>
    Randomizer rand = new Randomizer(0, 1, false);
    private int nr;

    private SoundManager sManager;
    private SoundClip goodFXClip;
    private SoundClip badFXClip;
    private SoundClip bgClip;

    SoundClip[] minden = new SoundClip[9];
    AudibleSound curSound;

    /// <summary>
    /// Voice index for the current sentence; doGame sets it, and playSound and reloadHang both play
    /// minden[soundNr].
    /// </summary>
    private int soundNr;

    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();

        for (int i = 0; i < hangok.Length; i++)
        {
            minden[i] = sManager.addSound(hangok[i], "VOICE");
        }

        bgClip = sManager.addSound(bg, "BACKGROUND");
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");

        // 12.6 / 100 gives a background layer volume of 0.126.
        sManager.getLayerByName("BACKGROUND").Volume = 12.6f / 100.0f;
        sManager.Play(bgClip).loop = true;

        animator.Play("idle", 0);

        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].AddComponent<MouseEventSystem>().MouseEvent += this.check;
        }

        reloadSound.AddComponent<MouseEventSystem>().MouseEvent += this.reloadHang;
        // Must run before doGame, because doGame reads grup[counter].
        EduUtils.Common.ArrayUtils.randomize(ref grup);
        doGame();
    }

    private void reloadHang(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.MOUSE_DOWN && canClick)
        {
            Debug.Log("reloadSound");
            // Stops the previous replay so repeated clicks do not stack voices.
            if(curSound != null)
            {
                curSound.Stop();
            }
            
           curSound = sManager.Play(minden[soundNr]);
        }
     }

   

    void doGame()
    {
       
        for (int i = 0; i < plantParts.Length; i++)
        {
            // Clears the highlight left on the plant part from the previous round.
            plantParts[i].GetComponent<_2dxFX_Outline>().enabled = false;
        }

        clickedAlready = new List<GameObject>();

        // Collapses the sentence to zero height and scales it back over 0.3 s; the blink chain
        // starts once that scale ends.
        sentences.transform.localScale = new Vector3(1, 0, 0);
        sentences.transform.DOScale(new Vector3(1, 1, 0), 0.3f);
        Invoke("blinking", 0.3f);


        curGrup = grup[counter];

        //prepare sentences
        if (curGrup == 0)
        {
            int sentenceNr = rand.getRandom(true);

            

            if (sentenceNr == 0)
            {
                sentences.GetComponent<EduUtils.Visual.ObjectSequence>().CurrentChildIndex = 0;
                soundNr = 0;
            }
            else
            {
                sentences.GetComponent<EduUtils.Visual.ObjectSequence>().CurrentChildIndex = 1;
                soundNr = 1;
            }
        }
        else if (curGrup == 1)
        {
            int sentenceNr = rand.getRandom(true);

           

            if (sentenceNr == 0)
            {
                sentences.GetComponent<EduUtils.Visual.ObjectSequence>().CurrentChildIndex = 2;
                soundNr = 2;
            }
            else
            {
                sentences.GetComponent<EduUtils.Visual.ObjectSequence>().CurrentChildIndex = 3;
                soundNr = 3;
            }
        }
        else if (curGrup == 2)
        {
            int sentenceNr = rand.getRandom(true);

           
            if (sentenceNr == 0)
            {
                sentences.GetComponent<EduUtils.Visual.ObjectSequence>().CurrentChildIndex = 4;
                soundNr = 4;
            }
            else
            {
                sentences.GetComponent<EduUtils.Visual.ObjectSequence>().CurrentChildIndex = 5;
                soundNr = 5;
            }
        }
        else if (curGrup == 3)
        {
            // Groups 3 to 5 have one sentence each at child curGrup + 3; for example, group 4
            // shows child 7 with soundNr 7. Groups 0 to 2 use children 0 to 5 in pairs.
            sentences.GetComponent<EduUtils.Visual.ObjectSequence>().CurrentChildIndex = (uint)(curGrup + 3);
            soundNr = 6;


        }
        else if (curGrup == 4)
        {
            sentences.GetComponent<EduUtils.Visual.ObjectSequence>().CurrentChildIndex = (uint)(curGrup + 3);
            soundNr = 7;
        }
        else
        {
            sentences.GetComponent<EduUtils.Visual.ObjectSequence>().CurrentChildIndex = (uint)(curGrup + 3);
            soundNr = 8;
        }

        playSound();
    }

    /// <summary>
    /// Chain timing from doGame: hidden at 0.3 s, shown at 0.4 s, hidden at 0.5 s, shown for good
    /// at 0.6 s.
    /// </summary>
    void blinking()
    {
        sentences.SetActive(false);
        Invoke("blinking1", 0.1f);
    }

    void blinking1()
    {
        sentences.SetActive(true);
        Invoke("blinking2", 0.1f);
    }

    void blinking2()
    {
        sentences.SetActive(false);
        Invoke("blinking3", 0.1f);
    }

    void blinking3()
    {
        sentences.SetActive(true);
    }

    void playSound()
    {
        // Delays katt by the clip length in seconds, so clicks open only after the voice finishes.
        Invoke("katt", sManager.Play(minden[soundNr]).Sound.Length);
    }

    private void katt()
    {
        canClick = true;
    }

    private void check(GameObject target, MouseEventType type)
    {
        
        
        if (type == MouseEventType.MOUSE_DOWN && canClick && !clickedAlready.Contains(target))
        {

            // A button name that is not numeric makes int.Parse throw here.
            nr = int.Parse(target.name);
            if (nr == curGrup)
            {

                Debug.Log("ok");
                
                sManager.Play(goodFXClip);
                animator.Play("good_tino", 0);
                plantParts[nr].GetComponent<_2dxFX_Outline>().enabled = true;
                // blink clears the outline 1.5 s later, before reloadGame at 2 s; nr stays
                // unchanged meanwhile because canClick is false.
                Invoke("blink", 1.5f);

                GameObject leaf = Instantiate(effectPrefab);
                leaf.transform.position = target.transform.position;

                canClick = false;
                target.transform.DORotate(new Vector3(0, 0, 359), 0.3f, RotateMode.FastBeyond360);



                Invoke("reloadGame", 2f);

            }
            else
            {
                Debug.Log("nem ok");
                animator.Play("bad_tino", 0);
                // Recorded so the same wrong button is ignored for the rest of the round.
                clickedAlready.Add(target);


                if(lifeHUD.decreaseLifes() == 0)
                {
                    Debug.Log("end game bad!");
                    canClick = false;
                    die(0);
                }
                else
                {
                    Debug.Log("bad click");
                    sManager.Play(badFXClip);

                }

            }
        }
    }

    private void blink()
    {
        plantParts[nr].GetComponent<_2dxFX_Outline>().enabled = false;
    }


    private void reloadGame()
    {
        // After the last correct answer, counter reaches grup.Length (6 with the default array)
        // and the game ends.
        counter++;
        // Every group has been played.
        if (counter == grup.Length)
        {
            Debug.Log("end game good");
            canClick = false;
            die(1);
        }
        else
        {

            doGame();
        }
    }

    void Update()
    {

    }


   //idle
    public void backToIdle()
    {
        // Returns the character animator to the idle state that Start plays.
        animator.Play("idle", 0);
    }

}

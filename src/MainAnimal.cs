/*
 * Runs two levels. In level 1 a box shows sz1 and sz2 as tens and units, and the player clicks
 * box1 when sz2 is odd or box2 when it is even; a correct box shrinks into the next grid slot.
 * After six correct answers the screen fades, and level 2 shows a number on boxLvl2 that the
 * player matches by clicking the animal named with it, six times before die(1). doGame sets up
 * each round, klikk enables clicks a second later, and sparkle with reloadLvl1, or reloadLvl2,
 * advances rounds. Wrong targets cost lives; none left calls die(0).
 */
using UnityEngine;
using System.Collections.Generic;
using EduUtils.Sound;
using EduUtils.GameUtil;
using EduUtils.Visual;
using EduUtils.Events;
using DG.Tweening;
using EduUtils.Common;


public class MainAnimal : EduUtils.Interface.MainGameScript
{
    public LifeHUD lifeHUD;
    public SpriteRenderer screenFade;
    public GameObject[] lvls = new GameObject[2];
    public GameObject effectPrefab;
    public GameObject nr1;
    public GameObject nr2;
    public GameObject boxWithNr;
    public GameObject boxLvl2;
    public GameObject[] boxLvl1 = new GameObject[2];
    public GameObject[] animalsLvl2 = new GameObject[12];
    
    /// <summary>
    /// Only the parity of sz2, the units digit, decides the right box; sz1 only sets the tens
    /// display.
    /// </summary>
    Randomizer firstNr = new Randomizer(1, 2);
    Randomizer secondNr = new Randomizer(0, 9);
    int sz1, sz2;
    
    /// <summary>
    /// Clicks stay blocked until klikk runs, one second after doGame, and again from a correct
    /// answer until the next round.
    /// </summary>
    bool canClick = false;

    /// <summary>
    /// Two rows of three slots per side, indexed by szam1 and szam2; level 1 lasts six correct
    /// answers, so neither index passes 5 when it is used.
    /// </summary>
    Vector3[] positionsBox1 = new Vector3[6] { new Vector3(-7.69f, -0.87f, 0), new Vector3(-4.975f, -0.87f, 0), new Vector3(-2.26f, -0.87f, 0), new Vector3(-7.69f, -2.82f, 0), new Vector3(-4.975f, -2.82f, 0), new Vector3(-2.26f, -2.82f, 0) };
    Vector3[] positionsBox2 = new Vector3[6] { new Vector3(2.19f, -0.87f, 0), new Vector3(4.9f, -0.87f, 0), new Vector3(7.62f, -0.87f, 0), new Vector3(2.19f, -2.82f, 0), new Vector3(4.9f, -2.82f, 0), new Vector3(7.62f, -2.82f, 0) };
    List<GameObject> allBoxes = new List<GameObject>();
    /// <summary>
    /// counter selects the level in lvls: 0 for level 1, 1 for level 2.
    /// </summary>
    int counter = 0;
    int szam1 = 0;
    int szam2 = 0;

    Randomizer szam = new Randomizer(0, 11);

    GameObject doboz;
    public GameObject b1;
    public GameObject b2;

    int rounds = 0;
    int curNr;

    /// <summary>
    /// Holds the wrong targets of the current round; doGame replaces the list, so a wrong box costs
    /// at most one life per round.
    /// </summary>
    List<GameObject> clickedAlready = new List<GameObject>();
    #region AudioPlayer
    public AudioClip bg;
    public AudioClip goodFX;
    public AudioClip badFX;
    SoundManager sManager;
    SoundClip goodFXClip;
    SoundClip badFXClip;
    SoundClip bgClip;
    #endregion

    void Start()
    {
        SoundManager.reset();

        sManager = SoundManager.getInstance();

        bgClip = sManager.addSound(bg, "BACKGROUND");
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");

        sManager.getLayerByName("BACKGROUND").Volume = .126f;

        sManager.Play(bgClip).loop = true;

        for (int i = 0; i < 2; i++)
        {
            boxLvl1[i].AddComponent<MouseEventSystem>().MouseEvent += checkTheNr;
        }

        for (int i = 0; i < 12; i++) {
            animalsLvl2[i].AddComponent<MouseEventSystem>().MouseEvent += checkTheAnimal;
        }
        doGame();
    }

    private void doGame() {
        clickedAlready = new List<GameObject>();
        // Each level-1 round makes a new box that grows from zero scale over half a second; the
        // previous box stays where it was placed.
        if (counter == 0) { 
            doboz = Instantiate(boxWithNr);
            doboz.transform.position = new Vector3(0, 3.39f, 0);
            doboz.transform.localScale = new Vector3(0, 0, 0);
            doboz.transform.DOScale(new Vector3(1, 1, 0), .5f);
            // The box's first two children are the tens and units displays, set by frame index.
            b1 = doboz.transform.GetChild(0).gameObject;
            b2 = doboz.transform.GetChild(1).gameObject;
            sz1= firstNr.getRandom(true);
            b1.GetComponent<ObjectSequence>().CurrentChildIndex = (uint)sz1;
            sz2 = secondNr.getRandom(false);
            b2.GetComponent<ObjectSequence>().CurrentChildIndex = (uint)sz2;
            lvls[counter].gameObject.SetActive(true);
            
           
        } else {
            // Switching to level 2 hides level 1, unhooks its box handlers and hides the boxes
            // placed so far; frame 12 stays on boxLvl2 until klikk reveals curNr.
            lvls[0].gameObject.SetActive(false);
            for (int i = 0; i < 2; i++) {
                boxLvl1[i].GetComponent<MouseEventSystem>().MouseEvent -= checkTheNr;
            }
            for (int i = 0; i < allBoxes.Count; i++) { 
                allBoxes[i].SetActive(false);
            }
            lvls[counter].gameObject.SetActive(true);
            curNr= szam.getRandom(false);
            boxLvl2.transform.DOPunchRotation(new Vector3(3, 3, 3), 1, 20, 3);
            boxLvl2.GetComponent<ObjectSequence>().CurrentChildIndex = 12;
        }
        Invoke("klikk", 1);
    }

    private void klikk () {
        screenFade.gameObject.SetActive(false);
        // In level 1 curNr is still 0, so boxLvl2 is set to frame 0 here as well.
        boxLvl2.GetComponent<ObjectSequence>().CurrentChildIndex = (uint)curNr;
        canClick = true;
    }
    
    private void checkTheNr (GameObject target, MouseEventType type) {
        if (type == MouseEventType.MOUSE_DOWN) {
            if (canClick && !clickedAlready.Contains(target.gameObject)) {
                // Example: sz2 = 4 is even, so box2 is right; sz2 = 7 needs box1.
                if (sz2 % 2 == 0 && target.name == "box2") {
                    Debug.Log("ok");
                    canClick = false;
                    // szam2 is read before it is incremented, so the first right-side box goes to
                    // slot 0.
                    doboz.transform.DOMove(positionsBox2[szam2], .5f);
                    doboz.transform.DOScale(new Vector3(.5f, .5f, 0), .5f);
                    allBoxes.Add(doboz);
                    Invoke("sparkle", .5f);

                    szam2++;
                } else if (sz2 % 2 != 0 && target.name == "box1") {
                    Debug.Log("ok");

                    canClick = false;

                    doboz.transform.DOMove(positionsBox1[szam1], .5f);
                    doboz.transform.DOScale(new Vector3(.5f, .5f, 0), .5f);
                    allBoxes.Add(doboz);
                    Invoke("sparkle", .5f);
                    szam1++;
                } else {
                    clickedAlready.Add(target);

                    if (lifeHUD.decreaseLifes() == 0) {
                        Debug.Log("end game bad!");
                        die(0);
                    } else {
                        Debug.Log("bad click");
                        sManager.Play(badFXClip);
                    }
                }
            }
        }
    }

    private void checkTheAnimal (GameObject target, MouseEventType type) {
        if (type == MouseEventType.MOUSE_DOWN) {
            if (canClick && !clickedAlready.Contains(target.gameObject)) {
                // Animals must be named with a plain integer, or int.Parse throws.
                int animalNr = int.Parse(target.name);
                if (animalNr == curNr) {
                    Debug.Log("ok");

                    GameObject eff = Instantiate(effectPrefab);
                    eff.transform.position = new Vector3(target.transform.position.x, target.transform.position.y + 1, 0);

                    sManager.Play(goodFXClip);
                    // The found animal is dimmed and made half transparent; nothing in this class
                    // restores these values in later rounds.
                    target.GetComponent<_2dxFX_ColorRGB>()._ColorR = -.3f;
                    target.GetComponent<_2dxFX_ColorRGB>()._ColorG = -.3f;
                    target.GetComponent<_2dxFX_ColorRGB>()._ColorB = -.3f;
                    target.GetComponent<_2dxFX_ColorRGB>()._Alpha = .5f;

                    clickedAlready.Add(target);
                    canClick = false;
                    Invoke("reloadLvl2", 1f);
                } else {
                    clickedAlready.Add(target);
                    if (lifeHUD.decreaseLifes() == 0) {
                        Debug.Log("end game bad!");
                        canClick = false;
                        die(0);
                    } else {
                        Debug.Log("bad click");
                        sManager.Play(badFXClip);
                    }
                }
            }
        }
    }

    private void sparkle() {
        // Runs after the box's half-second move, so the effect lands on the box's final slot.
        GameObject eff = Instantiate(effectPrefab);
        eff.transform.position = new Vector3(doboz.transform.position.x, doboz.transform.position.y, 0);
        sManager.Play(goodFXClip);
        Invoke("reloadLvl1", 2);
    }

    private void reloadLvl1() {
        rounds++;
        // After six rounds counter moves to level 2: the fade to black runs 0.6 s and then calls
        // doGame, the fade back starts 0.6 s later, and rounds restarts at 0 so level 2 counts its
        // own six.
        if (rounds == 6) {
            counter++;
            screenFade.gameObject.SetActive(true);
            screenFade.DOFade(1, .6f).OnComplete(doGame);
            screenFade.DOFade(0, .6f).SetDelay(.6f);
            rounds = 0;
        } else {
            sz1 = 0;
            sz2 = 0;
            doGame();
        }
	}

    private void reloadLvl2 () {
        rounds++;
        // The sixth correct animal ends the game with die(1).
        if (rounds == 6) {
            Debug.Log("end game good");
            die(1);
        } else {
            doGame();
        }
	}
	
	void Update()
    {
	
	}
}

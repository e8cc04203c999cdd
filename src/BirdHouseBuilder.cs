/*
 * Runs a birdhouse assembly round in which the player is asked for house parts 1 to 15 in turn and
 * must click a matching part among those on offer. Start fills five sets of three part numbers,
 * hides every colored and outline part, shows the outline of the asked part and wires the up and
 * down buttons to step through the sets. Changing CurrenSet wraps it into 0–4 and redraws. After a
 * short move effect, the redraw shows in each selectable group the part that matches that set. A
 * right click reveals the colored part and advances the ask, while a wrong one costs a life
 * through lifeHUD.
 */
using EduUtils.Common;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Sound;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BirdHouseBuilder : MainGameScript {

    /// <summary>
    /// Row is the set chosen with CurrenSet and column is the index into selectableParents, so that
    /// array may hold at most three groups.
    /// </summary>
    public int[,] sets = new int[5, 3];

    [ReadOnly]
    public int currentAsk = 1;

    public GameObject[] selectableParents;
    public GameObject coloredParent;
    public GameObject outlineParent;

    public MouseEventSystem upButton;
    public MouseEventSystem downButton;

    public GameObject moveAnim;
    
    public AudioClip bg;
    public AudioClip goodFX;
    public AudioClip badFX;

    public LifeHUD lifeHUD;
    
    int _currentSet;
    public int CurrenSet
    {
        get
        {
            return _currentSet;
        }
        set
        {
            _currentSet = value;
            // Out-of-range values wrap: 4 + 1 gives 5 and becomes 0, and 0 − 1 gives −1 and
            // becomes 4, so the buttons cycle through the five sets.
            if (_currentSet > 4)
                _currentSet = 0;
            if (_currentSet < 0)
                _currentSet = 4;
            
            // Every assignment redraws, even one that keeps the same set.
            renderSet();
        }
    }
    SoundManager sManager;
    SoundClip goodFXClip;
    SoundClip badFXClip;
    SoundClip bgClip;

    public void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        bgClip = sManager.addSound(bg, "BACKGROUND");
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");
        sManager.getLayerByName("BACKGROUND").Volume = 0.126f;
        sManager.Play(bgClip).loop = true;


        // Drawn with bounds 1 and 15, the range of asked part numbers; the 5 × 3 loop takes one
        // draw per slot.
        Randomizer r = new Randomizer(1, 15, false);

        for (int j = 0; j < 5; j++)
        {
            for (int i = 0; i < 3; i++)
            {
                sets[j,i] = r.getRandom(false);
            }
        }
        // Colored parts appear only as they are found, and renderAsked shows a single outline, so
        // everything starts hidden.
        foreach (Transform child in coloredParent.transform)
        {
            child.gameObject.SetActive(false);
        }
        foreach (Transform child in outlineParent.transform)
        {
            child.gameObject.SetActive(false);
        }

        renderSet();

        renderAsked();

        // downButton steps forward and upButton back through the sets, each only on MOUSE_DOWN.
        downButton.MouseEvent += addToSet;
        upButton.MouseEvent += removeFromSet;
    }


    void addToSet(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.MOUSE_DOWN)
        {
            CurrenSet++;
        }
    }



    void removeFromSet(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.MOUSE_DOWN)
        {
            CurrenSet--;
        }
    }

    void renderAsked()
    {
        foreach (Transform child in outlineParent.transform)
        {
            // Every outline child needs a HousePart; only the one numbered currentAsk stays
            // visible.
            if (child.gameObject.GetComponent<HousePart>().partIndex == currentAsk)
            {
                child.gameObject.SetActive(true);
            }
            else
            {
                child.gameObject.SetActive(false);
            }
        }
    }


    

    public void renderSet()
    {


        // Every offered part is hidden at once, so no old set shows while the move effect plays.
        for (int i = 0; i < selectableParents.Length; i++)
        {

            GameObject currSelectabePart = selectableParents[i];
            foreach (Transform child in currSelectabePart.transform)
            {
                child.gameObject.SetActive(false);
            }

        }


        // A redraw still running is stopped, so the move effect and the parts follow the last one.
        StopAllCoroutines();
        StartCoroutine(doRenderAnim());
    }

    private IEnumerator doRenderAnim()
    {
        moveAnim.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.25f);
        moveAnim.gameObject.SetActive(false);

        for (int i = 0; i < selectableParents.Length; i++)
        {
            GameObject currSelectabePart = selectableParents[i];
            foreach (Transform child in currSelectabePart.transform)
            {
                // Removing before adding keeps one clickedPart subscription per part, however
                // often the set is redrawn.
                child.gameObject.GetOrAddComponent<MouseEventSystem>().MouseEvent -= clickedPart;
                child.gameObject.GetOrAddComponent<MouseEventSystem>().MouseEvent += clickedPart;
                // In group i only the part numbered sets[CurrenSet, i] shows; a set holding {4,
                // 11, 7} shows part 4 in group 0, 11 in group 1 and 7 in group 2.
                if (child.gameObject.GetComponent<SelectableHousePart>().partIndex != sets[CurrenSet,i])
                {
                    child.gameObject.SetActive(false);
                }
                else
                {
                    child.gameObject.SetActive(true);
                }
            }
        }
    }






    void clickedPart(GameObject go, MouseEventType type)
    {
        if (type == MouseEventType.MOUSE_DOWN)
        {
            SelectableHousePart sh = go.GetComponent<SelectableHousePart>();
            // A part counts as right when either its own number or its possibleIndex equals the
            // asked number.
            if (sh.partIndex == currentAsk || sh.possibleIndex == currentAsk)
            {
                // The found part is dimmed to half alpha and loses its MouseEventSystem component.
                sh.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,.5f);
                DestroyImmediate(sh.gameObject.GetComponent<MouseEventSystem>());
                
                // Only the first colored child with the asked number is shown.
                foreach (Transform child in coloredParent.transform)
                {
                    if (child.gameObject.GetComponent<HousePart>().partIndex == currentAsk)
                    {
                        child.gameObject.SetActive(true);
                        break;
                    }
                }
                Debug.Log("good click!");

                sManager.Play(goodFXClip);

                currentAsk++;
                // After part 15 is found the outlines are hidden and doneGame calls die(1) two
                // seconds later.
                if (currentAsk > 15)
                {
                    foreach (Transform child in outlineParent.transform)
                    {
                        child.gameObject.SetActive(false);
                    }
                    Debug.Log("end game good!");
                    Invoke("doneGame", 2.0f);
                }
                else
                {
                    renderAsked();
                }
                    
            }
            else
            {
                // decreaseLifes reports the lives left; at 0 the game ends with die(0) and no bad
                // sound is played.
                if (lifeHUD.decreaseLifes() == 0)
                {
                    Debug.Log("end game bad!");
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

    void doneGame()
    {
        die(1);
    }
}

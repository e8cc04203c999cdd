/*
 * A number-choice game. Each round shows three buttons: two with values from wrongFr and one with
 * the next entry of a shuffled seven-entry list. Clicking the correct value grows the matching
 * plants and starts the next round. A wrong click grows the plant at that index, costs a life,
 * swaps its first child for its second, and then removes it. Seven correct rounds end with die(1),
 * and running out of lives ends with die(0).
 */
using UnityEngine;
using DG.Tweening;

using EduUtils.Common;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Visual;
using EduUtils.Sound;
using EduUtils.Interface;

public class forestGame : MainGameScript
{

    /// <summary>
    /// Shuffled every round. The correct value always goes to whichever object ends up in slot 2.
    /// </summary>
    public GameObject[] buttons = new GameObject[3];
    public GameObject[] allPlants = new GameObject[20];
    public GameObject effect;

    public AudioClip bg;
    public AudioClip goodFX;
    public AudioClip badFX;

    public LifeHUD lifeHUD;

    // Game objects
    int correct;
    int wrongNr;
    bool canClick;
    int lvlNr;
    /// <summary>
    /// Index into the chosen number list, advanced once per solved round.
    /// </summary>
    int counter;
    /// <summary>
    /// The next button popUp will grow. It wraps back to 0 after three calls.
    /// </summary>
    int count;

    System.Collections.Generic.List<GameObject> clickedAlready;
    GameObject plant0, plant1;
    int myNr;
    int rounds = 0;

    /// <summary>
    /// Seven values each, one per round. Their values run from 0 to 10.
    /// </summary>
    int[] lvl1Nr = new int[] { 1, 3, 4, 6, 7, 8, 9 };
    int[] lvl2Nr = new int[] { 0, 2, 5, 6, 7, 8, 10 };

    /// <summary>
    /// Takes the arguments 11 to 19, so wrong values never match any value in either level list.
    /// </summary>
    Randomizer wrongFr = new Randomizer(11, 19);
    Randomizer lvlSelect = new Randomizer(0, 1);

    // Sound objects
    SoundManager sManager;
    SoundClip goodFXClip;
    SoundClip badFXClip;
    SoundClip bgClip;

    // Use this for initialization
    void Start () {

        SoundManager.reset();
        sManager = SoundManager.getInstance();
        bgClip = sManager.addSound(bg, "BACKGROUND");
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");
        sManager.getLayerByName("BACKGROUND").Volume = 0.126f;
        sManager.Play(bgClip).loop = true;

        for (int i =0; i < buttons.Length; i++)
        {
            buttons[i].AddComponent<MouseEventSystem>().MouseEvent += check;
        }

        // Picks one list for the whole game and shuffles only that one.
        lvlNr = lvlSelect.getRandom();
        if (lvlNr == 0)
        {
            ArrayUtils.randomize<int>(ref lvl1Nr);
        }

        else
        {
            ArrayUtils.randomize<int>(ref lvl2Nr);
        }

        // Shrinks every plant's children to 0.1 and hides the plant, so later grow tweens start
        // small.
        for (int i =0; i<allPlants.Length; i++)
        {

            foreach (Transform child in allPlants[i].transform)
            {
                child.localScale = new Vector3(0.1f, 0.1f, 0f);

            }
            allPlants[i].gameObject.SetActive(false);
        }

        doGame();
	}

    void doGame()
    {

        if (lvlNr == 0)
        {
            correct = lvl1Nr[counter];
            Debug.Log("lvl1");
        }
        else
        {
            correct = lvl2Nr[counter];
            Debug.Log("lvl2");
        }

        // The buttons are shuffled first, so the value assignments below land on random screen
        // slots.
        ArrayUtils.randomize<GameObject>(ref buttons);

        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].transform.localScale = new Vector3(1f, 0f, 0f);
            // Schedules popUp at 0, 0.4 and 0.8 seconds. Clicks are re-enabled only after the
            // third pop.
            Invoke("popUp", 0.4f*i);
        }

        // The two wrong values are drawn independently.
        for (int i = 0; i < 2; i++)
        {
            wrongNr = wrongFr.getRandom();
            buttons[i].GetComponent<ObjectSequence>().CurrentChildIndex = (uint)wrongNr;
        }
        buttons[2].GetComponent<ObjectSequence>().CurrentChildIndex = (uint)correct;

        // Reset each round, so a wrong button costs a life only once per round.
        clickedAlready = new System.Collections.Generic.List<GameObject>();

    }

    void popUp()
    {
        buttons[count].transform.DOScale(new Vector3(1f, 1f, 0f), 0.3f);
        count++;
        if (count == 3)
        {
            count = 0;
            Invoke("katt", 0.4f);
        }
    }

    void katt()
    {
        canClick = true;
    }

    void setChildScale(Transform parent)
    {
        foreach (Transform child in parent)
        {
            Debug.Log(child.gameObject.name);
            child.gameObject.transform.DOScale(new Vector3(1f, 1f, 0f), 0.4f);
        }
    }

    void check(GameObject target, MouseEventType type)
    {
        // canClick closes on any accepted click until the follow-up sequence reopens it or ends
        // the game.
        if (type == MouseEventType.CLICK && canClick && !clickedAlready.Contains(target))
        {
            canClick = false;
            if (target.GetComponent<ObjectSequence>().CurrentChildIndex == correct)
            {
                Debug.Log("ok");
                sManager.Play(goodFXClip);
                for (int i = 0; i < allPlants.Length; i++)
                {
                    // Plants are matched by their object name, which must parse as an integer.
                    // Every plant whose name equals the correct value is shown.
                    int plantNr = int.Parse(allPlants[i].name);
                    if (plantNr == correct)
                    {
                        allPlants[i].gameObject.SetActive(true);
                        setChildScale(allPlants[i].transform);
                    }
                }
                Invoke("reloadGame", 1f);


            }
            else
            {
                Debug.Log("nem ok");
                clickedAlready.Add(target);
                // The wrong button's value is used directly as an index into allPlants, not
                // matched by name.
                myNr = (int)target.GetComponent<ObjectSequence>().CurrentChildIndex;
                plant0 = allPlants[myNr].transform.GetChild(0).gameObject;
                plant1 = allPlants[myNr].transform.GetChild(1).gameObject;
                allPlants[myNr].gameObject.SetActive(true);
                plant0.SetActive(true);
                plant1.SetActive(false);
                allPlants[myNr].transform.DOScale(new Vector3(1f, 1f, 0f), 0.4f);
                plant0.transform.DOScale(new Vector3(1f, 1f, 0f), 0.4f);
                plant1.transform.DOScale(new Vector3(1f, 1f, 0f), 0.4f);
                Invoke("hervad", 1f);

            }
        }
    }

    /// <summary>
    /// Takes a life. Reaching zero ends the game. Otherwise it hides the first child, resets its
    /// scale for reuse, shows the second child, and removes the plant one second later.
    /// </summary>
    void hervad()
    {
        int lifes = lifeHUD.decreaseLifes();
        if (lifes == 0)
        {
            Debug.Log("end game bad!");
            canClick = false;
            die(0);
        }
        else
        {
            Debug.Log("bad click");
            sManager.Play(badFXClip);
            plant0.SetActive(false);
            plant0.transform.localScale = new Vector3(0.1f, 0.1f, 0f);
            plant1.SetActive(true);
            Invoke("disappear", 1f);
        }

    }

    void disappear()
    {
        GameObject tmpInst = Instantiate(effect);
        // The effect appears 1.2 units above the second child.
        tmpInst.transform.position = new Vector3(plant1.transform.position.x, plant1.transform.position.y + 1.2f, 0);
        plant1.SetActive(false);
        plant1.transform.localScale = new Vector3(0.1f, 0.1f, 0f);
        allPlants[myNr].gameObject.SetActive(false);
        canClick = true;
    }

    /// <summary>
    /// After seven solved rounds the game ends with die(1). Otherwise counter moves to the next
    /// list value, the wrong-value randomizer's rule is reset, and doGame builds the next round.
    /// </summary>
    void reloadGame()
    {

        rounds++;

        if (rounds == 7)
        {
            Debug.Log("end game good");
            canClick = false;
            die(1);
        }
        else
        {


            counter++;
            wrongFr.randomRule.Reset();
            doGame();
        }
    }

    // Update is called once per frame
    void Update () {
	
	}
}

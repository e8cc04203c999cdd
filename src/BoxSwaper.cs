/*
 * Runs a sum-matching puzzle. Each FlowerBox holds tiles worth their child index plus one, and the
 * player swaps tiles between boxes until every box adds up to the target shown on askedNumber.
 * createLevel picks a target from a difficulty range, gives each box a distinct four-number split
 * of it, then scrambles the tiles with hidden swaps until no box matches. Clicks flow through
 * boxClick and doCheckSelection into an animated swapBoxes. FlowerBox then reports sums through
 * StateChanged to HandleStateChanged, which counts rounds and changes level. canClick blocks input
 * while a swap or a screen transition runs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using DG.Tweening;
using EduUtils.GameUtil;
using EduUtils.Visual;
using EduUtils.Sound;
using EduUtils.Events;
using EduUtils.Interface;
using UnityEngine;

public class BoxSwaper : MainGameScript
{

    /// <summary>
    /// Level 1 uses level1Boxes and one or two scramble swaps. Any other value uses level2Boxes and
    /// four swaps.
    /// </summary>
    public int level = 1;
    /// <summary>
    /// Counts the levels built so far and is never reset. getCurrentRange uses it to pick
    /// dificulty[0], then [1], then [2] for every later round.
    /// </summary>
    public int asked;

    public FlowerBox[] level1Boxes;
    public FlowerBox[] level2Boxes;
    /// <summary>
    /// The active box set, assigned by setBoxArray. Every loop over boxes in this class reads this
    /// array.
    /// </summary>
    public FlowerBox[] boxes;

    /// <summary>
    /// Digit displays for the target: element 0 shows the tens digit and element 1 the ones digit.
    /// </summary>
    public GameObject[] askedNumber = new GameObject[2];

    public NumberRange[] dificulty;
    public ObjectSequence[] targetSequences;
    public SpriteRenderer whiteFade;

    public AudioClip bg;
    public AudioClip goodFX;
    public AudioClip clickFX;

    public GameObject effect;

    /// <summary>
    /// Null means no tile is selected. Otherwise it holds the first clicked tile until a second one
    /// arrives.
    /// </summary>
    List<GameObject> selectedBox;

    // Sound objects
    SoundManager sManager;
    SoundClip goodFXClip;
    SoundClip clickFXClip;
    SoundClip bgClip;

    private bool canClick = true;
    /// <summary>
    /// Solved rounds on the current level. Reaching 4 resets it and moves to the next level.
    /// </summary>
    private int roundCount = 0;

    /// <summary>
    /// Kept between rounds and only rebuilt when the current range changes.
    /// </summary>
    Randomizer targetRandom;

    /// <summary>
    /// setBoxArray must run before createLevel, because createLevel iterates boxes.
    /// </summary>
    void Start () {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        bgClip = sManager.addSound(bg, "BACKGROUND");
        goodFXClip = sManager.addSound(goodFX, "SFX");
        clickFXClip = sManager.addSound(clickFX, "SFX");
        sManager.getLayerByName("BACKGROUND").Volume = 0.126f;
        sManager.Play(bgClip).loop = true;

        setBoxArray();
        createLevel();
    }

    private void createLevel()
    {
        UnityEngine.Debug.Log("createLevel");
        Stopwatch sw = Stopwatch.StartNew();
        if (targetRandom == null)
        {
            targetRandom = new Randomizer(getCurrentRange(asked));
        }

        // Rebuilds the randomizer when the range bounds change. For example, when asked goes from
        // 1 to 2, the range switches from dificulty[1] to dificulty[2].
        if (targetRandom.Min != getCurrentRange(asked).min || targetRandom.Max != getCurrentRange(asked).max)
        {
            targetRandom = new Randomizer(getCurrentRange(asked));
        }
        int target = targetRandom.getRandom();
        UnityEngine.Debug.Log(target);

        // Splits already given to earlier boxes, so no two boxes start with the same multiset of
        // numbers.
        List<int[]> results = new List<int[]>();

        bool good = false;
        foreach (FlowerBox box in boxes)
        {
            good = false;
            int[] numbers = null;
            // Draws four numbers and retries until numRest, reduced by getLastBlock after each
            // draw, lands exactly on zero and the multiset is new.
            while (!good)
            {
                good = true;
                int numRest = target;
                numbers = new int[4];
                Randomizer numCube = Randomizer.CreateRandomizer<RandomizerRules.SemiRandom>(1, 9);
                for (int j = 0; j < numbers.Length; j++)
                {
                    numbers[j] = numCube.getRandom();
                    numRest -= numCube.randomRule.getLastBlock();
                }

                if (numRest != 0)
                {
                    good = false;
                }
                if (good)
                {
                    if (uniqueDecomp(results, numbers))
                    {
                        results.Add(numbers);
                    }
                    else
                    {
                        good = false;
                    }
                }
            }

            // A tile's child index is its number minus one, so the number 7 shows child 6. Boxes
            // need at most four tiles. uniqueDecomp sorts numbers in place, so every box after the
            // first gets its tiles in ascending order.
            for (int i = 0; i < box.boxes.Count; i++)
            {
                box.boxes[i].CurrentChildIndex = (uint)(numbers[i] - 1);
                box.target = target;
            }
            box.disableAllEffects();
        }

        // Splits the target into two digits, for example 23 into 2 and 3. This display only covers
        // targets from 0 to 99.
        askedNumber[0].GetComponent<ObjectSequence>().CurrentChildIndex = (uint)(target / 10);
        askedNumber[1].GetComponent<ObjectSequence>().CurrentChildIndex = (uint)(target % 10);

        int swapNum = 0;
        Randomizer boxRnd;
        if (level == 1)
        {
            swapNum = asked<1?1:2;
            boxRnd = Randomizer.CreateRandomizer<RandomizerRules.SemiRandom>(1, 2);
        }
        else
        {
            swapNum = 4;
            boxRnd = Randomizer.CreateRandomizer<RandomizerRules.SemiRandom>(1, 3);
        }
        List<Swap> swaps = new List<Swap>();

        // Picks tile slots by the arguments 1 to 4, shifted to indices 0 to 3. Both picks in a
        // swap may land in the same box.
        Randomizer innerRnd = Randomizer.CreateRandomizer<RandomizerRules.SemiRandom>(1, 4);
        good = false;
        bool broken = false;
        // Each attempt applies swapNum instant swaps and then validates the result. A failed
        // attempt is undone and a new one is tried.
        while (!good && !broken)
        {
            good = true;
            for (int i = 0; i < swapNum; i++)
            {

                swaps.Add(swapBoxes(boxes[boxRnd.getRandom() - 1].boxes[innerRnd.getRandom() - 1].gameObject, boxes[boxRnd.getRandom() - 1].boxes[innerRnd.getRandom() - 1].gameObject, false));
            }

            // The scramble is accepted only if no box sums to the target, no two boxes share a
            // sum, and every box's multiset is distinct. The last check holds when results ends up
            // with one entry per box.
            results = new List<int[]>();

            foreach (var box in boxes)
            {
                if (box.getSum() == target)
                    good = false;
                if (good && uniqueDecomp(results, box.getArray()))
                    results.Add(box.getArray());
                if (good)
                    foreach (var box2 in boxes)
                        if (box != box2 && box.getSum() == box2.getSum())
                            good = false;

            }

            if (results.Count != boxes.Length)
                good = false;

            if (!good)
            {
                // Undo in the reverse order; each swap exchanges parents, so reapplying it restores
                // the tiles.
                swaps.Reverse();
                foreach (var swapItem in swaps)
                    swapBoxes(swapItem.box1.gameObject, swapItem.box2.gameObject, false);
                // A fresh list, so the next attempt undoes only its own swaps.
                swaps = new List<Swap>();
            }

        }

        UnityEngine.Debug.Log("Made with: " + swaps.Count + " moves");
        UnityEngine.Debug.Log("Ran in:" + sw.ElapsedMilliseconds);
        // Instant swaps toggle canClick, so input is explicitly reopened here. Incrementing asked
        // can move the next round to a later range.
        canClick = true;
        asked++;
    }

    /// <summary>
    /// Records one exchanged pair. Replaying the pairs in reverse restores a rejected scramble.
    /// </summary>
    struct Swap
    {
        public GameObject box1, box2;
        public Swap(GameObject _box1, GameObject _box2)
        {
            this.box1 = _box1;
            this.box2 = _box2;
        }
    }

    /// <summary>
    /// Swaps two tiles' positions and parent boxes, and blocks clicks until the parents change.
    /// Without animation this happens at once. With animation, both tiles draw at sortingOrder 1
    /// and travel in 1.5 seconds to a point at y 2.4 above their destination, then drop onto it.
    /// The parent change runs only when box2's tween completes, so box sums change only after the
    /// tiles land.
    /// </summary>
    Swap swapBoxes(GameObject box1, GameObject box2, bool useAnim = true)
    {
        var pos1 = box1.transform.position;
        var pos2 = box2.transform.position;

        canClick = false;

        if (!useAnim)
        {
            doBoxSwapParentChange(box1, box2);
            box1.transform.position = pos2;
            box2.transform.position = pos1;
        }
        else
        {
            box1.GetComponent<ObjectSequence>().CurrentChild.GetComponent<SpriteRenderer>().sortingOrder = 1;
            box2.GetComponent<ObjectSequence>().CurrentChild.GetComponent<SpriteRenderer>().sortingOrder = 1;

            var pos1b = new Vector3(pos1.x, 2.4f, pos1.z);
            var pos2b = new Vector3(pos2.x, 2.4f, pos2.z);

            box1.transform.DOPath(new Vector3[] { pos2b, pos2 }, 1.5f, PathType.Linear, PathMode.TopDown2D).SetEase(Ease.Linear);
            box2.transform.DOPath(new Vector3[] { pos1b, pos1 }, 1.5f, PathType.Linear, PathMode.TopDown2D).SetEase(Ease.Linear).OnComplete(() => doBoxSwapParentChange(box1, box2));

        }

        return new Swap(box1, box2);

    }

    /// <summary>
    /// Resets draw order and highlight on both tiles. It then swaps their transform parents and
    /// writes each tile into the other box's list at the other tile's index, so each tile takes
    /// over the slot it moved into. Both tiles must already be in their parents' boxes lists.
    /// </summary>
    void doBoxSwapParentChange(GameObject box1, GameObject box2)
    {
        box1.GetComponent<ObjectSequence>().CurrentChild.GetComponent<SpriteRenderer>().sortingOrder = 0;
        box2.GetComponent<ObjectSequence>().CurrentChild.GetComponent<SpriteRenderer>().sortingOrder = 0;
        box1.GetComponentInChildren<_2dxFX_ColorChange>().enabled = false;
        box2.GetComponentInChildren<_2dxFX_ColorChange>().enabled = false;

        var par1 = box1.transform.parent.gameObject.GetComponent<FlowerBox>();
        var par2 = box2.transform.parent.gameObject.GetComponent<FlowerBox>();

        box1.transform.parent = par2.transform;
        box2.transform.parent = par1.transform;

        int index1 = par1.boxes.IndexOf(box1.GetComponent<ObjectSequence>());
        int index2 = par2.boxes.IndexOf(box2.GetComponent<ObjectSequence>());

        par1.boxes[index1] = box2.GetComponent<ObjectSequence>();
        par2.boxes[index2] = box1.GetComponent<ObjectSequence>();

        canClick = true;
    }

    /// <summary>
    /// Returns false when any stored array holds the same values as decomp, in any order. For
    /// example, {3,1,2,4} and {4,3,2,1} both sort to {1,2,3,4}. Both arrays are sorted in place,
    /// and an empty list returns true. Arrays are compared over decomp's length.
    /// </summary>
    bool uniqueDecomp(List<int[]> allDecomps, int[] decomp)
    {
        foreach (int[] deco in allDecomps)
        {
            Array.Sort(decomp);
            Array.Sort(deco);

            bool same = true;
            for (int i = 0; i < decomp.Length; i++)
            {
                if (decomp[i] != deco[i])
                {
                    same = false;
                }
            }
            if (same)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Indices 0 and 1 map directly and anything higher uses entry 2, so dificulty needs at least
    /// three entries.
    /// </summary>
    NumberRange getCurrentRange(int index)
    {
        if (index < 2)
        {
            return dificulty[index];
        }
        else
        {
            return dificulty[2];
        }
    }

    /// <summary>
    /// Activates the chosen set by its first box's parent and hides the other set. It then
    /// subscribes to each box's StateChanged and each tile's mouse events. Start calls it for level
    /// 1 and functionInvite calls it after a level change.
    /// </summary>
    void setBoxArray()
    {
        UnityEngine.Debug.Log("setBoxArray");
        selectedBox = null;
        if (level == 1)
        {
            boxes = level1Boxes;
            level1Boxes[0].transform.parent.gameObject.SetActive(true);
            level2Boxes[0].transform.parent.gameObject.SetActive(false);
        }
        else
        {
            boxes = level2Boxes;
            level1Boxes[0].transform.parent.gameObject.SetActive(false);
            level2Boxes[0].transform.parent.gameObject.SetActive(true);
        }

        foreach (var box in boxes)
        {
            box.StateChanged += HandleStateChanged;

            foreach (var tile in box.boxes)
            {
                tile.gameObject.GetOrAddComponent<MouseEventSystem>().MouseEvent += boxClick;
            }
        }

    }

    /// <summary>
    /// FlowerBox raises this with true on becoming solved and false on becoming unsolved; true runs
    /// the full check.
    /// </summary>
    void HandleStateChanged(bool state)
    {
        if (state)
        {
            // One box becoming solved is not enough; the round ends only when every box reports
            // sumIsGood.
            bool good = true;
            foreach (var box in boxes)
            {
                if (!box.sumIsGood)
                {
                    good = false;
                    break;
                }
            }
            if (good)
            {
                UnityEngine.Debug.Log("Level solved!");
                canClick = false;
                sManager.Play(goodFXClip);

                // Spawns one effect at each box's position.
                for (int i = 0; i < boxes.Length; i++)
                {
                    GameObject tmpInst = Instantiate(effect);
                    tmpInst.transform.position = boxes[i].transform.position;

                }

                roundCount++;

                // Four solved rounds make a level. Passing level 2 ends the game with die(1), a
                // new level goes through fade, and a new round within the same level goes through
                // fadeScreen.
                if (roundCount == 4)
                {
                    roundCount = 0;
                    level++;
                    if (level > 2)
                    {
                        UnityEngine.Debug.Log("end game good");
                        die(1);

                    }
                    else
                    {
                        Invoke("fade", 1);
                        UnityEngine.Debug.Log("FU");
                    }
                }
                else
                {
                    Invoke("fadeScreen", 1.5f);

                }

            }
        }

    }


    /// <summary>
    /// Fades the white cover to opaque in 0.5 seconds, then rebuilds the board behind it at the
    /// 0.5-second mark.
    /// </summary>
    void fade()
    {
		whiteFade.gameObject.SetActive(true);
		whiteFade.DOFade(1f, 0.5f);
        Invoke("functionInvite", 0.5f);
    }

    void functionInvite()
    {
        // Switches to the new box set before building the level, since createLevel fills whatever
        // boxes holds.
        setBoxArray();
        createLevel();
		whiteFade.DOFade(0f, 0.5f).SetDelay(0.2f);
    }

    /// <summary>
    /// createLevel runs when the 0.6-second fade-in completes. The fade-out is delayed by the same
    /// 0.6 seconds, so it starts once the screen is covered.
    /// </summary>
    void fadeScreen()
    {
		whiteFade.gameObject.SetActive(true);
		whiteFade.DOFade(1f, 0.6f).OnComplete(createLevel);
		whiteFade.DOFade(0f, 0.5f).SetDelay(0.6f);
    }

    /// <summary>
    /// Ignores anything but clicks, and clicks while canClick is false. The first click of a pair
    /// clears every highlight and highlights the clicked tile. The second click hands the pair to
    /// doCheckSelection.
    /// </summary>
    void boxClick(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK && canClick)
        {
            sManager.Play(clickFXClip);

            if (selectedBox == null)
            {
                selectedBox = new List<GameObject>();
                foreach (var box in boxes)
                {
                    box.disableAllEffects();
                }
            }

            selectedBox.Add(target);
            if (selectedBox.Count == 2)
            {
                doCheckSelection();
            }
            else
            {
                target.GetComponentInChildren<_2dxFX_ColorChange>().enabled = true;
            }
        }
    }

    /// <summary>
    /// Clears the selection first, so the next click starts a new pair. Picking the same tile
    /// twice, or two tiles in one box, cancels the pair and removes both highlights. Otherwise both
    /// tiles stay highlighted until doBoxSwapParentChange clears them after the animation.
    /// </summary>
    void doCheckSelection()
    {
        GameObject box1 = selectedBox[0];
        GameObject box2 = selectedBox[1];
        selectedBox = null;

        if (box1 == box2 || box1.transform.parent == box2.transform.parent)
        {
            box1.GetComponentInChildren<_2dxFX_ColorChange>().enabled = false;
            box2.GetComponentInChildren<_2dxFX_ColorChange>().enabled = false;
            return;
        }
        box2.GetComponentInChildren<_2dxFX_ColorChange>().enabled = true;

        swapBoxes(box1.gameObject, box2.gameObject);
    }
}

/*
 * Runs a balance puzzle: each round shows an animal, a total and a first term as digits, plus six
 * fruit buckets carrying numbers. The player must click the bucket whose number is the missing
 * term and whose fruit suits the animal. doGame builds a round and check judges a click, then
 * goThere, balance, backToInit and reloadGame follow through timed Invoke calls. canClick locks
 * input until katt sets it again. foodBucket and numbersOnBuckets are parallel arrays matched by
 * index, and losing the last life ends the game with die(0).
 */
using EduUtils.Events;
using UnityEngine;
using EduUtils.Common;
using EduUtils.Visual;
using System.Collections.Generic;
using DG.Tweening;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Sound;

public class MainBalanta : MainGameScript
{

    public GameObject[] foodBucket = new GameObject[6];
    public GameObject[] greutateNr = new GameObject[2];
    public GameObject[] bucketUpNr = new GameObject[2];
    public GameObject[] numbersOnBuckets = new GameObject[6];
    public GameObject animals;
    public GameObject bucketUp;
    public GameObject effect;
    public GameObject balantaArm;
    public GameObject leftTaler;
    public GameObject rightTaler;
    public GameObject moveToPoint;
    public GameObject leftPos;
    public GameObject rightPos;
    public AudioClip bg;
    public AudioClip goodFX;
    public AudioClip badFX;
    public LifeHUD lifeHUD;

    private Randomizer firstTermRand = new Randomizer(10, 22);
    private Randomizer secondTermRand = new Randomizer(3, 9);
    private Randomizer animalFrRand = new Randomizer(0, 7);
    private bool canClick;
    private List<GameObject> clickedAlready;
    private int firstNr, secondNr, totalNr, counter, animalFr;
    private GameObject currBucket;
    private Vector3 initPos = new Vector3();
    private bool doFollow;
    private int goodOrBad;
    private SoundManager sManager;
    private SoundClip goodFXClip;
    private SoundClip badFXClip;
    private SoundClip bgClip;
	
    // Use this for initialization
	void Start () 
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        bgClip = sManager.addSound(bg, "BACKGROUND");
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");
        sManager.getLayerByName("BACKGROUND").Volume = 0.126f;

        sManager.Play(bgClip).loop = true;
        for (int i = 0; i < foodBucket.Length; i++)
        {
            // Each bucket reports its mouse events to check; the subscription lasts across rounds
            // because doGame only reorders the array, not the objects.
            foodBucket[i].AddComponent<MouseEventSystem>().MouseEvent += check;    
        }

        // Shrinks the animals to zero at once, so the 0.4 s grow in doGame reads as an appearance.
        animals.transform.DOScale(0.0f, 0.01f);
        doGame();
	}

    void doGame()
    {
        clickedAlready = new List<GameObject>();
        animalFr = animalFrRand.getRandom();
        animals.GetComponent<ObjectSequence>().CurrentChildIndex = (uint)(animalFr);
        animals.transform.DOScale(1.0f, 0.4f);

        firstNr = firstTermRand.getRandom();
        secondNr = secondTermRand.getRandom();
        totalNr = firstNr + secondNr;

        // Splits two-digit values into tens and ones: with firstNr 14 and secondNr 7, totalNr is
        // 21, so greutateNr shows 2 and 1 and bucketUpNr shows 1 and 4.
        greutateNr[0].GetComponent<ObjectSequence>().CurrentChildIndex = (uint)Mathf.FloorToInt(totalNr /10);
        greutateNr[1].GetComponent<ObjectSequence>().CurrentChildIndex = (uint)totalNr %10;
        bucketUpNr[0].GetComponent<ObjectSequence>().CurrentChildIndex = (uint)Mathf.FloorToInt(firstNr / 10);
        bucketUpNr[1].GetComponent<ObjectSequence>().CurrentChildIndex = (uint)firstNr % 10;

        ArrayUtils.randomize(ref foodBucket);
        ArrayUtils.randomizeSameOrder(ref numbersOnBuckets);
        Randomizer threeFr = new Randomizer(0,2);

        // Each bucket gets a fruit index from threeFr; the rule is reset after index 2, so buckets
        // 0–2 and 3–5 are drawn as two separate groups.
        for (int i = 0; i < foodBucket.Length; i++)
        {
            int rand = threeFr.getRandom();
            if (i == 2)
                threeFr.randomRule.Reset();

            foodBucket[i].GetComponent<ObjectSequence>().CurrentChildIndex = (uint)rand;
        }
        // The arm starts each round tilted to -15 degrees; balance levels it at 0 for a right
        // answer or swings it to +15 for a heavy wrong one.
        balantaArm.transform.DORotate(new Vector3(0, 0, -15), 0.5f);

        Randomizer randomizeNumbers = new Randomizer(1, 9);
        // Gives each bucket a random distractor, retrying the same slot via i-- when the draw
        // equals secondNr, or equals totalNr when animalFr is 3.
        for (int i = 0; i < numbersOnBuckets.Length; i++)
        {
            int rand = randomizeNumbers.getRandom();
            if (rand == secondNr || (animalFr == 3 && rand == totalNr))
            {
                i--;
            }
            else
                numbersOnBuckets[i].GetComponent<ObjectSequence>().CurrentChildIndex = (uint)rand;
        }
        int answersPlaced = 0;
        GameObject correntFruit = null;
        // Writes secondNr on the first bucket whose fruit fits the animal: fruit 1 for animalFr
        // 0–2, fruit 2 for 3–4, fruit 0 for 5 and up. answersPlaced stops it after one, and
        // correntFruit remembers that bucket.
        for (int i = 0; i < foodBucket.Length;i++)
        {
            if (animalFr < 3 && foodBucket[i].GetComponent<ObjectSequence>().CurrentChildIndex == 1 && answersPlaced == 0)
            { 
                numbersOnBuckets[i].GetComponent<ObjectSequence>().CurrentChildIndex = (uint)secondNr;
                correntFruit = foodBucket[i];
                answersPlaced++;
            }
            else if (animalFr > 2 && animalFr < 5 && foodBucket[i].GetComponent<ObjectSequence>().CurrentChildIndex == 2 && answersPlaced == 0)
            {
                numbersOnBuckets[i].GetComponent<ObjectSequence>().CurrentChildIndex = (uint)secondNr;
                correntFruit = foodBucket[i];
                answersPlaced++;
            }
            else if (animalFr > 4 && foodBucket[i].GetComponent<ObjectSequence>().CurrentChildIndex == 0 && answersPlaced == 0)
            {
                numbersOnBuckets[i].GetComponent<ObjectSequence>().CurrentChildIndex = (uint)secondNr;
                correntFruit = foodBucket[i];
                answersPlaced++;
            }
                
        }
        // For animalFr above 4 a second bucket also gets secondNr. In the first branch it carries
        // a different fruit, so check treats it as a wrong pick that costs a life. Otherwise the
        // neighbour at extraBucket + 1 is used, or extraBucket - 1 when extraBucket is 5.
        int extraBucket = new Randomizer(0, 5).getRandom();
        if (animalFr > 4)
        {
            if ((int)numbersOnBuckets[extraBucket].GetComponent<ObjectSequence>().CurrentChildIndex != secondNr && 
                foodBucket[extraBucket].GetComponent<ObjectSequence>().CurrentChildIndex != correntFruit.GetComponent<ObjectSequence>().CurrentChildIndex)
                numbersOnBuckets[extraBucket].GetComponent<ObjectSequence>().CurrentChildIndex = (uint)secondNr;
            else if (extraBucket < 5)
                numbersOnBuckets[extraBucket + 1].GetComponent<ObjectSequence>().CurrentChildIndex = (uint)secondNr;
            else
                numbersOnBuckets[extraBucket - 1].GetComponent<ObjectSequence>().CurrentChildIndex = (uint)secondNr;
        }

        // Clicks stay blocked for one second while the animals grow and the arm turns.
        Invoke("katt", 1.0f);
    }

    // Update is called once per frame
    void Update()
    {
        // The pans are pinned to leftPos and rightPos every frame, and while doFollow is set the
        // chosen bucket is pinned to moveToPoint, so they stay on those points while the arm
        // tweens.
        leftTaler.transform.position = leftPos.transform.position;
        rightTaler.transform.position = rightPos.transform.position;
        if (doFollow)
        {
            currBucket.transform.position = moveToPoint.transform.position;
        }

    }

    void katt()
    {
        canClick = true;
    }

    void check(GameObject target, MouseEventType type)
    {
        // A bucket judged wrong goes into clickedAlready and is ignored for the rest of the round.
        if (type == MouseEventType.MOUSE_DOWN && canClick && !clickedAlready.Contains(target))
        {
            currBucket = target;
            // initPos is where backToInit and reloadGame later return the bucket.
            initPos = currBucket.transform.position;
            // The clicked bucket's number is read from numbersOnBuckets at the index of target in
            // foodBucket.
            if (numbersOnBuckets[System.Array.IndexOf(foodBucket, target)].GetComponent<ObjectSequence>().CurrentChildIndex == secondNr)
            {
                // Accepted pairs: fruit 0 with animalFr 5 and up, fruit 1 with animalFr 0–4, fruit
                // 2 with animalFr 3–4.
                if ((target.GetComponent<ObjectSequence>().CurrentChildIndex == 0 && animalFr > 4) || (target.GetComponent<ObjectSequence>().CurrentChildIndex == 1 && animalFr < 5)
                    || (target.GetComponent<ObjectSequence>().CurrentChildIndex == 2 && animalFr > 2 && animalFr < 5))
                {
                    Debug.Log("ok");
                    sManager.Play(goodFXClip);
                    // Input stays locked until the round reloads; goThere waits 1.5 s so the
                    // effect, one unit above the bucket, plays first.
                    canClick = false;
                    GameObject effectInstance = Instantiate(effect);
                    effectInstance.transform.position = new Vector3(target.transform.position.x, target.transform.position.y + 1, 0);
                    goodOrBad = 1;
                    Invoke("goThere", 1.5f);
                }
                else
                {
                    // The right number on the wrong fruit costs a life at once, with a shake, and
                    // leaves input open.
                    clickedAlready.Add(target);
                    target.transform.DOPunchRotation(new Vector3(12, 12, 12), 1.0f);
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
            else 
            {
                canClick = false;
                Debug.Log("nem ok");
                clickedAlready.Add(target);
                // goodOrBad picks the arm's reaction: with firstNr 14 and totalNr 21, a bucket
                // showing 9 gives 23 > 21, so 2 (arm to +15); showing 5 gives 19, so 0 (arm stays
                // at -15).
                if (firstNr + numbersOnBuckets[System.Array.IndexOf(foodBucket, target)].GetComponent<ObjectSequence>().CurrentChildIndex > totalNr)
                {
                    goodOrBad = 2;
                }
                else
                    goodOrBad = 0;
                Invoke("goThere", 0.5f);
            }
        }
    }

    void goThere()
    {
        // The move takes 0.5 s and balance is invoked after the same delay, so the arm reacts as
        // the bucket arrives.
        currBucket.transform.DOMove(moveToPoint.transform.position, 0.5f);
        Invoke("balance", 0.5f);
    }

    void balance()
    {
        // From here Update holds the bucket on moveToPoint until backToInit or reloadGame clears
        // doFollow.
        doFollow = true;
        if (goodOrBad == 1)
        {
            balantaArm.transform.DORotate(new Vector3(0, 0, 0), 0.5f);
            Invoke("reloadGame", 2.0f);
          
        }
        else if (goodOrBad == 2)
        {
            balantaArm.transform.DORotate(new Vector3(0, 0, 15), 0.5f);
            Invoke("backToInit", 1.0f);
        }
        else
        {
            Invoke("backToInit", 1.0f);
        }

    }

    void backToInit()
    {
        doFollow = false;
        // A wrong-number pick costs its life here, after the arm has shown the result.
        if (lifeHUD.decreaseLifes() == 0)
        {
            Debug.Log("end game bad!");
            canClick = false;
            die(0);
            return;
        }
        else
        {
            Debug.Log("bad click");
            sManager.Play(badFXClip);
        }
        // A heavy pick must also bring the arm back to -15; in both cases the bucket tweens back
        // to initPos and katt re-enables clicks after 0.5 s.
        if (goodOrBad == 2)
        {
            balantaArm.transform.DORotate(new Vector3(0, 0, -15), 0.5f);
            currBucket.transform.DOMove(initPos, 0.5f);
            Invoke("katt", 0.5f);
        }
        else
        {
            currBucket.transform.DOMove(initPos, 0.5f);
            Invoke("katt", 0.5f);
        }      
    }

    void reloadGame()
    {
        // counter rises only after a correct answer, so the seventh correct round ends the game
        // with die(1).
        counter++;
        if (counter == 7)
        {
            Debug.Log("endGameGood");
            die(1);
            return;
        }
        else
        {
            doFollow = false;
            currBucket.transform.position = initPos;
            // The animals shrink over 0.4 s and doGame runs at 0.7 s, after the shrink has
            // finished.
            animals.transform.DOScale(0.0f, 0.4f);
            Invoke("doGame", 0.7f);
        }
    }

}

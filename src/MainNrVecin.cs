/*
 * Runs an eight-round number game over eight animals. doGame gives each animal a random number and
 * frame, shows each number and that number plus 2 on smallNumbers, then shuffles numbers. Each
 * nextStep adds 1 to the next shuffled number to get joSzam, gives a new baby the frame of the
 * animal numbered joSzam - 1, and spawns four rings, one showing joSzam. The player clicks an
 * animal with that frame, which moves the baby there and enables ring clicks, then clicks the
 * joSzam ring; reload then runs the next step or, after the eighth, die(1). Each wrong pick costs
 * a life.
 */
using UnityEngine;
using System.Collections.Generic;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Visual;
using EduUtils.GameUtil;
using EduUtils.Events;
using EduUtils.Common;
using DG.Tweening;

public class MainNrVecin : MainGameScript {

    bool canClickOnNumbers;

    public LifeHUD lifeHUD;

    public GameObject[] animals = new GameObject[8];
    public GameObject animalsSmall;
    public GameObject middleKarika;
    public GameObject effectPrefab;

    /// <summary>
    /// Source of the eight animal numbers, all drawn in doGame.
    /// </summary>
    Randomizer nrRand = new Randomizer(10, 31);
    List<int> firstNumbers = new List<int>();
    List<int[]> numbers = new List<int[]>();

    /// <summary>
    /// helyesSzam holds the correct answer as [tens, units]; joSzam holds the same value as one
    /// integer.
    /// </summary>
    int[] helyesSzam = new int[2];

    Randomizer tyuk = new Randomizer(6, 9);
    Randomizer barom = new Randomizer(0, 5);
    int tyukNr;
    int baromNr;

    GameObject baby;
    GameObject karika;
    List<GameObject> karikak;
    GameObject helyesAllat;
    
    /// <summary>
    /// numbersBackup keeps the numbers in animal order because numbers gets shuffled; index i
    /// belongs to animals[i].
    /// </summary>
    int[] numbersBackup = new int[8];
    bool canClickOnAnimals = true;

    int joSzam, rounds, curNr;

    public GameObject[] smallNumbers = new GameObject[16];

    public AudioClip bg;
    public AudioClip goodFX;
    public AudioClip badFX;
    SoundManager sManager;
    SoundClip goodFXClip;
    SoundClip badFXClip;
    SoundClip bgClip;

    List<GameObject> clickedAnimal;
    List<GameObject> clickedNumber;

    /// <summary>
    /// Four ring spots, two above and two below the baby, which spawns at y -1.03.
    /// </summary>
    Vector3[] positions = new Vector3[4] { new Vector3(-.39f, 3.18f, 0), new Vector3(-.39f, 1.55f, 0), new Vector3(-.39f, -3.07f, 0), new Vector3(-.39f, -4.64f, 0) };

    void Start()
    {
        SoundManager.reset();

        sManager = SoundManager.getInstance();

        bgClip = sManager.addSound(bg, "BACKGROUND");
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");

        sManager.getLayerByName("BACKGROUND").Volume = .126f;

        sManager.Play(bgClip).loop = true;

        for (int i = 0; i < animals.Length; i++) {
            animals[i].AddComponent<MouseEventSystem>().MouseEvent += checkTheAnimal;
        }

        for (int i = 0; i < animals.Length; i++) {
            animals[i].gameObject.GetComponentInChildren<_2dxFX_Outline>()._OutLineSpread = 1;
        }

        doGame();
    }

    private void doGame () {
        // doGame runs once from Start, so firstNumbers and numbers end up with eight entries.
        for (int i = 0; i < 8; i++) {

            firstNumbers.Add(nrRand.getRandom(false));

            if (i < 4) {
                tyukNr = tyuk.getRandom(false);
                animals[i].gameObject.GetComponent<ObjectSequence>().CurrentChildIndex = (uint)tyukNr;
            } else {
                baromNr = barom.getRandom(false);
                animals[i].gameObject.GetComponent<ObjectSequence>().CurrentChildIndex = (uint)baromNr;
            }

            animals[i].gameObject.GetComponentInChildren<_2dxFX_Outline>()._OutLineSpread = 1;

        }

        for (int i = 0; i < firstNumbers.Count; i++) {
            numbersBackup[i] = firstNumbers[i];
            // Integer division happens before FloorToInt; for example, 27 gives 2 and 7.
            int firstDigit = Mathf.FloorToInt(firstNumbers[i] / 10);
            int secondDigit = firstNumbers[i] % 10;
            numbers.Add(new int[2] { firstDigit, secondDigit});
        }

        int plainIndex = 0;
        int plusTwoIndex = 0;
        // smallNumbers come in pairs: even slot 2k shows number k and odd slot 2k+1 shows number k
        // plus 2, carrying into the tens; for example, 29 becomes units 11 and then [3, 1] = 31.
        for (int i = 0; i < smallNumbers.Length; i++) {
            if (i % 2 == 0) {
                int[] dig = (int[])numbers[plainIndex].Clone();
                plainIndex++;
                for (int j = 0; j < 2; j++) {
                    smallNumbers[i].transform.GetChild(j % 2).gameObject.GetComponent<ObjectSequence>().CurrentChildIndex = (uint)dig[j % 2];
                }
            } else {
                int[] dig = (int[])numbers[plusTwoIndex].Clone();
                plusTwoIndex++;
                dig[1] += 2;
                if (dig[1] > 9) {
                    dig[0]++;
                    dig[1] -= 10;
                }
                for (int j = 0; j < 2; j++) {
                    smallNumbers[i].transform.GetChild(j % 2).gameObject.GetComponent<ObjectSequence>().CurrentChildIndex = (uint)dig[j % 2];
                }
            }
        }

        // The shuffle comes after the displays are set, so round order is random while
        // numbersBackup and smallNumbers keep animal order.
        ArrayUtils.randomizeList(ref numbers);
        nextStep();
    }

    private void nextStep() {
        
        // Each step spawns a new baby; earlier babies are not destroyed by this class.
        baby = new GameObject();
        baby = Instantiate(animalsSmall);
        baby.transform.position = new Vector3(-.44f, -1.03f, 0);
        baby.transform.localScale = new Vector3(1, 1, 0);

        karikak = new List<GameObject>();
        for (int i = 0; i < positions.Length; i++) {

            karika = Instantiate(middleKarika);
            karika.transform.position = positions[i];
            karikak.Add(karika);

        }

        // Handlers are added to each new ring, and the rings are shuffled before values are
        // assigned, so the correct one, karikak[0], lands at a random spot.
        foreach (GameObject karikas in karikak)
        {
            karikas.AddComponent<MouseEventSystem>().MouseEvent += checkTheNumber;
        }


        Randomizer nrsRand = new Randomizer(10, 31);
        
        ArrayUtils.randomizeList(ref karikak);
        
        List<int[]> nums = new List<int[]>();

        // Example: a shuffled number 19 is [1, 9]; adding 1 makes the units 10, which carries to
        // [2, 0] and gives joSzam = 20.
        helyesSzam = (int[])numbers[curNr].Clone();
        curNr++;
        helyesSzam[1]+=1;

        if(helyesSzam[1] > 9){
            helyesSzam[0]+=1;
            helyesSzam[1] = 0;
        }

        joSzam = helyesSzam[0] * 10 + helyesSzam[1];

        for (int i = 0; i < 2; i++) {
            karikak[0].transform.GetChild(i % 2).gameObject.GetComponent<ObjectSequence>().CurrentChildIndex = (uint)helyesSzam[i % 2];
        }

        // Rings 1 to 3 show nums[0] to nums[2], the first three accepted draws; later passes of
        // the outer loop add to nums but write the same values again. A draw is rejected and
        // redrawn only when it equals joSzam, so distractors may repeat each other.
        for (int i = 1; i < karikak.Count; i++) {
            for(int j = 1; j < 4; j++)
            {   
                int distractor = nrsRand.getRandom(false);
                if(distractor == helyesSzam[0] * 10 + helyesSzam[1]){
                    j--;
                    continue;
                }
                int firstDigit = Mathf.FloorToInt(distractor / 10);
                int secondDigit = distractor % 10;
                
                nums.Add(new int[2] { firstDigit, secondDigit });
                int[] dig = nums[j-1];

                for (int k= 0; k < 2; k++) {
                    karikak[j].transform.GetChild(k % 2).gameObject.GetComponent<ObjectSequence>().CurrentChildIndex = (uint)dig[k % 2];
                }
            }
        }
        ArrayUtils.printArray(numbersBackup);
        // The target animal is the one whose number is joSzam - 1, found by the name "anim" plus
        // its index in numbersBackup; if numbers repeat, IndexOf returns the first.
        helyesAllat = GameObject.Find("anim" + System.Array.IndexOf(numbersBackup, joSzam-1));

        Debug.Log(joSzam - 1);
        Debug.Log("anim" + System.Array.IndexOf(numbersBackup, joSzam-1));
        
        // The baby copies that animal's frame so the player can match it.
        baby.GetComponent<ObjectSequence>().CurrentChildIndex = helyesAllat.GetComponent<ObjectSequence>().CurrentChildIndex;

        clickedAnimal = new List<GameObject>();
        clickedNumber = new List<GameObject>();
        canClickOnAnimals = true;
    }

    private void checkTheAnimal(GameObject target, MouseEventType type) {
        if (type == MouseEventType.MOUSE_DOWN) {
            if (canClickOnAnimals && !clickedAnimal.Contains(target)) {

                // Every outline goes back to spread 1 before the clicked animal gets the thin
                // 0.0015 one, so only the latest pick is marked.
                for (int i = 0; i < animals.Length; i++) {
                    animals[i].gameObject.GetComponentInChildren<_2dxFX_Outline>()._OutLineSpread = 1;
                }

                target.GetComponentInChildren<_2dxFX_Outline>()._OutLineSpread = .0015f;
                
                // Matches by frame rather than by object, so any animal sharing helyesAllat's
                // frame is accepted.
                if (target.GetComponent<ObjectSequence>().CurrentChildIndex == helyesAllat.GetComponent<ObjectSequence>().CurrentChildIndex)
                {
                    Debug.Log("ok");
                    sManager.Play(goodFXClip);
                    // Frame 4 shrinks the baby to half size; other frames use 0.7.
                    if (target.GetComponent<ObjectSequence>().CurrentChildIndex == 4) {
                        baby.transform.DOScale(new Vector3(.5f, .5f, 0), .5f);
                    } else  {
                        baby.transform.DOScale(new Vector3(.7f, .7f, 0), .5f);
                    }
                    baby.transform.DOMove(new Vector3(target.transform.position.x, target.transform.position.y, 0), .5f).SetEase(Ease.InBack);
                    // The correct animal loses its handler, so it no longer responds in later
                    // rounds.
                    target.GetComponent<MouseEventSystem>().MouseEvent -= checkTheAnimal;
                    canClickOnAnimals = false;
                    canClickOnNumbers = true;
                }
                else
                {
                    // A wrong animal is added to clickedAnimal, so it costs at most one life in
                    // this step.
                    clickedAnimal.Add(target);
                    if (lifeHUD.decreaseLifes() == 0) {
                        Debug.Log("end game bad!");
                        canClickOnAnimals = false;
                        canClickOnNumbers = false;
                        die(0);
                    } else {
                        Debug.Log("bad click");
                        sManager.Play(badFXClip);
                    }
                }
            }
        }
    }

    private void checkTheNumber(GameObject target, MouseEventType type) {
        if (type == MouseEventType.MOUSE_DOWN) {
            if (canClickOnNumbers && !clickedNumber.Contains(target))
            {
                GameObject nr1 = target.transform.GetChild(0).gameObject;
                GameObject nr2 = target.transform.GetChild(1).gameObject;

                // The ring's value is read back from its digit frames; for example, frames 2 and 0
                // give 20.
                int amurugom = (int)nr1.GetComponent<ObjectSequence>().CurrentChildIndex *10 + (int)nr2.GetComponent<ObjectSequence>().CurrentChildIndex;
                
                if (amurugom == joSzam)
                {
                    Debug.Log("ok");
                    target.transform.DOMove(new Vector3(baby.transform.position.x, baby.transform.position.y - .5f, 0), .5f).SetEase(Ease.InBack);
                    target.transform.DOScale(new Vector3(.7f, .7f, 0), .5f);
                    Invoke("eff", .5f);
                    canClickOnNumbers = false;
                    // Taken out of karikak so reload does not hide it; it stays next to the baby,
                    // unhooked.
                    karikak.Remove(target);
                    target.GetComponent<MouseEventSystem>().MouseEvent -= checkTheNumber;
                    for (int i = 0; i < animals.Length; i++) {
                        animals[i].gameObject.GetComponentInChildren<_2dxFX_Outline>()._OutLineSpread = 1;
                    }
                    // The effect plays at 0.5 s, when the ring reaches the baby, and reload
                    // follows at 1.5 s.
                    Invoke("reload", 1.5f);
                }
                else
                {
                    clickedNumber.Add(target);
                    // A wrong ring is both listed and unhooked, so it cannot be charged twice.
                    target.GetComponent<MouseEventSystem>().MouseEvent -= checkTheNumber;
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

    private void eff () {
        GameObject eff = Instantiate(effectPrefab);
        eff.transform.position = new Vector3(baby.transform.position.x, baby.transform.position.y, 0);
        sManager.Play(goodFXClip);
    }

    private void reload () {
        rounds++;
        // rounds counts finished steps; the eighth ends the game, which matches the eight entries
        // of numbers read through curNr.
        if (rounds == 8) {
			Debug.Log("END GAME GOOD");
            die(1);
        } else {
            nrRand.randomRule.Reset();
            // Only rings still in karikak are hidden; the correct one was removed and stays beside
            // its baby.
            for(int i = 0; i < karikak.Count; i++)
                karikak[i].gameObject.SetActive(false);
            nextStep();
        }
    }

	// Update is called once per frame
	void Update () {
	
	}
}

/*
 * Runs a word-spelling game over six levels, each with a picture and a row of word slots. doGame
 * picks a random level, and firsWordStart lays out eleven shuffled letter tiles for the current
 * word. The tiles are that word's letters, given as frame numbers from the level's letterFrames
 * table, plus fillers that are not in the word. Clicking tiles in spelling order flies each into
 * its slot. Finishing a word opens the next unsolved one, and finishing every word of a level
 * shows its win frame and starts a new level. Three levels end the game with die(1), while wrong
 * letters use up lives and can end it with die(0).
 */
using DG.Tweening;
using EduUtils.Common;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Visual;
using System;
using System.Collections.Generic;
using UnityEngine;

public class MainPixword : MainGameScript {

    public GameObject[] levels = new GameObject[6];

    /// <summary>
    /// Word slots per level; slot j must be named "j", because checkTheWord parses the name, and it
    /// stands for row j of the matching letterFrames table.
    /// </summary>
    public GameObject[] lvl1Words = new GameObject[5];
    public GameObject[] lvl2Words = new GameObject[4];
    public GameObject[] lvl3Words = new GameObject[6];
    public GameObject[] lvl4Words = new GameObject[6];
    public GameObject[] lvl5Words = new GameObject[5];
    public GameObject[] lvl6Words = new GameObject[5];

    public GameObject[] animals = new GameObject[6];
    public GameObject[] selector = new GameObject[6];
    public GameObject[] winFrame = new GameObject[6];

    public GameObject letterEffect;
    public GameObject finalCorrWordEffect;

    public GameObject lettersNew;

    int lvlNr;

    /// <summary>
    /// Eleven tile positions 1.72 apart from -8.6 to 8.6, so each word gets eleven tiles and no
    /// word may have more letters than that.
    /// </summary>
    float[] posX = new float[] { -8.6f, -6.88f, -5.16f, -3.44f, -1.72f, 0f, 1.72f, 3.44f, 5.16f, 6.88f, 8.6f };
    float posY = -4.54f;

    Randomizer lvlRand = new Randomizer(0, 5, false);

    List <GameObject> clickedAlreadyWord;
    List <GameObject> clickedAlreadyLetterGood;
    List <GameObject> clickedAlreadyLetterBad;
    /// <summary>
    /// Row j lists, in spelling order, the ObjectSequence frames of word j's letters; a tile shows
    /// a letter through its CurrentChildIndex, and clicks are judged by that frame number.
    /// </summary>
    int[][] letterFramesL1 = new int[][]
    {
        new int[] {8, 9, 6, 16, 0, 17, 5 },
        new int[] {3, 10, 23, 15, 12 },
        new int[] {8, 10, 17, 0, 7, 1 },
        new int[] {6, 12, 6, 7, 0, 14, 20},
        new int[] {24, 6, 3, 17, 1 },
    };


    int[][] letterFramesL2 = new int[][]
    {
        new int[] {10, 6, 16, 22, 17, 6 },
        new int[] {13, 15, 17, 18, 1 },
        new int[] {23, 22, 12, 16, 6 },
        new int[] {22, 17, 18 },
    };


    int[][] letterFramesL3 = new int[][]
    {
        new int[] {12, 22, 16 },
        new int[] {4, 1, 16, 17, 10, 15, 0, 17, 1 },
        new int[] {11,5, 6, 17 },
        new int[] {23, 22, 12, 16, 6 },
        new int[] {22, 17, 18 },
        new int[] {23, 6, 23, 6, 17, 10, 21, 1 },
    };


    int[][] letterFramesL4 = new int[][]
    {
        new int[] {3, 0, 12, 6, 14, 1 },
        new int[] {4, 0, 17, 0, 4, 0, 20, 10, 21, 1 },
        new int[] {17, 0, 4 },
        new int[] {18, 20, 6, 0 },
        new int[] {5, 6, 12, 7, 10, 14},
        new int[] {17, 6, 4, 9, 10, 14},
    };


    int[][] letterFramesL5 = new int[][]
    {
        new int[] {4, 2, 17, 20, 10, 21, 1 },
        new int[] {9, 2, 17, 4, 10, 15, 8 },
        new int[] {10, 6, 16, 22, 17, 6 },
        new int[] {0, 17, 10, 4, 10 },
        new int[] {19, 15, 0, 17, 6, 4, 6},
    };


    int[][] letterFramesL6 = new int[][]
    {
        new int[] {3, 17, 15, 0, 18, 4, 1 },
        new int[] {3, 0, 17, 24, 1 },
        new int[] {16, 6, 12, 10, 4, 0, 14 },
        new int[] {19, 20, 10, 22, 4, 1 },
        new int[] {17, 0, 21, 1 },
    };


    /// <summary>
    /// Start fills allLtrFr and allLvlWords in level order, so index lvlNr selects the same level
    /// in both.
    /// </summary>
    List<int[][]> allLtrFr = new List<int[][]>();

    List<GameObject[]> allLvlWords = new List<GameObject[]>();

    /// <summary>
    /// counter is the position of the next letter in the current word, wordCounter counts finished
    /// words of the level and rounds counts finished levels.
    /// </summary>
    int counter;
    int curWord;
    int wordCounter;
    int rounds;

    bool canClickOnWord = true;
    bool canClickOnLetter = true;

    /// <summary>
    /// trash holds tiles already placed in the unfinished word, letterBtn the tiles still in the
    /// row and doneWords the placed tiles of finished words, which are destroyed when the next
    /// level starts.
    /// </summary>
    List<GameObject> trash = new List<GameObject>();
    List<GameObject> letterBtn = new List<GameObject>();
    List<GameObject> doneWords = new List<GameObject>();
    List<int> solvedWordNr = new List<int>();

    public AudioClip bg;
    public AudioClip goodFX;
    public AudioClip goodEndFX;
    public AudioClip badFX;

    public LifeHUD lifeHUD;

    SoundManager sManager;
    SoundClip goodFXClip;
    SoundClip goodEndFXClip;
    SoundClip badFXClip;
    SoundClip bgClip;


    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        bgClip = sManager.addSound(bg, "BACKGROUND");
        goodFXClip = sManager.addSound(goodFX, "SFX");
        goodEndFXClip = sManager.addSound(goodEndFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");
        sManager.getLayerByName("BACKGROUND").Volume = 0.126f;
        sManager.Play(bgClip).loop = true;


        allLtrFr.Add(letterFramesL1);
        allLtrFr.Add(letterFramesL2);
        allLtrFr.Add(letterFramesL3);
        allLtrFr.Add(letterFramesL4);
        allLtrFr.Add(letterFramesL5);
        allLtrFr.Add(letterFramesL6);

        allLvlWords.Add(lvl1Words);
        allLvlWords.Add(lvl2Words);
        allLvlWords.Add(lvl3Words);
        allLvlWords.Add(lvl4Words);
        allLvlWords.Add(lvl5Words);
        allLvlWords.Add(lvl6Words);

        // Each word slot gets its own MouseEventSystem, so clicking it calls checkTheWord.
        for (int i = 0; i < allLvlWords.Count; i++)
        {
            for (int j = 0; j < allLvlWords[i].Length; j++)
                allLvlWords[i][j].AddComponent<MouseEventSystem>().MouseEvent += checkTheWord;
        }

        for (int i = 0; i < animals.Length; i++)
        {
            animals[i].GetComponent<ObjectSequence>().CurrentChild.GetComponent<_2dxFX_ColorChange>().enabled = true;
        }




        doGame();
	}

	void doGame()
    {
        solvedWordNr = new List<int>();
        // lvlNr still holds the previous level here, so that level's win frame is hidden before a
        // new one is picked.
        winFrame[lvlNr].SetActive(false);

        // Placed letters of the previous level and any tiles left in the row are destroyed.
        if (doneWords.Count > 0)
        {
            for (int i = 0; i < doneWords.Count; i++)
            {
                DestroyImmediate(doneWords[i]);
            }
        }

        if (letterBtn.Count != 0)
        {
            for(int i = 0; i < letterBtn.Count; i++)
            {
                DestroyImmediate(letterBtn[i]);
            }
        }

        for (int i = 0; i < levels.Length; i++)
            levels[i].SetActive(false);

        lvlNr = lvlRand.getRandom(false);
        levels[lvlNr].SetActive(true);

        doneWords = new List<GameObject>();
        clickedAlreadyWord = new List<GameObject>();

        firsWordStart();

    }

    void firsWordStart()
    {
        // New lists drop the previous word's references, whose placed tiles were already moved to
        // doneWords or destroyed.
        trash = new List<GameObject>();
        letterBtn = new List<GameObject>();

        for(int i = 0; i< posX.Length; i++)
        {
            
            GameObject go = Instantiate(lettersNew);
            go.transform.position = new Vector3(posX[i], posY);
            letterBtn.Add(go);
        }

        for(int i = 0; i < letterBtn.Count; i++)
            letterBtn[i].AddComponent<MouseEventSystem>().MouseEvent += checkLetter;

        clickedAlreadyLetterGood = new List<GameObject>();
        clickedAlreadyLetterBad = new List<GameObject>();

            animals[lvlNr].GetComponent<ObjectSequence>().CurrentChildIndex = (uint)curWord;
            selector[lvlNr].GetComponent<ObjectSequence>().CurrentChildIndex = (uint)curWord;
        
        // Shuffling before frames are handed out puts the word's letters on random tiles. For {12,
        // 22, 16} the first three list entries, wherever they stand, show 12, 22 and 16, and the
        // other eight get fillers.
        ArrayUtils.randomizeList(ref letterBtn);

        Randomizer lvlBetures = new Randomizer(0, 24, false);

        for (int i = 0; i < letterBtn.Count; i++)
        {
            if (i < allLtrFr[lvlNr][curWord].Length)
                letterBtn[i].GetComponent<ObjectSequence>().CurrentChildIndex = (uint)allLtrFr[lvlNr][curWord][i];
            else
            {
                int curRand = lvlBetures.getRandom(false);
                // Draws again until the filler is none of the word's frames, so only the word's
                // own tiles can be right.
                while (Array.IndexOf(allLtrFr[lvlNr][curWord], curRand) != -1)
                {
                    curRand = lvlBetures.getRandom(false);
                }
                letterBtn[i].GetComponent<ObjectSequence>().CurrentChildIndex = (uint)curRand;
            }
                
        }

        // Marks the first word's slot as active so that clicking it does not restart the word in
        // play.
        if (curWord == 0)
        {
            clickedAlreadyWord.Add(allLvlWords[lvlNr][0]);
        }

    }

    

    /// <summary>
    /// Switching to another word: if the current word is unfinished, its tiles and placed letters
    /// are destroyed and it is no longer marked solved; a finished word's letters stay.
    /// </summary>
    void checkTheWord(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.MOUSE_DOWN && canClickOnWord && !clickedAlreadyWord.Contains(target))
        {
            if (counter != allLtrFr[lvlNr][curWord].Length)
            {

                for (int i = 0; i < letterBtn.Count; i++)
                {
                    DestroyImmediate(letterBtn[i]);
                }

                if (trash.Count != 0)
                {
                    for (int i = 0; i < trash.Count; i++)
                    {
                        DestroyImmediate(trash[i]);
                    }
                }
                solvedWordNr.Remove(curWord);
                Debug.Log("destroy trash");
            }

            clickedAlreadyWord = new List<GameObject>();
            clickedAlreadyWord.Add(target);
            // The word chosen here replaces the one that a finished word is about to open.
            CancelInvoke("firsWordStart");


            counter = 0;
            // The slot's name is its word index, so a slot named "3" opens row 3.
            curWord = int.Parse(target.name);

            firsWordStart();
        }
    }


    void checkLetter(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.MOUSE_DOWN && canClickOnLetter && !clickedAlreadyLetterGood.Contains(target) && !clickedAlreadyLetterBad.Contains(target))
        {
            int tgObjFrameN = (int)target.GetComponent<ObjectSequence>().CurrentChildIndex;

            // Letters must come in spelling order. A repeated letter, such as the two 6s in {6,
            // 12, 6, 7, 0, 14, 20}, can be matched by either tile showing 6, since only the frame
            // is compared.
            if (tgObjFrameN == allLtrFr[lvlNr][curWord][counter])
            {
                Debug.Log("ok");

                sManager.Play(goodFXClip);

                clickedAlreadyLetterGood.Add(target);
                // A right letter clears the wrong-tile list, so tiles rejected for this position
                // can be tried for the next one.
                clickedAlreadyLetterBad = new List<GameObject>();

                
                // The slot is found by name from level number plus one, word and letter position;
                // lvlNr 2, curWord 1, counter 4 looks up "314". Each part stays one digit because
                // no table has more than six words or ten letters.
                GameObject currKocka = GameObject.Find((lvlNr+1).ToString() + curWord.ToString() + counter.ToString());

                target.transform.DOMove(new Vector3(currKocka.transform.position.x, currKocka.transform.position.y, 0), 0.5f).SetEase(Ease.Linear).OnComplete(() => { effectNow(currKocka); });

                
                trash.Add(target);
                letterBtn.Remove(target);
                counter++;

                target.transform.DOScale(allLvlWords[lvlNr][curWord].transform.localScale, 0.5f);

                if (counter == allLtrFr[lvlNr][curWord].Length)
                {
                    solvedWordNr.Add(curWord);
                    wordCounter++;


                    // Placed tiles lose their click handler and move to doneWords, which doGame
                    // destroys when the next level starts.
                    if(trash.Count != 0)
                    for(int i = 0; i < trash.Count; i++)
                    {
                        trash[i].GetComponent<MouseEventSystem>().MouseEvent -= checkLetter;
                        doneWords.Add(trash[i]);
                    }    
                    trash = new List<GameObject>();

                    for (int i = 0; i < letterBtn.Count; i++)
                    {
                        DestroyImmediate(letterBtn[i]);
                    }

                    allLvlWords[lvlNr][curWord].GetComponent<MouseEventSystem>().MouseEvent -= checkTheWord;
                    animals[lvlNr].GetComponentInChildren<_2dxFX_ColorChange>().enabled = false;

                    // wordCounter reaching the row count means every word of the level is done.
                    if (wordCounter == allLtrFr[lvlNr].Length)
                    {
                        wordCounter = 0;
                        //vege
                        Invoke("finalEffectToDo", 1.0f);
                    }
                    else
                    {
                        //egyik szot megcsinalta, ugrik a kovetkezore
                        if (!solvedWordNr.Contains(curWord + 1) && curWord + 1 < allLtrFr[lvlNr].Length)
                        {
                            curWord++;
                            // The word is listed before it is solved, so solvedWordNr holds
                            // finished words plus the one just opened; checkTheWord removes it if
                            // it is left unfinished.
                            solvedWordNr.Add(curWord);
                            counter = 0;
                            // The row is rebuilt 0.7 s later, after the last tile's 0.5 s move has
                            // ended.
                            Invoke("firsWordStart", 0.7f);
                        }
                        else
                        {
                            // Otherwise the lowest unfinished index opens. In a five-word level
                            // with words 0, 1, 2 and 4 done after finishing 4, index 5 is out of
                            // range, so word 3 is next.
                            for (int i = 0; i < allLtrFr[lvlNr].Length; i++)
                            {
                                if (!solvedWordNr.Contains(i) && i < allLtrFr[lvlNr].Length)
                                {
                                    curWord = i;
                                    solvedWordNr.Add(curWord);
                                    counter = 0;
                                    Invoke("firsWordStart", 0.7f);
                                    break;
                                }
                            }
                        }

                    }
                    
                    
                    
                }


            }
            else
            {
                // A wrong tile shakes and stays blocked until the next right letter.
                target.transform.rotation = new Quaternion(0, 0, 0, 0);
                target.transform.DOPunchRotation(new Vector3(15,15,15), 0.5f, 15);
                clickedAlreadyLetterBad.Add(target);

                // decreaseLifes reports the lives left; at 0 word and letter clicks are switched
                // off before die(0).
                if (lifeHUD.decreaseLifes() == 0)
                {
                    Debug.Log("end game bad!");
                    canClickOnLetter = false;
                    canClickOnWord = false;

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

    void effectNow(GameObject kocka)
    {
        GameObject eff = Instantiate(letterEffect);
        eff.transform.position = kocka.transform.position;
        
    }

    void finalEffectToDo()
    {
        // Effect position depends on the level; lvlNr 5 and any higher value use the last one.
        Vector3 pos;
        if (lvlNr == 0)
            pos = new Vector3(-4.18f, -1.23f, 0f);
        else if (lvlNr == 1)
            pos = new Vector3(-4.11f, 0.97f, 0f);
        else if (lvlNr == 2)
            pos = new Vector3(-3.34f, 2.33f, 0f);
        else if (lvlNr == 3)
            pos = new Vector3(-3.73f, 0.92f, 0f);
        else if (lvlNr == 4)
            pos = new Vector3(-3.73f, 1.16f, 0f);
        else
            pos = new Vector3(-3.92f, 1.67f, 0f);

        
        Instantiate(finalCorrWordEffect, pos, new Quaternion(0,0,0,0));

        sManager.Play(goodEndFXClip);

        winFrame[lvlNr].SetActive(true);
        selector[lvlNr].SetActive(false);
        // Three finished levels end the game two seconds later; otherwise word and letter position
        // reset and a new level starts after three seconds.
        rounds++;

        if (rounds == 3)
        {
            Debug.Log("END GAME");
            canClickOnWord = false;
            canClickOnLetter = false;
            Invoke("doneGame", 2.0f);
        }
        else
        {
            curWord = 0;
            counter = 0;
            Invoke("doGame", 3.0f);
        }

    }

    void doneGame()
    {
        die(1);
    }

    void Update()
    {
    }
}

/*
 * Runs a two-round letter-grid word search with a life counter. For each round, doGame shows one
 * of two grid layouts, hooks check to every letter and shuffles which four words the clue slots
 * display. The player clicks a word's letters in order, and check accepts a letter only if its
 * object name and world position match the next entry of some word and the chosen layout's
 * position table. Found letters turn green, a finished word grays its letters and reveals the
 * matching allBif slot, and wrong letters turn red and cost a life. After four words, reloadGame
 * ends the game with die(1) or fades through white into the next round; losing the last life calls
 * die(0).
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using EduUtils.Common;
using EduUtils.Sound;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Visual;
using EduUtils.Interface;

public class FindTheWord : MainGameScript
{

    public AudioClip bg;
    public AudioClip goodFX;
    public AudioClip badFX;
    public AudioClip sparkleFX;
    /// <summary>
    /// Letter-grid layouts: entries 0 and 1 are the two alternatives for round one, 2 and 3 for
    /// round two; doGame activates only one of them per round.
    /// </summary>
    public GameObject[] lvls = new GameObject[4];
    /// <summary>
    /// Clue slots; each shows one word through its ObjectSequence child index, set from lvl1wordsNr
    /// or lvl2wordsNr.
    /// </summary>
    public GameObject[] words = new GameObject[4];
    /// <summary>
    /// allBif[j] is activated once the word shown in words[j] has been completed, and hidden again
    /// when a round starts.
    /// </summary>
    public GameObject[] allBif = new GameObject[4];
    public LifeHUD lifeHUD;
    public SpriteRenderer white;

    /// <summary>
    /// Current round: 0 uses lvl1Words and the posLvl1 tables, any other value uses lvl2Words and
    /// posLvl2; reloadGame ends the game when it reaches 2.
    /// </summary>
    private int lvlNr = 0;
    /// <summary>
    /// Layout chosen for the round; check only matches positions when it is 0 or 1.
    /// </summary>
    private int randNr;
    private Randomizer randLvl = new Randomizer(0, 1, false);
    /// <summary>
    /// Index of the next letter expected in the word being built. It is shared by all candidate
    /// words and reset to 0 when a word is finished or a round ends.
    /// </summary>
    private int counter;
    private SoundManager sManager;
    private SoundClip goodFXClip;
    private SoundClip badFXClip;
	private SoundClip sparkleFXClip;
	private SoundClip bgClip;
    /// <summary>
    /// Names of the letters accepted so far for the current word, joined into a string to find
    /// which clue slot it belongs to.
    /// </summary>
    private List<string> sentWord;
    /// <summary>
    /// Words finished in this round; reaching 4 ends the round.
    /// </summary>
    private int wordCount;
    /// <summary>
    /// ObjectSequence child indices for the clue slots: 0-3 show round-one words and 4-7 round-two
    /// words, so check subtracts 4 to index lvl2Words.
    /// </summary>
    private int[] lvl1wordsNr = { 0,1,2,3};
    private int[] lvl2wordsNr = { 4,5,6,7 };
    /// <summary>
    /// Cleared when a round's fourth word is found, so no clicks count during the fade; doGame sets
    /// it back.
    /// </summary>
    private bool canClick = true;
    /// <summary>
    /// Letters currently marked wrong; clicks on them are ignored except the one that clears the
    /// red mark.
    /// </summary>
    private List<GameObject> clickedAlready = new List<GameObject>();

	/// <summary>
	/// posLvl1part0[i][k] is the world position of the k-th letter of lvl1Words[i] in layout 0.
	/// Each inner array has as many entries as the matching word has letters, e.g. six for the
	/// first word.
	/// </summary>
	private Vector3[][] posLvl1part0 = 	{new Vector3[6] {
		new Vector3 (-6.3f, 2.8f, 0),
		new Vector3 (-4.9f, 1.4f, 0),
		new Vector3 (-3.6f, 0, 0),
		new Vector3 (-2.2f, -1.3f, 0),
		new Vector3 (-0.8f, -2.7f, 0),
		new Vector3 (0.5f, -4.1f, 0)
		},
		new Vector3[3] {
		new Vector3 (-2.2f, 2.8f, 0),
		new Vector3 (-0.8f, 2.8f, 0),
		new Vector3 (0.5f, 2.8f, 0)
		},
		new Vector3[5] {
		new Vector3 (-7.7f, -2.7f, 0),
		new Vector3 (-6.3f, -2.7f, 0),
		new Vector3 (-4.9f, -2.7f, 0),
		new Vector3 (-3.6f, -2.7f, 0),
		new Vector3 (-2.2f, -2.7f, 0)
		},
		new Vector3[3] {
		new Vector3 (1.9f, 0, 0),
		new Vector3 (1.9f, -1.3f, 0),
		new Vector3 (1.9f, -2.7f, 0)
		}
	};

	/// <summary>
	/// Same indexing as posLvl1part0, for round one's second layout.
	/// </summary>
	private Vector3[][] posLvl1part1 = {new Vector3[6]{
		new Vector3 (-6.3f, -2.7f, 0),
		new Vector3 (-4.9f, -2.7f, 0),
		new Vector3 (-3.6f, -2.7f, 0),
		new Vector3 (-2.2f, -2.7f, 0),
		new Vector3 (-0.8f, -2.7f, 0),
		new Vector3 (0.5f, -2.7f, 0)
		},
		new Vector3[3] {
		new Vector3 (1.9f, 1.4f, 0),
		new Vector3 (1.9f, 0.1f, 0),
		new Vector3 (1.9f, -1.3f, 0)
		},
		new Vector3[5] {
		new Vector3 (-6.3f, 4.2f, 0),
		new Vector3 (-4.9f, 2.8f, 0),
		new Vector3 (-3.6f, 1.4f, 0),
		new Vector3 (-2.2f, 0.1f, 0),
		new Vector3 (-0.8f, -1.3f, 0)
		},
		new Vector3[3] {
		new Vector3 (-0.8f, 2.8f, 0),
		new Vector3 (0.5f, 2.8f, 0),
		new Vector3 (1.9f, 2.8f, 0)
		}
	};


	/// <summary>
	/// Positions for round two's first layout, indexed like lvl2Words.
	/// </summary>
	private Vector3[][] posLvl2part0 = {new Vector3[5]{
		new Vector3 (-4.9f, 4.2f, 0),
		new Vector3 (-3.6f, 4.2f, 0),
		new Vector3 (-2.2f, 4.2f, 0),
		new Vector3 (-0.8f, 4.2f, 0),
		new Vector3 (0.5f, 4.2f, 0)
	    },
		new Vector3[4] {
		new Vector3 (0.5f, 2.8f, 0),
		new Vector3 (0.5f, 1.4f, 0),
		new Vector3 (0.5f, 0.1f, 0),
		new Vector3 (0.5f, -1.3f, 0)
		},
		new Vector3[5] {
		new Vector3 (-6.3f, -1.3f, 0),
		new Vector3 (-4.9f, -1.3f, 0),
		new Vector3 (-3.6f, -1.3f, 0),
		new Vector3 (-2.2f, -1.3f, 0),
		new Vector3 (-0.8f, -1.3f, 0)
		},
		new Vector3[5] {
		new Vector3 (-6.3f, -4.1f, 0),
		new Vector3 (-4.9f, -4.1f, 0),
		new Vector3 (-3.6f, -4.1f, 0),
		new Vector3 (-2.2f, -4.1f, 0),
		new Vector3 (-0.8f, -4.1f, 0)
		}
	};

	/// <summary>
	/// Positions for round two's second layout, indexed like lvl2Words.
	/// </summary>
	private Vector3[][] posLvl2part1 = {new Vector3[5] {
		new Vector3 (-6.3f, 2.8f, 0),
		new Vector3 (-4.9f, 1.4f, 0),
		new Vector3 (-3.6f, 0.1f, 0),
		new Vector3 (-2.2f, -1.3f, 0),
		new Vector3 (-0.8f, -2.7f, 0)
		},
		new Vector3[4]{
		new Vector3 (-3.6f, 2.8f, 0),
		new Vector3 (-2.2f, 2.8f, 0),
		new Vector3 (-0.8f, 2.8f, 0),
		new Vector3 (0.5f, 2.8f, 0)
		},
		new Vector3[5] {
		new Vector3 (1.9f, 1.4f, 0),
		new Vector3 (1.9f, 0.1f, 0),
		new Vector3 (1.9f, -1.3f, 0),
		new Vector3 (1.9f, -2.7f, 0),
		new Vector3 (1.9f, -4.1f, 0)
		},
		new Vector3[5] {
		new Vector3 (-7.6f, -2.7f, 0),
		new Vector3 (-6.3f, -2.7f, 0),
		new Vector3 (-4.9f, -2.7f, 0),
		new Vector3 (-3.6f, -2.7f, 0),
		new Vector3 (-2.2f, -2.7f, 0)
		}
	};

    /// <summary>
    /// Letter names per word; each entry must equal the name of a grid letter object, e.g. "A2",
    /// for check to accept it.
    /// </summary>
    private List<string[]> lvl1Words = new List<string[]>();
    private List<string[]> lvl2Words = new List<string[]>();
    /// <summary>
    /// Letter objects accepted for the word in progress, recolored together when it is complete.
    /// </summary>
    private List<GameObject> doneWord = new List<GameObject>();

    /// <summary>
    /// Sets up the sound layers and background loop, fills both word lists, then starts round one;
    /// the lists are filled before doGame because check reads them as soon as letters are
    /// clickable.
    /// </summary>
    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        bgClip = sManager.addSound(bg, "BACKGROUND");
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");
        sparkleFXClip = sManager.addSound(sparkleFX, "SFX");
        sManager.getLayerByName ("BACKGROUND").Volume = 0.126f;
		sManager.Play(bgClip).loop = true;
        lvl1Words.Add(new string[]{"F","L","U","V","I","U"});
        lvl1Words.Add(new string[]{"L","A","C"});
        lvl1Words.Add(new string[]{"O","C","E","A","N"});
        lvl1Words.Add(new string[]{"R","A2","U"});
        lvl2Words.Add(new string[]{"B", "A", "L","T","A1"});
        lvl2Words.Add(new string[]{"M", "A", "R", "E"});
        lvl2Words.Add(new string[]{"P", "A2", "R","A2","U"});
        lvl2Words.Add(new string[]{"I", "Z", "V","O","R"});
        doGame();
	}

    

    /// <summary>
    /// Prepares a round. It clears per-round click state, hides every clue reveal and layout, picks
    /// a layout, hooks check onto each letter in it with its tint switched off, and shuffles which
    /// words the clue slots show. The layout shown is lvls[randNr] in round one and lvls[2 +
    /// randNr] in round two, with any non-zero randNr taken as the second one.
    /// </summary>
    private void doGame()
    {
            sentWord = new List<string>();
            canClick = true;
            clickedAlready = new List<GameObject>();
            // Assumes allBif and lvls hold at least four entries.
            for (int i = 0; i < 4; i++)
            {
                allBif[i].SetActive(false);
                lvls[i].SetActive(false);
            }
            randNr = randLvl.getRandom(true);
            Debug.Log(randNr);
            if (lvlNr == 0)
            {
            // Shuffling the index array makes the clue slots list the four words in a new order;
            // the letters stay at fixed grid positions.
            ArrayUtils.randomize(ref lvl1wordsNr);
			
                    if (randNr == 0)
                    {
                        lvls[0].SetActive(true);
                        foreach (Transform child in lvls[0].transform)
                        {
                            child.gameObject.AddComponent<MouseEventSystem>().MouseEvent += this.check;
                            child.gameObject.GetComponent<_2dxFX_ColorRGB>().enabled = false;
                        }
                       

                    }
                    else
                    {
                        lvls[1].SetActive(true);
                        foreach (Transform child in lvls[1].transform)
                        {
                            child.gameObject.AddComponent<MouseEventSystem>().MouseEvent += this.check;
                            child.gameObject.GetComponent<_2dxFX_ColorRGB>().enabled = false;
                        }
                       
                    }
                // Slot i shows word lvl1wordsNr[i]; e.g. after a shuffle to {2,0,3,1}, slot 0
                // shows the third word of lvl1Words.
                for (int i = 0; i < 4; i++)
                {
                    words[i].GetComponent<ObjectSequence>().CurrentChildIndex = (uint)lvl1wordsNr[i];
                }
            }
            else
            {
                ArrayUtils.randomize(ref lvl2wordsNr);
                
                    if (randNr == 0)
                    {
                        lvls[2].SetActive(true);
                        foreach (Transform child in lvls[2].transform)
                        {
                            child.gameObject.AddComponent<MouseEventSystem>().MouseEvent += this.check;
                            // Round 2 layout 0 may hold children without the color effect; they get
                            // one, since check tints every clicked letter.
                            child.gameObject.GetOrAddComponent<_2dxFX_ColorRGB>().enabled = false;
                        
                        }
                    }
                    else
                    {
                        lvls[3].SetActive(true);
                        foreach (Transform child in lvls[3].transform)
                        {
                            child.gameObject.GetOrAddComponent<MouseEventSystem>().MouseEvent += this.check;
                            child.gameObject.GetComponent<_2dxFX_ColorRGB>().enabled = false;
                        }
                        
                    }

                    for (int i = 0; i < 4; i++)
                    {
                        words[i].GetComponent<ObjectSequence>().CurrentChildIndex = (uint)lvl2wordsNr[i];
                    }
                
            }
        
    }

    /// <summary>
    /// Handles a click on a grid letter. A red letter is first cleared so it can be retried.
    /// Otherwise the letter is tested against every word at position counter, so it is accepted for
    /// whichever word has that name and position next. Letter order is enforced only through
    /// counter, and accepted letters stop receiving clicks.
    /// </summary>
    private void check(GameObject target, MouseEventType type) 
    {
        // Matches only the exact tint set for a wrong letter, which works because the same float
        // literals are assigned below; the green and gray tints fail this test.
        if (type == MouseEventType.MOUSE_DOWN && canClick && target.GetComponent<_2dxFX_ColorRGB>().enabled==true
                && target.GetComponent<_2dxFX_ColorRGB>()._ColorB == -0.2f
                && target.GetComponent<_2dxFX_ColorRGB>()._ColorG == -0.2f
                && target.GetComponent<_2dxFX_ColorRGB>()._ColorR==0.5f)
        {
            target.GetComponent<_2dxFX_ColorRGB>().enabled = false;
            // No life is refunded; the letter just becomes clickable again and costs another life
            // if it is still wrong.
            clickedAlready.Remove(target);
            return;
        }
        if (type == MouseEventType.MOUSE_DOWN && canClick && !clickedAlready.Contains(target))
        {
            bool okWord = false;
            if (lvlNr == 0)
            {
                for (int i = 0; i < lvl1Words.Count; i++)
                {
                    // The length check keeps counter in range for shorter words. Positions are
                    // compared through their default text form, so the match depends on how that
                    // form rounds the coordinates, not on exact float equality.
                    if (lvl1Words[i].Length > counter && lvl1Words[i][counter] == target.name
                           && ((randNr==0 && posLvl1part0[i][counter].ToString()== target.transform.position.ToString())
                                || (randNr==1 && posLvl1part1[i][counter].ToString() == target.transform.position.ToString())))
                    {

                        Debug.Log("ok");
                        okWord = true;
                        sManager.Play(goodFXClip);
                        target.GetComponent<_2dxFX_ColorRGB>().enabled = true;
                        target.GetComponent<_2dxFX_ColorRGB>()._ColorR = -0.2f;
                        target.GetComponent<_2dxFX_ColorRGB>()._ColorG = 0.5f;
                        target.GetComponent<_2dxFX_ColorRGB>()._ColorB = -0.2f;
                        // Unhooked so an accepted letter can't be clicked again for a later word.
                        target.GetComponent<MouseEventSystem>().MouseEvent -= this.check;

                        doneWord.Add(target);
                        sentWord.Add(target.name);
                        counter++;

                        // Example: the first word has six letters, so after its sixth accepted
                        // letter counter is 6 and the word is complete.
                        if (counter == lvl1Words[i].Length)
                        {
                            Debug.Log("end word");
                            sManager.Play(sparkleFXClip);
                            for(int w=0; w<doneWord.Count; w++)
                            {
                                doneWord[w].gameObject.GetComponent<_2dxFX_ColorRGB>()._ColorR = 0.5f;
                                doneWord[w].gameObject.GetComponent<_2dxFX_ColorRGB>()._ColorG = 0.5f;
                                doneWord[w].gameObject.GetComponent<_2dxFX_ColorRGB>()._ColorB = 0.5f;
                            }
                            // Finds which clue slot shows the finished word by comparing joined
                            // strings, e.g. F,L,U,V,I,U gives FLUVIU; if words[2] shows child 0,
                            // allBif[2] is revealed.
                            for (int j = 0; j < words.Length; j++)
                            {
                                if (string.Join(string.Empty, lvl1Words[(int)words[j].GetComponent<ObjectSequence>().CurrentChildIndex]) == string.Join(string.Empty, sentWord.ToArray()))
                                {
                                    allBif[j].SetActive(true);
                                    sentWord = new List<string>();
                                    break;
                                }
                            }
                            doneWord = new List<GameObject>();
                            // The next word starts again from its first letter.
                            counter = 0;
                            wordCount++;
                            if (wordCount == 4)
                            {
                                Debug.Log("end round");
                                canClick = false;
                                reloadGame();
                            }
                        }
                    }
                }
                // A click that matched no word is wrong; counter is left unchanged, so progress on
                // the current word is kept.
                if (!okWord)
                {
                    Debug.Log("nem ok");
                    clickedAlready.Add(target);
                    target.GetComponent<_2dxFX_ColorRGB>().enabled = true;
                    target.GetComponent<_2dxFX_ColorRGB>()._ColorR = 0.5f;
                    target.GetComponent<_2dxFX_ColorRGB>()._ColorG = -0.2f;
                    target.GetComponent<_2dxFX_ColorRGB>()._ColorB = -0.2f;

                    // The returned value is read as lives left; at 0 the game ends with die(0) and
                    // the error sound is skipped.
                    if (lifeHUD.decreaseLifes() == 0)
                    {
                        Debug.Log("end game bad!");
                        this.die(0);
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
                // Round two repeats the same steps with lvl2Words and the posLvl2 tables.
                for (int i = 0; i < lvl2Words.Count; i++)
                {
                    if (lvl2Words[i].Length > counter && lvl2Words[i][counter] == target.name
                            && ((randNr == 0 && posLvl2part0[i][counter].ToString() == target.transform.position.ToString())
                                || (randNr == 1 && posLvl2part1[i][counter].ToString() == target.transform.position.ToString())))
                    {

                        Debug.Log("ok");
                        okWord = true;
                        sManager.Play(goodFXClip);
                        target.GetComponent<_2dxFX_ColorRGB>().enabled = true;
                        target.GetComponent<_2dxFX_ColorRGB>()._ColorR = -0.2f;
                        target.GetComponent<_2dxFX_ColorRGB>()._ColorG = 0.5f;
                        target.GetComponent<_2dxFX_ColorRGB>()._ColorB = -0.2f;
                        target.GetComponent<MouseEventSystem>().MouseEvent -= this.check;
                        doneWord.Add(target);
                        sentWord.Add(target.name);
                        counter++;

                        if (counter == lvl2Words[i].Length)
                        {
                            Debug.Log("end word");
                            sManager.Play(sparkleFXClip);
                            for (int w = 0; w < doneWord.Count; w++)
                            {
                                doneWord[w].gameObject.GetComponent<_2dxFX_ColorRGB>()._ColorR = 0.5f;
                                doneWord[w].gameObject.GetComponent<_2dxFX_ColorRGB>()._ColorG = 0.5f;
                                doneWord[w].gameObject.GetComponent<_2dxFX_ColorRGB>()._ColorB = 0.5f;
                            }
                            for (int j = 0; j < words.Length; j++)
                            {
                                // Slot indices here run 4-7, so 4 is subtracted to index
                                // lvl2Words.
                                if (string.Join(string.Empty, lvl2Words[(int)words[j].GetComponent<ObjectSequence>().CurrentChildIndex - 4]) == string.Join(string.Empty, sentWord.ToArray()))
                                {
                                    allBif[j].SetActive(true);
                                    sentWord = new List<string>();
                                    break;
                                }
                            }
                            doneWord = new List<GameObject>();
                            counter = 0;
                            wordCount++;
                            if (wordCount == 4)
                            {
                                Debug.Log("end round");
                                canClick = false;
                                reloadGame();
                            }
                        }
                    }
                }
                if (!okWord)
                {
                    Debug.Log("nem ok pos");
                    clickedAlready.Add(target);
                    target.GetComponent<_2dxFX_ColorRGB>().enabled = true;
                    target.GetComponent<_2dxFX_ColorRGB>()._ColorR = 0.5f;
                    target.GetComponent<_2dxFX_ColorRGB>()._ColorG = -0.2f;
                    target.GetComponent<_2dxFX_ColorRGB>()._ColorB = -0.2f;
                    if (lifeHUD.decreaseLifes()== 0)
                    {
                        Debug.Log("end game bad!");
                        this.die(0);
                    }
                    else
                    {
                        Debug.Log("bad click");
                        sManager.Play(badFXClip);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Ends a round. It resets the word state and advances lvlNr; after the second round it calls
    /// die(1) and returns, otherwise it schedules fade one second later.
    /// </summary>
    private void reloadGame()
    {
        wordCount = 0;
        counter = 0;
        sentWord = new List<string>();
        doneWord = new List<GameObject>();
        lvlNr++;
        if (lvlNr == 2)
        {
            Debug.Log("end game good");
            this.die(1);
            return;
        }
        Invoke("fade", 1);
           
    }
    /// <summary>
    /// Covers the screen with the white sprite. It fades to opaque over 0.5 s, doGame swaps in the
    /// next round while the screen is covered, and the second tween, delayed 0.5 s, fades the
    /// sprite back out.
    /// </summary>
    private void fade()
    {
        white.gameObject.SetActive(true);
        white.DOFade(1f, 0.5f).OnComplete(() => this.doGame());
        white.DOFade(0f, 0.5f).SetDelay(0.5f);

    }

    #region Update

    void Update()
    {
        
    }

    #endregion //end Update
}

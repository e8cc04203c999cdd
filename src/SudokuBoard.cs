/*
 * Runs one 3×3 number puzzle in which every row and column must add up to target. genBoard fills
 * all nine cells with digits 1 to 9 that meet the sums, hides them, then reveals one whole row or
 * column plus two more cells as clues whose click handlers are removed and backgrounds dimmed. The
 * player selects a blank cell and presses a number button to fill it. Once all nine show digits,
 * checkBoard tints wrong lines and plays a result animation; a bad result costs a life and clears
 * wrong entries, a good one asks SudokuReload for the next board.
 */
using UnityEngine;
using System.Collections;
using EduUtils.Interface;
using EduUtils.GameUtil;
using EduUtils.GameUtil.RandomizerRules;
using EduUtils.Events;
using EduUtils.Visual;
using System.Collections.Generic;
using System;
using EduUtils.Sound;
using EduUtils.Common;
using System.Diagnostics;
using UnityEngine.Events;
using Debug = UnityEngine.Debug;

public class SudokuBoard : MainGameScript {

    public SimpleSpriteGrid grid;
    public GameObject selectedParent;
    public GameObject[] buttons;
    /// <summary>
    /// The sum every row and column must reach; genBoard draws it between 9 and 24.
    /// </summary>
    public int target;
    public Animator face;
    public Animator hand;
    public AudioClip bg;
    public AudioClip goodFX;
    public AudioClip badFX;
    public LifeHUD lifeHUD;
    public AudioClip clickFX;

    public event UnityAction<bool> LevelDone;

    [ReadOnly]
    public bool canClick = true;
    private SoundManager sManager;
    private SoundClip goodFXClip;
    private SoundClip badFXClip;
    private SoundClip bgClip;
    private SoundClip clickFXClip;
    public SudokuReload reference; 



    // Use this for initialization
    void Start() {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        bgClip = sManager.addSound(bg, "BACKGROUND");
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");
        clickFXClip = sManager.addSound(clickFX, "SFX");
        sManager.getLayerByName("BACKGROUND").Volume = 0.126f;
        sManager.Play(bgClip).loop = true;

        // Handlers go on each cell's parent, which stays active while the digit child is hidden;
        // genBoard, called after, removes them from the clue cells so clues cannot be selected.
        foreach (ObjectSequence a in grid)
            a.gameObject.transform.parent.gameObject.GetOrAddComponent<MouseEventSystem>().MouseEvent += numberParentClicked;

        foreach (GameObject g in buttons)
            g.GetOrAddComponent<MouseEventSystem>().MouseEvent += buttonClick;
        genBoard();
    }

    private void buttonClick(GameObject go, MouseEventType type) {
        if (type == MouseEventType.MOUSE_DOWN && selectedParent != null && canClick) {
            sManager.Play(clickFXClip);
            ObjectSequence sq = null;
            foreach (ObjectSequence a in grid)
                if (a.transform.parent.gameObject == selectedParent)
                    sq = a;
            sq.gameObject.SetActive(true);
            // Button order gives the digit: the first button sets 1, the fourth sets 4, matching
            // the digits genBoard stores in CurrentChildIndex.
            sq.CurrentChildIndex = (uint)(Array.IndexOf(buttons, go) + 1);
            // The selection stays on this cell, so another button press replaces its digit until a
            // different cell is picked.
            checkBoard();
        }
    }

    private void checkBoard() {
        // Nothing is judged until all nine cells show a digit; partial boards leave here
        // unchanged.
        if (allActive()) {
            bool good = true;
            // The last filled cell loses its pick tint, so Reset clears it only if a line is wrong.
            DestroyImmediate(selectedParent.GetComponent<_2dxFX_ColorRGB>());
            selectedParent = null;
            for (int i = 0; i < 3; i++) {
                if (addRow(i) != target) {
                    for (int j = 0; j < 3; j++) {
                        // Alpha 1 marks a cell the player filled, since genBoard dims clue
                        // backgrounds to about 0.216; only player cells get the red tint that
                        // Reset later uses to clear them.
                        if (grid[i][j].gameObject.transform.parent.gameObject.GetComponent<SpriteRenderer>().color.a == 1) {
                            _2dxFX_ColorRGB rgb = grid[i][j].gameObject.transform.parent.gameObject.GetOrAddComponent<_2dxFX_ColorRGB>();
                            rgb._ColorR = -0.2f;
                            rgb._ColorB = -1;
                            rgb._ColorG = -1;
                            good = false;
                        }
                    }
                }
            }
            // Columns are checked separately, so a cell in both a wrong row and a wrong column
            // gets the same tint twice.
            for (int j = 0; j < 3; j++) {
                if (addCol(j) != target) {
                    for (int i = 0; i < 3; i++) {
                        if (grid[i][j].gameObject.transform.parent.gameObject.GetComponent<SpriteRenderer>().color.a == 1) {
                            _2dxFX_ColorRGB rgb = grid[i][j].gameObject.transform.parent.gameObject.GetOrAddComponent<_2dxFX_ColorRGB>();
                            rgb._ColorR = -0.2f;
                            rgb._ColorB = -1;
                            rgb._ColorG = -1;
                            good = false;
                        }
                    }
                }
            }
            canClick = false;
            if (good) {
                StartCoroutine(doGoodAnim());
            }
            else {
                StartCoroutine(doBadAnim());
            }
        }
    }

    IEnumerator doBadAnim() {
        face.Play("robo_sad");
        hand.Play("robo_hand_bad");
        yield return new WaitForSeconds(2);
        face.Play("robo_idle");
        hand.Play("robo_hand_idle");

        // When decreaseLifes returns 0 the game ends with canClick left false, so the board stays
        // frozen.
        if (lifeHUD.decreaseLifes() == 0) {
            Debug.Log("end game bad!");
            this.canClick = false;
            this.die(0);
        }
        else {
            Debug.Log("bad click");
            sManager.Play(badFXClip);
            Reset();
        }
    }

    IEnumerator doGoodAnim() {
        face.Play("robo_happy");
        hand.Play("robo_hand_good");
        sManager.Play(goodFXClip);
        yield return new WaitForSeconds(2);
        face.Play("robo_idle");
        hand.Play("robo_hand_idle");

        // With a listener attached, the digits are hidden before the event is raised; RenderLevel
        // then destroys this board's instance and creates the next one.
        if(LevelDone != null) {
            foreach (ObjectSequence a in grid) 
                a.gameObject.SetActive(false);
            LevelDone(true);
        }
        this.reference.RenderLevel();
    }

    /// <summary>
    /// Only cells carrying the red tint from checkBoard are cleared and hidden; correct entries and
    /// clues stay, and the player refills the rest.
    /// </summary>
    private void Reset() {
        foreach (ObjectSequence a in grid) {
            _2dxFX_ColorRGB rgb = a.gameObject.transform.parent.gameObject.GetComponent<_2dxFX_ColorRGB>();
            if (rgb != null) {
                DestroyImmediate(rgb);
                a.gameObject.SetActive(false);
            }
        }
        canClick = true;
    }

    private void genBoard() {
        Stopwatch sw = Stopwatch.StartNew();
        // Draws a target between 9 and 24, a line number 1 to 3, and single digits 1 to 9.
        Randomizer randomTarget = Randomizer.CreateRandomizer<SemiRandom>(9, 24, false);
        Randomizer randomPicked = new Randomizer(1, 3);
        Randomizer singleRandom = Randomizer.CreateRandomizer<SemiRandom>(1, 9);
        target = randomTarget.getRandom();
        int[] collumnRow = new int[3];
        bool ok = false;
        Debug.Log("Target is: " + target);
        // Rows are built one at a time to match target, then the whole grid is redrawn if any
        // column misses it.
        while (!ok) {
            ok = true;
            for (int i = 0; i < 3; i++) {
                bool rowArithmeticDone = false;
                while (!rowArithmeticDone) {
                    rowArithmeticDone = true;
                    int currentTarget = target;
                    for (int j = 0; j < 3; j++) {
                        // The digit just drawn is read back through getLastBlock and subtracted; a
                        // remainder of 0 means the row sums to target. For target 15, draws 2, 7,
                        // 6 leave 0 and the row is kept.
                        collumnRow[j] = singleRandom.getRandom();
                        currentTarget -= singleRandom.randomRule.getLastBlock();
                    }
                    if (currentTarget != 0) 
                        rowArithmeticDone = false;
                    // A row of three equal digits is redrawn even when it sums to target, such as
                    // 5, 5, 5 for 15.
                    if (collumnRow[0] == collumnRow[1] && collumnRow[2] == collumnRow[0])
                        rowArithmeticDone = false;
                }



                for (int j = 0; j < 3; j++)
                    grid[i][j].CurrentChildIndex = (uint)collumnRow[j];
            }
            // Rows already match here, so this in effect tests the three columns; a miss restarts
            // all three rows.
            ok = checkGrid();
        }


        foreach (ObjectSequence s in grid) {
            s.gameObject.SetActive(false);
        }
        // A coin flip reveals a whole row or a whole column; a line draw of 2 picks index 1. Each
        // revealed cell loses its MouseEventSystem, so it cannot be selected.
        if (UnityEngine.Random.value <= 0.5f) {
            randomPicked.getRandom();
            for (int i = 0; i < 3; i++) {
                ObjectSequence next = grid[randomPicked.randomRule.getLastBlock() - 1][i];
                next.gameObject.SetActive(true);
                if (next.gameObject.transform.parent.gameObject.GetComponent<MouseEventSystem>() != null)
                    DestroyImmediate(next.gameObject.transform.parent.gameObject.GetComponent<MouseEventSystem>());
            }
            
        }
        else {
            randomPicked.getRandom();
            for (int i = 0; i < 3; i++) {
                ObjectSequence next = grid[i][randomPicked.randomRule.getLastBlock() - 1];
                next.gameObject.SetActive(true);
                if (next.gameObject.transform.parent.gameObject.GetComponent<MouseEventSystem>() != null)
                    DestroyImmediate(next.gameObject.transform.parent.gameObject.GetComponent<MouseEventSystem>());
            }
            
        }
        int count = 0;
        // Two more clues follow: the first anywhere still hidden, the second hidden and sharing
        // neither row nor column with the first. With row index 2 revealed and a first clue at
        // (0,1), the second can only be (1,0) or (1,2).
        while (count < 2) {
            if (count == 0) {
                GridPoint point = grid.getRandomPoint();
                if (!grid[point.x][point.y].gameObject.activeSelf) {
                    count++;
                    grid[point.x][point.y].gameObject.SetActive(true);
                    DestroyImmediate(grid[point.x][point.y].gameObject.transform.parent.gameObject.GetComponent<MouseEventSystem>());
                }
            }
            else {
                // lastRandomPoint still holds the first clue; after a rejected draw it is
                // restored, so the next comparison is again against the first clue and not the
                // rejected point.
                GridPoint last = grid.lastRandomPoint;
                GridPoint point = grid.getRandomPoint();
                if (!grid[point.x][point.y].gameObject.activeSelf && point.x != last.x && point.y != last.y) {
                    count++;
                    grid[point.x][point.y].gameObject.SetActive(true);
                    DestroyImmediate(grid[point.x][point.y].gameObject.transform.parent.gameObject.GetComponent<MouseEventSystem>());
                }
                else
                    grid.lastRandomPoint = last;
            }
        }

        // Clues are dimmed to alpha about 0.216 and blanks kept at 1; checkBoard relies on this
        // alpha to tell player cells from clues.
        foreach (ObjectSequence s in grid) {
            if (s.gameObject.activeSelf)
                s.gameObject.transform.parent.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.21568628f);
            else
                s.gameObject.transform.parent.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
        }
        Debug.Log(sw.ElapsedMilliseconds);
    }

    private bool checkGrid() {
        for (int j = 0; j < 3; j++) {
            if (addCol(j) != target)
                return false;
        }
        for (int i = 0; i < 3; i++) {
            if (addRow(i) != target)
                return false;
        }
        return true;
    }

    private bool allActive() {
        foreach (ObjectSequence a in grid) {
            if (!a.gameObject.activeSelf)
                return false;
        }
        return true;
    }

    /// <summary>
    /// Hidden cells add nothing, so a row with blanks sums short of target.
    /// </summary>
    private int addRow(int i) {
        int value = 0;
        for (int j = 0; j < 3; j++)
            if (grid[i][j].gameObject.activeSelf)
                value += (int)grid[i][j].CurrentChildIndex;
        return value;
    }

    private int getAciveCountInRow(int i) {
        int value = 0;
        for (int j = 0; j < 3; j++)
            if (grid[i][j].gameObject.activeSelf)
                value += 1;
        return value;
    }
    private int getAciveCountInCol(int j) {
        int value = 0;
        for (int i = 0; i < 3; i++)
            if (grid[i][j].gameObject.activeSelf)
                value += 1;
        return value;
    }

    private int addCol(int j) {
        int value = 0;
        for (int i = 0; i < 3; i++)
            if (grid[i][j].gameObject.activeSelf)
                value += (int)grid[i][j].CurrentChildIndex;
        return value;
    }

    private bool allNumbersFilled() {
        foreach (ObjectSequence a in grid) {
            if (!a.gameObject.activeSelf)
                return false;
        }
        return true;
    }

    /// <summary>
    /// Clicking a blank tints it green and hides its digit, so picking a filled cell erases its
    /// number until a button is pressed; clicking the selected cell again only removes the tint and
    /// clears the selection. The previous selection's tint is removed first.
    /// </summary>
    private void numberParentClicked(GameObject target, MouseEventType type) {
        if (type == MouseEventType.MOUSE_DOWN && canClick) {
            sManager.Play(clickFXClip);
            if (selectedParent != null) {
                _2dxFX_ColorRGB rgb = selectedParent.GetComponent<_2dxFX_ColorRGB>();
                if (rgb != null)
                    DestroyImmediate(rgb);
            }

            if (target != selectedParent) {
                selectedParent = target;
                _2dxFX_ColorRGB rgb = selectedParent.AddComponent<_2dxFX_ColorRGB>();
                rgb._ColorR = -1;
                rgb._ColorB = -1;
                rgb._ColorG = -0.2f;
                ObjectSequence sq = null;
                foreach (ObjectSequence a in grid)
                    if (a.transform.parent.gameObject == selectedParent)
                        sq = a;
                sq.gameObject.SetActive(false);
            }
            else
                selectedParent = null;
        }
    }
}

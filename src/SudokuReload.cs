/*
 * Shows a series of puzzle boards: each RenderLevel destroys the current copy and instantiates a
 * fresh one from the level template, listening to its LevelDone. Start renders the first, each
 * solved board calls RenderLevel again, and the fourth call ends the game with die(1), so three
 * solved boards win.
 */
using UnityEngine;
using EduUtils.Interface;
using UnityEngine.Events;

public class SudokuReload : MainGameScript {

    [ReadOnly]
    public GameObject currentLevel;
    public SudokuBoard level;
    public int counter = 0;

    // Use this for initialization
    void Start() {
        RenderLevel();
    }

    public void RenderLevel() {
        if (currentLevel != null)
            Destroy(currentLevel);
        counter++;
        Debug.Log(counter);
        if (counter == 4)
            this.die(1);
        else {
            this.currentLevel = Instantiate(this.level.gameObject);
            currentLevel.SetActive(true);
            currentLevel.GetComponent<SudokuBoard>().LevelDone += HandleLevelDone;
        }

    }
    private void HandleLevelDone(bool solved) {
    }

    // Update is called once per frame
    void Update() {

    }
}

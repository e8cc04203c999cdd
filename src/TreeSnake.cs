using UnityEngine;
using EduUtils.Games.Snake;
using System;
using EduUtils.Visual;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Sound;

/// <summary>
/// Eating an item plants a tree in its cell; ten items win, and each crash costs a life and
/// restarts the board.
/// </summary>
public class TreeSnake : Snake
{

    //fa rajzolása
    public SnakeBlock treePrefab;
    public GameObject wrongPoofPrefab;


    public AudioClip badFX;
    public AudioClip bg;
    public LifeHUD lifeHUD;
    public AudioClip goodFX;
    public int counter;


    private SoundManager sManager;
    private SoundClip goodFXClip;
    private SoundClip badFXClip;
    private SoundClip bgClip;


    protected override void Start()
    {
        base.Start();
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        bgClip = sManager.addSound(bg, "BACKGROUND");
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");

        sManager.getLayerByName("BACKGROUND").Volume = 12.6f / 100.0f;
        sManager.Play(bgClip).loop = true;
    }




    //ha találat és az eatable a block, akkor a helyére fát ültetünk, majd az alap kezelés törli a listából, hozzáad egy testet és új blockot generál
    //ha nem fa, akkor meghivjuka a hithwall-t
    protected override void Hit(SnakeBlock obstacle)
    {
        if (obstacle.eatable)
        {
            //bit position-jét elmentjuk egy tmp változóba
            GridPoint checkPosition = obstacle.position;

            //fa létrehozása
            SnakeBlock block = UnityEngine.Object.Instantiate(treePrefab);
            // The tree takes the eaten item's cell and stays in blocks as a non-eatable obstacle
            // until resetGame clears it.
            block.position = checkPosition;
            blocks.Add(block);
            block.gameObject.SetActive(true);
            sManager.Play(goodFXClip);

            counter++;
            // Returns before base.Hit, so no new item or body segment is added after the win.
            if (counter == 10)
            {
                Debug.Log("end game good");
               die(1);
                isDead = true;
                return;
            }
        }
        base.Hit(obstacle);
    }

    //wall eltalálása esetén meghivódik
    protected override void HitWall()
    {
        // Sets isDead first, which stops Update while the poof particle plays.
        base.HitWall();
        UnityEngine.GameObject wrongPoof = UnityEngine.Object.Instantiate(wrongPoofPrefab, snake[0].transform.position, new Quaternion());

        // Losing the life and resetting wait until the particle system reports that it is done.
        wrongPoof.GetComponent<ParticleSystemCleaner>().ParticleSystemDone += this.endGame;

        
        Debug.Log ("hit");
        
    }


    //ha ez az utolso életed, akkor jatek vége
    private void endGame(ParticleSystemEvent target)
    {

        if (lifeHUD.decreaseLifes() == 0)
        {
            Debug.Log("end game bad!");

            die(0);
        }
        else
        {
            Debug.Log("bad click");
            sManager.Play(badFXClip);
            resetGame();
        }
    }

}

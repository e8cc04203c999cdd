/*
 * Runs a garbage-clearing round. Every 3 seconds a random piece of garbage falls from the top over
 * 12 seconds, and a piece that reaches the bottom costs a life. Every 8 seconds a bug or a large
 * animal crosses the screen over 13 seconds and is destroyed on arrival. A bomb instance is
 * spawned at start and given a BombCheck. Hits are handled elsewhere: TouchDetect raises counter,
 * and Update declares the win through die(1) once counter reaches 15. Running out of lives calls
 * die(0).
 */
using DG.Tweening;
using EduUtils.Characters;
using EduUtils.Common;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Visual;
using UnityEngine;


public class Garbage : MainGameScript
{
    public bool canClick = true;
    
    public GameObject bombPref;
    public GameObject bombRadar;
    public GameObject animals;
    public GameObject bugz;
    public GameObject garbages;
    /// <summary>
    /// Raised by TouchDetect each time a "Deseu" piece is destroyed. Update reads it for the win
    /// condition.
    /// </summary>
    public int counter;
    
    public AudioClip bg;
    public AudioClip badFX;

    private Randomizer garbFrRand = new Randomizer(0, 9);
    private int garbFr;

    /// <summary>
    /// Divided by 100 in garbageAdd to turn the integer into a world x, so 250 becomes 2.5.
    /// </summary>
    private Randomizer posXRand = new Randomizer(-667, 832);
    private int posX;

    private Randomizer sideRand = new Randomizer(0, 1);
    
    private Randomizer bigOrSmallAnimRand = new Randomizer(0, 1);

    /// <summary>
    /// These are the bugs' upper and lower lanes in hundredths of a unit, about 1.5 to 3.3 and
    /// -4.36 to -2.53 after dividing by 100.
    /// </summary>
    private Randomizer fentiRand = new Randomizer(150, 330);
    private Randomizer lentiRand = new Randomizer(-436, -253);

    public LifeHUD lifeHUD;

    private bool isEnd;    

    private SoundManager sManager;
    private SoundClip badFXClip;
    private SoundClip bgClip;
    
    void Start()
    {
        
        // Sounds are registered on the SoundManager instance after reset, and the background layer
        // is turned down before the looping music starts.
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        bgClip = sManager.addSound(bg, "BACKGROUND");
        badFXClip = sManager.addSound(badFX, "SFX");
        sManager.getLayerByName("BACKGROUND").Volume = 0.126f;
        sManager.Play(bgClip).loop = true;

        GameObject bMarine = Instantiate(bombPref);
        bMarine.transform.position = new Vector3(-8.98f, 4.69f, 0);
        
        bMarine.GetOrAddComponent<BombCheck>();
        
        
        // A first delay of 0 makes both spawners fire right away, then every 8 and 3 seconds until
        // CancelInvoke.
        InvokeRepeating("animalsAdd", 0, 8);
        InvokeRepeating("garbageAdd", 0, 3);
        
        
    }

    void animalsAdd()
    {
        
        Randomizer animRand = new Randomizer(0, 3);
        int animID = animRand.getRandom();
        
        Randomizer upDownRand = new Randomizer(0, 1);
        int upOrDown = upDownRand.getRandom();

        int side = sideRand.getRandom(true);
        int bigOrSmall = bigOrSmallAnimRand.getRandom(true);
        
        
        
        // Side 0 starts the creature at the left edge (x -11, or -11.5 for large animals) and
        // moves it right. The else branch mirrors this from the right.
        if (side == 0)
        {
            if (bigOrSmall == 0)
            {
                GameObject bogar = Instantiate(bugz);
                bogar.transform.rotation = new Quaternion(0, 180, 0, 0);
                // Sets the spawned object's ObjectSequence CurrentChildIndex to the random animID.
                bogar.gameObject.GetComponent<ObjectSequence>().CurrentChildIndex = (uint)animID;

                if (upOrDown == 0)
                {
                    float posUP = fentiRand.getRandom()/100f;
                    bogar.transform.position = new Vector3(-11, posUP, 0);
                    
                    // The tween is linear, 13 seconds long and keeps a fixed y. Its completion
                    // callback destroys the creature, so creatures that are not hit remove
                    // themselves.
                    bogar.transform.DOMove(new Vector3(11, posUP, 0), 13, false).SetEase(Ease.Linear).OnComplete(
                        () =>
                        {
                            animKill(bogar);
                        });

                }
                else
                {
                    float posLW = lentiRand.getRandom()/100f;
                    
                    bogar.transform.position = new Vector3(-11, posLW, 0);
                    
                    bogar.transform.DOMove(new Vector3(11, posLW, 0), 13, false).SetEase(Ease.Linear).OnComplete(
                        () =>
                        {
                            animKill(bogar);
                        });
                    
                }
                
                
            }

            else
            {
                GameObject allat = Instantiate(animals);
                allat.transform.rotation = new Quaternion(0, 180, 0, 0);
                allat.gameObject.GetComponent<ObjectSequence>().CurrentChildIndex = (uint)animID;

                // Large animals always cross at y 1.56, while bugs take a random upper or lower
                // lane.
                allat.transform.position = new Vector3(-11.5f, 1.56f, 0);
                
                allat.transform.DOMove(new Vector3(11.5f, 1.56f, 0), 13, false).SetEase(Ease.Linear).OnComplete(
                    () =>
                    {
                        animKill(allat);
                    });
                
            }
            
            
            

        }

        else 
        {
            if(bigOrSmall == 0)
            {
                GameObject bogar = Instantiate(bugz);
                bogar.transform.rotation = new Quaternion(0, 0, 0, 0);
                bogar.gameObject.GetComponent<ObjectSequence>().CurrentChildIndex = (uint)animID;

                if (upOrDown == 0)
                {
                    float posUP = fentiRand.getRandom()/100f;
                    bogar.transform.position = new Vector3(11, posUP, 0);
                    
                    bogar.transform.DOMove(new Vector3(-11, posUP, 0), 13, false).SetEase(Ease.Linear).OnComplete(
                        () =>
                        {
                            animKill(bogar);
                        });
                }
                else
                {
                    float posLW = lentiRand.getRandom()/100f;
                    bogar.transform.position = new Vector3(11, posLW, 0);
                   
                    bogar.transform.DOMove(new Vector3(-11, posLW, 0), 13, false).SetEase(Ease.Linear).OnComplete(
                        () =>
                        {
                            animKill(bogar);
                        });
                    
                }
                
                
               
            }
            
            else
            {
                GameObject allat = Instantiate(animals);
                allat.transform.rotation = new Quaternion(0, 0, 0, 0);
                allat.gameObject.GetComponent<ObjectSequence>().CurrentChildIndex = (uint)animID;
                allat.transform.position = new Vector3(11.5f, 1.56f, 0);
                
              
                allat.transform.DOMove(new Vector3(-11.5f, 1.56f, 0), 13, false).SetEase(Ease.Linear).OnComplete(
                    () =>
                    {
                        animKill(allat);
                    });
                
                
            }
          
           
           
        }
        
    
    }

    void animKill(GameObject curAnim)
    {
        Destroy(curAnim);
    }

    void garbageAdd()
    { 
        garbFr = garbFrRand.getRandom(true);
        
        GameObject deseu = Instantiate(garbages);
        // Sets the garbage's ObjectSequence CurrentChildIndex to the random garbFr.
        deseu.GetComponent<ObjectSequence>().CurrentChildIndex = (uint)garbFr;
        
        posX = posXRand.getRandom();
        float posFloat = posX/100f;
        
        deseu.transform.position = new Vector3(posFloat, 6.4f, 0);

       // When the fall finishes, badEnd runs. A piece destroyed earlier by TouchDetect never
       // reaches this callback.
       deseu.transform.DOMove(new Vector3(posFloat, -6.0f, 0), 12, false).SetEase(Ease.Linear).OnComplete(
            () =>
            {
                badEnd(deseu);
            });
        
        
    }

    void badEnd(GameObject curGarb)
    {
        // When the last life is lost, the game ends and the piece is left in place. Otherwise the
        // bad sound plays and the piece is removed.
        if (lifeHUD.decreaseLifes() == 0)
        {
            Debug.Log("end game bad!");
            die(0);
        }
        else
        {
            Debug.Log("bad click");
            sManager.Play(badFXClip);
            Destroy(curGarb);
        }
    }

    void Update()
    {
         // The win fires on the frame the count reaches 15 or more (one blast can take two
         // pieces). CancelInvoke stops both spawn timers first.
         if (counter >= 15 && !isEnd)
         {
            Debug.Log("endGameGood");
            CancelInvoke();
            canClick = false;
            // isEnd makes sure die(1) runs only once, even though counter stays at 15 or more.
            // Pieces already falling keep their tweens.
            isEnd = true;
            
            die(1);
         }
        
    }
}

/*
 * Handles the blast trigger. When a bug or one of the named animals enters it, that creature gets
 * a punch-scale effect, its collider is turned off and a life is taken from the Garbage script's
 * LifeHUD. Running out of lives ends the game with die(0). A "Deseu" object instead has its tweens
 * killed and is destroyed, along with its parent, and adds one to Garbage.counter. The Garbage
 * script is found on the scene object named "SCRIPT".
 */
using System;
using DG.Tweening;
using EduUtils.Interface;
using EduUtils.Sound;
using UnityEngine;

public class TouchDetect : MainGameScript
{ 
    public AudioClip badFX;
    
    private SoundClip badFXClip;
    private SoundManager sManager;
    
    
    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        badFXClip = sManager.addSound(badFX, "SFX");
        
        
    }
    
    void OnTriggerEnter2D(Collider2D other)
    {
        
        // Targets are sorted by substrings of the object's name, checked in this order. A name
        // matching several groups is handled by the first group it matches.
        if(other.gameObject.name.Contains("bug"))
        {
            
            Debug.Log("bogar boom");
            // The scale is reset before the punch so it starts from 1. The collider is turned off
            // so the same creature can take only one life.
            other.transform.localScale = new Vector3(1f, 1f, 0);
            other.gameObject.GetComponent<Collider2D>().enabled = false;
            other.transform.DOPunchScale(new Vector3(0.9f, 0.9f, 0f), 0.6f, 15, 1f).OnComplete(
                () =>
                {
                    backTheScale(other.gameObject);
                });
            
            
            // Looks up the object named "SCRIPT" on every hit. It must exist and carry Garbage, or
            // this line throws.
            if (GameObject.Find("SCRIPT").GetComponent<Garbage>().lifeHUD.decreaseLifes() == 0)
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
        else if (other.name.Contains("ursul") || other.name.Contains("lup") || other.name.Contains("arici") ||
                 other.name.Contains("vulpe"))
        {
            
            Debug.Log("allat boom");
            other.transform.localScale = new Vector3(1f, 1f, 0);
            other.gameObject.GetComponent<Collider2D>().enabled = false;
            // Animals get a smaller punch (0.2) than bugs (0.9). Otherwise the two branches behave
            // the same.
            other.transform.DOPunchScale(new Vector3(0.2f, 0.2f, 0f), 0.6f, 15, 1f).OnComplete(
                () =>
                {
                    backTheScale(other.gameObject);
                });
            
            
            if (GameObject.Find("SCRIPT").GetComponent<Garbage>().lifeHUD.decreaseLifes() == 0)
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
        else if (other.gameObject.name.Contains("Deseu"))
        {
            
            DOTween.Kill(other.gameObject);
            // Destroys the collider's parent as well as its own object. A collider with no parent
            // would throw here.
            Destroy(other.transform.parent.gameObject);
            Destroy(other.gameObject);
            Debug.Log("szemet boom");
            GameObject.Find("SCRIPT").GetComponent<Garbage>().counter += 1;
        }
    }

    void backTheScale(GameObject target)
    {
        target.transform.localScale = new Vector3(1f, 1f, 0);
    }

    void Update()
    {
        
    }
}

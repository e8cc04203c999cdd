/*
 * Shows this sprite only while some 2D trigger overlaps it. When the overlapping object's name
 * contains Plasma, a ghost effect and the "down" sound play, then the parent's tweens are killed
 * and the parent is destroyed.
 */
using UnityEngine;
using EduUtils.Sound;
using DG.Tweening;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Interface;


public class WormVisibility : MonoBehaviour
{
    public GameObject ghostEffect;
    public AudioClip deadWormFX;
    public GameObject reference;
    private SoundManager sManager;
    private SoundClip deadWormFXClip;
    // Use this for initialization
    void Start()
    {
        gameObject.GetComponent<SpriteRenderer>().enabled = false;
    }

    void OnTriggerStay2D(Collider2D other)
    {
		gameObject.GetComponent<SpriteRenderer>().enabled = true;
        if (other.gameObject.name.Contains("Plasma"))
        {
            GameObject ghost = Instantiate(ghostEffect);
            ghost.transform.position = this.transform.position;
            SoundManager.getInstance().getLayerByName("SFX").getSoundByName("down").Play();
            // Killing the tweens first keeps the parent's move from completing, so its OnComplete
            // callback does not run.
            transform.parent.gameObject.transform.DOKill();
            Destroy(transform.parent.gameObject);
            Debug.Log ("destroyed");
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        gameObject.GetComponent<SpriteRenderer>().enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
    }
}

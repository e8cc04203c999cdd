/*
 * Lets the player pick up this bomb with one click, carry it under the cursor with a radius
 * marker, and drop it with a second click. Once dropped, it explodes 2.5 seconds later and spawns
 * a fresh bomb at the start spot. MainCarrot.canClick, read from the object in script, gates both
 * clicking and following. isFollowing is the state that takeIt and Update share.
 */
using UnityEngine;
using EduUtils.Events;
using EduUtils.Sound;


public class Bomb : MonoBehaviour
{
    public Camera cam;
    public GameObject radius;
    public GameObject bomb;
    public GameObject boomEffect;
    public GameObject countDownEffect;
    public AudioClip boomFX;
    public GameObject script;
    private bool isFollowing;
    private GameObject circle;
    private GameObject countDown;
    private SoundClip boomFXClip;
    private SoundManager sManager;

    // Use this for initialization
    void Start()
    {
        cam = Camera.main;
        // Every mouse event on this bomb goes to takeIt; the handler is removed once the bomb is
        // dropped, so a placed bomb ignores further clicks.
        gameObject.GetOrAddComponent<MouseEventSystem>().MouseEvent += takeIt;
        gameObject.GetComponent<_2dxFX_Outline>().enabled = false;
    }

    void init()
    {
        circle = Instantiate(radius);
    }

    void takeIt (GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.MOUSE_DOWN && script.GetComponent<MainCarrot>().canClick)
        {
            if (!isFollowing)
            {
                // First click: the radius marker is created here, and Update keeps it on the bomb
                // while it follows the cursor.
                circle = Instantiate(radius);
                isFollowing = true;
                gameObject.GetComponent<_2dxFX_Outline>().enabled = true;
            }
            else if(target.transform.position.y< 3.8f)
            {
                isFollowing = false;
                target.GetComponent<MouseEventSystem>().MouseEvent -= takeIt;
                // The cursor is converted to world space and z is then forced to 0, so the bomb
                // lies in the 2D plane.
                gameObject.transform.position = cam.ScreenToWorldPoint(Input.mousePosition);
                gameObject.transform.position = new Vector3 (gameObject.transform.position.x, gameObject.transform.position.y, 0);
                circle.transform.position = gameObject.transform.position;
                countDown = Instantiate(countDownEffect);
                countDown.transform.position = this.transform.position;
                // boomBomb runs by name after 2.5 s; it destroys countDown and circle, so both
                // must still be set then.
                Invoke("boomBomb", 2.5f);
            }
          
        }
    }

    public void boomBomb()
    {
        GameObject instantiateBoom = Instantiate(boomEffect);
        instantiateBoom.transform.position = this.transform.position;
        SoundManager.getInstance().getLayerByName("SFX").getSoundByName("smoke_bomb").Play();
        GameObject inst = Instantiate(bomb);
        // The replacement appears at (-8.45, 4.72, 0), the same point MainCarrot uses for the
        // first bomb, and starts idle.
        inst.transform.position = new Vector3(-8.45f, 4.72f,0);
        inst.GetComponent<Bomb>().isFollowing = false;
        Destroy(countDown);
        DestroyImmediate(circle.gameObject);
        DestroyImmediate(this.gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        if (isFollowing && script.GetComponent<MainCarrot>().canClick)
        {
            gameObject.transform.position = cam.ScreenToWorldPoint(Input.mousePosition);
            gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, 0);
            circle.transform.position = gameObject.transform.position; 
        }
           
    }

  }

using UnityEngine;
using EduUtils.Common;
using EduUtils.GameUtil;
using EduUtils.Visual;
using EduUtils.Sound;
using EduUtils.Interface;
using EduUtils.Events;

/// <summary>
/// This is the central class that controls the Lifting Mechanic Game
/// </summary>
public class MainWoodLifter : MainGameScript
{
	#region SerializeFields
	public GameObject[] levels;
	public int currentLevelIndex;
	public GameObject currentLevel;
	public ColliderEventSystem mainBubble;
	public TweenCallbackHelper currentCloud;
	public AudioClip bg;
	public AudioClip goodFX;
	public GameObject resetBtn;
	public int countTheBaloons;
	#endregion //end Serialize Fields
	private SoundManager sManager;
	private SoundClip goodFXClip;
	private SoundClip bgClip;
	#region Start
	/// <summary>
	/// Starts the music, hooks the reset button and loads the first level.
	/// </summary>
	private void Start()
	{
		SoundManager.reset();
		sManager = SoundManager.getInstance();
		bgClip = sManager.addSound(bg, "BACKGROUND");
		goodFXClip = sManager.addSound(goodFX, "SFX");
		sManager.getLayerByName ("BACKGROUND").Volume = 0.126f;
		sManager.Play(bgClip).loop = true;
		this.resetBtn.GetOrAddComponent<MouseEventSystem>().MouseEvent += this.resetGame;
		this.activateLevel();
	}
	#endregion //end Start

	private void resetGame(GameObject target, MouseEventType type)
	{
		if(type == MouseEventType.MOUSE_DOWN)
		this.activateLevel();
	}
	#region activateLevel

	/// <summary>
	/// Loads the current level from scratch and hooks up the handlers
	/// for the cloud reaching the bubble
	/// </summary>
	private void activateLevel()
	{
		// If current Level is created we need to Start From Scratch
		if (this.currentLevel != null)
		{
			this.currentLevel.SetActive(false);			
			this.mainBubble.TriggerEntered -= this.mainBubbleTriggerEnter;
			this.currentCloud.TweenEventGameObject -= levelDone;
			GameObject.Destroy (this.currentLevel);
			// The balloons are destroyed with the old level, so the count starts from zero.
			countTheBaloons = 0;
		}

		// Past the last level the game ends as won.
		if (this.currentLevelIndex >= this.levels.Length)
		{
			Debug.Log("End game good!");
			this.die(1);
			return;
		}

		//Instantiate the new Level
		this.currentLevel = GameObject.Instantiate(this.levels[this.currentLevelIndex]);
		this.currentLevel.SetActive(true);
		// Hides the template so only the copy is shown.
		this.levels[this.currentLevelIndex].SetActive(false);


		// Gather the Handlers for Level completetion
		this.mainBubble = this.currentLevel.GetComponentInChildren<ColliderEventSystem>();
		this.currentCloud = this.currentLevel.GetComponentInChildren<TweenCallbackHelper>();
		this.currentCloud.TweenEventGameObject += this.levelDone;
		this.mainBubble.TriggerEntered += this.mainBubbleTriggerEnter;
	}
	#endregion //end activateLevel

	/// <summary>
	/// Called when the cloud's tween ends, after the bubble trigger; moves to the next level.
	/// </summary>
	private void levelDone(GameObject argumeny)
	{
		this.currentLevelIndex++;
		this.activateLevel();
	}

	private void mainBubbleTriggerEnter(ColliderEventSystem trigger, Collider2D other)
	{
		// Only the cloud entering the bubble counts; balloons and wood are ignored.
		if (other.gameObject != this.currentCloud.gameObject)
			return;

		Rigidbody2D[] physBodies =  this.currentLevel.GetComponentsInChildren<Rigidbody2D>();
		// Freezes all physics so nothing moves the cloud while it plays its animation.
		foreach (var body in physBodies)
			body.isKinematic = true;

		// Disabling the collider keeps the trigger from firing again.
		this.currentCloud.gameObject.GetComponent<PolygonCollider2D>().enabled = false;
		this.currentCloud.gameObject.GetComponent<Animator>().Play("nor_fulgera");
		sManager.Play (goodFXClip);
	}

	#region Update
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.R))
			this.activateLevel();
	}
	#endregion //end Update
}

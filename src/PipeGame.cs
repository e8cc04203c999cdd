/*
 * Runs a pipe-turning puzzle on a grid of ObjectSequence cells whose children are pipe shapes.
 * Start gives each cell a random shape and a click handler that cycles it. Every frame until the
 * game ends, checkPipes finds which end of the pipe at GridStart touches startCollider. It then
 * follows each pipe's other end to the next pipe it overlaps and repaints pipes on that chain with
 * full sprites and all others with empty ones. When the chain's last output overlaps endCollider,
 * it plays the win animation and calls die(1).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Visual;
using UnityEngine;

public class PipeGame : MainGameScript
{
	public GridRep grid;
	public BoxCollider2D startCollider, endCollider;
	public GridPoint GridStart;
	public Sprite[] emptySprites;
	public Sprite[] fullSprites;
	public int maxPipes;
	public Animator face;
	public AudioClip bg;
	public AudioClip clickFX;
	public AudioClip endFX;
	
	[ReadOnly]
	public bool gameEnded;
	public bool needToCheckPipes;
	
	bool canClick = true;
	
	private ObjectSequence[] allPipeParents;
	
	private SoundManager sManager;
	private SoundClip clickFXClip;
	private SoundClip endFXClip;
	private SoundClip bgClip;

	void Start ()
	{		
		SoundManager.reset();
		sManager = SoundManager.getInstance();
		bgClip = sManager.addSound(bg, "BACKGROUND");
		clickFXClip = sManager.addSound(clickFX, "SFX");
		endFXClip = sManager.addSound(endFX, "SFX");
		sManager.getLayerByName("BACKGROUND").Volume = 0.126f;
		sManager.Play(bgClip).loop = true;
		
		// Values from the randomizer start at 1, so subtracting 1 turns them into child indices
		// from 0 up to maxPipes-1.
		Randomizer rand = Randomizer.CreateRandomizer<RandomizerRules.SemiRandom>(1, maxPipes);
		allPipeParents = grid.gameObject.GetComponentsInChildren<ObjectSequence>();
		foreach (var seq in allPipeParents)
		{
			seq.gameObject.GetOrAddComponent<MouseEventSystem>().MouseEvent += handlePipeClick;
			seq.CurrentChildIndex = (uint)(rand.getRandom() - 1);
		}
	}
	
	void handlePipeClick (GameObject target, MouseEventType type)
	{
		if (type == MouseEventType.CLICK && canClick)
		{
			sManager.Play(clickFXClip);
			// Cycles through the shapes and wraps to 0 after the last one, index maxPipes-1.
			if(target.GetComponent<ObjectSequence>().CurrentChildIndex == maxPipes - 1)
			{
				target.GetComponent<ObjectSequence>().CurrentChildIndex = 0;
			}
			else
			{
				target.GetComponent<ObjectSequence>().CurrentChildIndex ++;
			}
			needToCheckPipes = true;
		}
	}

	void checkPipes ()
	{
		// grid is indexed by GridStart.x and then GridStart.y, and the shown child of that cell
		// must carry a Pipe component.
		Pipe startPipe = grid [GridStart.x] [GridStart.y].GetComponent<ObjectSequence> ().CurrentChild.GetComponent<Pipe> ();
		
		if (startCollider.bounds.Intersects (startPipe.colliders [0].bounds) || startCollider.bounds.Intersects (startPipe.colliders [1].bounds)) 
		{
			// If both ends touch startCollider, end 1 is taken as the input.
			if(startCollider.bounds.Intersects (startPipe.colliders [1].bounds))
			{
				startPipe.inputIndex = 1;
			}
			else
			{
				startPipe.inputIndex = 0;
			}
			
			List<Pipe> connectedPipes = getConnectedPipes (startPipe);
			if (connectedPipes.Count > 0) 
			{
				// Sprites are picked by shape index, so emptySprites and fullSprites each need an
				// entry for every index up to maxPipes-1.
				foreach (ObjectSequence seq in allPipeParents) {
					Pipe p = seq.CurrentChild.GetComponent<Pipe> ();
					if (connectedPipes.Contains (p))
						p.gameObject.GetComponent<SpriteRenderer> ().sprite = fullSprites [seq.CurrentChildIndex];
					else
						p.gameObject.GetComponent<SpriteRenderer> ().sprite = emptySprites [seq.CurrentChildIndex];
				}

				// check &show winner

				BoxCollider2D lastOutputCollider = getOutputCollider(connectedPipes[connectedPipes.Count -1]);
				
				// Every pipe in the chain had inputIndex set on the way, so getOutputCollider does
				// not reach its exception here.
				if (lastOutputCollider.bounds.Intersects(endCollider.bounds))
				{
					StartCoroutine( showGoodAnimation());
					// Setting gameEnded stops Update from running checkPipes, so the coroutine
					// starts only once.
					gameEnded = true;
				}
			}
		}
	}
	
	IEnumerator showGoodAnimation ()
	{
		face.Play("good_robo");
		sManager.Play(endFXClip);
		// Clicks stop at once, and die(1) follows after two seconds.
		canClick = false;
		yield return new WaitForSeconds(2);
		Debug.Log("End game good!");
		die(1);
	}
	
	private List<Pipe> getConnectedPipes (Pipe firstPipe)
	{
		// The result always starts with firstPipe, so it is never empty.
		List<Pipe> finalRet = new List<Pipe> ();
		List<Pipe> allPipesInArray = new List<Pipe> ();
		finalRet.Add (firstPipe);
		foreach (ObjectSequence seq in allPipeParents) {
			allPipesInArray.Add (seq.CurrentChild.GetComponent<Pipe> ());
		}
		Pipe currentPipe = firstPipe;
		
		// Follows outputs to inputs from pipe to pipe, calling getConnectedPipe twice per step, and
		// stops when a closed loop comes back to a pipe already traced.
		while (getConnectedPipe(currentPipe, allPipesInArray) != null) {
			currentPipe = getConnectedPipe (currentPipe, allPipesInArray);
			if (finalRet.Contains (currentPipe))
				break;
			finalRet.Add (currentPipe);
		}
		return finalRet;
	}
	
	Pipe getConnectedPipe (Pipe currentPipe, List<Pipe> allPipes)
	{
		// The first pipe in allPipes whose end overlaps this output is taken, and that end becomes
		// its input, with end 1 preferred when both overlap.
		BoxCollider2D c = getOutputCollider (currentPipe);
		foreach (Pipe pipe in allPipes) {
			if (pipe != currentPipe) {
				if (c.bounds.Intersects (pipe.colliders [0].bounds) || c.bounds.Intersects (pipe.colliders [1].bounds)) {
					if (c.bounds.Intersects (pipe.colliders [1].bounds))
						pipe.inputIndex = 1;
					else
						pipe.inputIndex = 0;
					return pipe;
				}
			}
		}
		return null;
	}
	
	BoxCollider2D getOutputCollider (Pipe currentPipe)
	{
		// The end that is not the input is the output, so inputIndex 0 returns colliders[1]. The
		// input end is also made a trigger and the output end is set back to a solid collider.
		if (currentPipe.inputIndex == 0) {
			currentPipe.colliders [0].isTrigger = true;
			currentPipe.colliders [1].isTrigger = false;
			
			return currentPipe.colliders [1];
		}
		if (currentPipe.inputIndex == 1) {
			currentPipe.colliders [1].isTrigger = true;
			currentPipe.colliders [0].isTrigger = false;
			
			return currentPipe.colliders [0];
		}
		// Reached when inputIndex is still -1 or holds any value other than 0 or 1.
		throw new Exception ("No input yet!");
	}

	
	void Update()
	{
		if(!gameEnded)
		{
			checkPipes();
		}
	}
}

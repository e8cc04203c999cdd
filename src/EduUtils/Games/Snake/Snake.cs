using UnityEngine;
using EduUtils.Events;
using EduUtils.GameUtil;
using System;
using System.Collections.Generic;
using EduUtils.Interface;

namespace EduUtils.Games.Snake{

/// <summary>
/// Grid snake game: the head moves one cell every moveSpeedInSeconds, and any occupied cell blocks
/// movement unless it holds an eatable block.
/// </summary>
public class Snake : MainGameScript {
	public SnakeMobileInputButton[] mobileInputIndicators;

	public enum BlockGeneratioModes{
		ONE_BY_ONE,
		INTERVAL
	}
	
	public List<SnakeElement> snake = new List<SnakeElement>();

	public List<SnakeBlock> blocksToGenerate = new List<SnakeBlock>();
	public BlockGeneratioModes blockGenerationMode;
	public float blockGenerationInterval;

	public List<SnakeBlock> blocks = new List<SnakeBlock>();

	public float moveSpeedInSeconds;

	public GridRep grid;

	public SnakeElement snakeBodyPrefab;

	public GridPoint direction = new GridPoint(0,1);

	public GridPoint startPosition;
	public int startElementCount;

	public bool isDead;
	private float lastMove;

	private Randomizer blockRandom;
	private GridPoint inputDirection;


    protected virtual void Start() {
        foreach (SnakeMobileInputButton buttonIndicator in mobileInputIndicators)
        {
            buttonIndicator.gameObject.SetActive(false);
        }
        if(blocksToGenerate.Count > 1){
			// With only one block type there is no randomizer, and addBlock uses index 0 instead.
			blockRandom = Randomizer.CreateRandomizer<RandomizerRules.SemiRandom>(1, blocksToGenerate.Count, false);
		}else{
			Debug.LogWarning("Could not create Randomizer, min and max would be equal");
		}
		initGame();
	}

	protected virtual void initGame(){
		isDead = false;
		direction = new GridPoint(0,1);
		snake[0].position = startPosition;
		// The cell one step behind the head, which addElementToEnd uses to lay out the body behind
		// it.
		snake[0].prevPosition = startPosition + direction;

		for(int i=0; i<startElementCount; i++){
			addElementToEnd();
		}
		// Starts moving opposite to the direction used to lay out the body, so the first step does
		// not go into the snake itself.
		direction = new GridPoint(0,-1);
		lastMove = Time.time;

		if (blockGenerationMode == BlockGeneratioModes.ONE_BY_ONE)
        {
            addBlock();
        }

    }
	

	protected virtual void resetGame(){
        UnityEngine.Debug.Log("resetInitGame");
        //az első kivételével törlme a többi testet
        for (int i = 1; i < snake.Count; i++)
        {
            // Destroyed immediately so the cells have no children left when initGame places the
            // new block.
            UnityEngine.Object.DestroyImmediate(snake[i].gameObject);
        }
        //snakebe csak az első test lesz hozzáadva
		List<SnakeElement> tmp = new List<SnakeElement>();
		tmp.Add(snake[0]);
		snake = tmp;

        //végigmegyünk a fákon és töröljük őket
		foreach(SnakeBlock block in blocks){
			UnityEngine.Object.DestroyImmediate(block.gameObject);
		}
        //a fákat tartalmazó lista üres lesz
		blocks = new List<SnakeBlock>();

       
        initGame();
    }


    public void addBlock(){
        if(blocksToGenerate.Count == 1)
        {
            addBlock(0);
        }else{
            addBlock(blockRandom.getRandom(false) - 1);
        }
	}

    //hozzáad egy fát, blockIndex ugye 0 mert csak 1 elem van a BlocksToGenerate listába, a blockba lesz (hozza létre) az elemből egy példányt, position-t is beállítja
	public void addBlock(int blockIndex){
		bool ok = false;
		GridPoint pos = null;
		SnakeBlock block = UnityEngine.Object.Instantiate(blocksToGenerate[blockIndex]);
		block.name = "block"+blocks.Count;

		// Keeps drawing random cells until one has no children. If no free cell exists, this loop
		// never ends.
		while(!ok){
			ok = true;
			pos = grid.getRandomPoint();

			if(grid[pos.x][pos.y].transform.childCount != 0){
				ok = false;
			}
		}
		block.position = pos;
		blocks.Add(block);

		// Hidden until Render parents it to its cell and shows it.
		block.gameObject.SetActive(false);
	}

    //kigyo hosszát tudjuk növelni a kövi elemmel
    public void addElementToEnd(){
		SnakeElement element = UnityEngine.Object.Instantiate(snakeBodyPrefab);
		SnakeElement lastElement = snake[snake.Count-1];
		element.prevElement = lastElement;
		element.position = lastElement.prevPosition;
		// Continues the last element's step direction one cell further back, for example last at
		// (5,3) with prev (4,3) puts the new element at (4,3) with prev (3,3).
		element.prevPosition = element.position - (lastElement.position - lastElement.prevPosition);
		snake.Add(element);
	}
		
	
	protected void Update(){
		if(isDead){
			return;
		}
		CheckInput();
		if(lastMove + moveSpeedInSeconds <= Time.time){
			lastMove = Time.time;
			Move();
		}
		if(!isDead){
			Render();
		}
	}


	protected void CheckInput(){

		// Always false, so these terms never take effect; only the keyboard steers.
		bool left = false, right = false, up = false, down = false;
		if(Input.GetKeyDown(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow) || left){
			// Only perpendicular turns are accepted, so the snake cannot reverse into itself.
			if(direction.y == 0){
				inputDirection = new GridPoint(0,-1);
			}
		}
		if(Input.GetKeyDown(KeyCode.D) || Input.GetKey(KeyCode.RightArrow) || right){
			if(direction.y == 0){
				inputDirection = new GridPoint(0,1);
			}
		}
		if(Input.GetKeyDown(KeyCode.W) || Input.GetKey(KeyCode.UpArrow) || up){
			if(direction.x == 0){
				inputDirection = new GridPoint(-1,0);
			}
		}
		if(Input.GetKeyDown(KeyCode.S) || Input.GetKey(KeyCode.DownArrow) || down){
			if(direction.x == 0){
				inputDirection = new GridPoint(1,0);
			}
		}
	}
	

	protected void Move(){

		if(inputDirection != null){
			direction = inputDirection;
			inputDirection = null;
		}

		bool hit = false;
		GridPoint newPoint = snake[0].position + direction;
		bool canMove = false;
        
		// A step off the grid fails this test, leaves canMove false and ends as HitWall.
		if(grid.isNeighbor(snake[0].position, newPoint)){
			GameObject obstacle = grid[newPoint.x][newPoint.y];
            //if the cell has no child we can move
			if(obstacle.transform.childCount == 0){
				canMove = true;
			}else{
                //we hit an obstacle
				SnakeBlock block = obstacle.GetComponentInChildren<SnakeBlock>();
                //block is the obstacle(level designer can define whether it is eatable or not)
				if(block != null){
					if(block.eatable){
						canMove = true;
					}
					Hit(block);
					hit = true;
				}
			}
		}
		if(canMove){
			snake[0].prevPosition = snake[0].position;
			snake[0].position = newPoint;

			// Each element moves into the previous position of the one ahead of it.
			for(int i=1; i<snake.Count; i++){
				snake[i].prevPosition = snake[i].position;
				snake[i].position = snake[i-1].prevPosition;
			}
		}else if(!hit){
			HitWall();
		}
	}

	protected virtual void HitWall(){
		isDead = true;
	}
    
    //ha találat és az eatable a blocknak azaz fa, akkor töröljük a listából  aztán hozzáadunk a vége után még egy testet, majd ujra generálunk egy fát random ponton(grid-en különbözőn)
    //ha nem fa, akkor meghivjuka a hithwall-t
	protected virtual void Hit(SnakeBlock obstacle){
		if(obstacle.eatable){
			blocks.Remove(obstacle);
			// Destroyed at the end of the frame, so addBlock does not pick the cell the head moves into.
			UnityEngine.Object.Destroy(obstacle.gameObject);
			addElementToEnd();

			if(blockGenerationMode == BlockGeneratioModes.ONE_BY_ONE){
				addBlock();
			}
		}else{
			HitWall();
		}
	}

	protected void Render(){
        
		foreach(SnakeElement element in snake){
			element.gameObject.SetActive(true);
			element.gameObject.transform.parent = grid[element.position.x][element.position.y].transform;
			element.gameObject.transform.localPosition = Vector3.zero;
		}
		foreach(SnakeBlock block in blocks){
			block.gameObject.SetActive(true);
			block.gameObject.transform.parent = grid[block.position.x][block.position.y].transform;
			block.gameObject.transform.localPosition = Vector3.zero;
		}
		// The head sprite is rotated for up and down and mirrored for right, following the last
		// step.
		GridPoint dir = snake[0].position - snake[0].prevPosition;

		snake[0].transform.eulerAngles = new Vector3(0,0,0);
		snake[0].transform.localScale = Vector3.one;
		if(dir == new GridPoint(-1,0)){
			snake[0].transform.eulerAngles = new Vector3(0,0,-90);
		}
		if(dir == new GridPoint(1,0)){
			snake[0].transform.eulerAngles = new Vector3(0,0,90);
		}
		if(dir == new GridPoint(0,1)){
			snake[0].transform.localScale = new Vector3(-1,1,1);
		}
	}

}
}

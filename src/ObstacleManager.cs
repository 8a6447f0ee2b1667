/*
 * Keeps a pool of obstacles, one for each child of this object. It spawns them at the top of the
 * screen and sends them back off-screen once they scroll below an exit height, and each obstacle
 * that gets past the bottom adds one point to the score. Update does this only after the game has
 * started: the timer decides when to activate, then positions are checked, then the held tutorial
 * input is checked. randomNo is the state these steps share. Outside the tutorial, activate picks
 * it at random. During the tutorial it stays -1 until checkTutorial queues an index, and activate
 * clears it again after the spawn.
 */
using UnityEngine;

public class ObstacleManager : MonoBehaviour {

	public static ObstacleManager instance;

	//-----------------Positions---------------------
	private Vector2 resetPosition = new Vector2(100, 100);
	private Vector2 spawnPositionCenter = new Vector2(0, 10);
	private Vector2 spawnPositionLeft = new Vector2(-2.7f, 10);
	private Vector2 spawnPositionRight = new Vector2(2.7f, 10);
	private Vector2 deactivatePosition = new Vector2(0, -10);
	private Vector2 deactivatePositionForClouds = new Vector2(0, -13);
	//-----------------------------------------------

	private int size;
	private float timer;
	private int tempTimer;
	private int timerCounter1;
	private int randomNo;
	private GameObject[] obstacle;
	private bool[] isActive;
	private int defaultObstacleCounter;
	private int counter;
	private bool holdTutorialB;
	private bool breakFromObstaclesB;
	/// <summary>
	/// Child indices for the tutorial obstacles, read by defaultObstacleCounter for the steps at
	/// scores 0, 1 and 2; each must be below the child count.
	/// </summary>
	private int[] defaultObstacleRange = {7,3,1,13};

	void Awake(){
		instance = this;
	}
	
	void Start () {
		// Every child starts inactive and parked at resetPosition.
		size = transform.childCount;
		obstacle = new GameObject[size];
		isActive = new bool[size];

		for (int count = 0; count < size; count++) {
			obstacle [count] = transform.GetChild (count).gameObject;
			deactivate (count);
		}
		// -1 means no obstacle is queued, and activate then spawns nothing.
		randomNo = -1;
	}
	
	void Update () {
		if (GameManager.instance.isGameStart ()) {
			checkTimeToActivate ();
			checkPositionToDeactivate ();

			if (TutorialManager.instance.isGameTutorialActive ()) {
				checkTutorial ();
			}
		}
	}

	public void resetTimer(){
		timer = tempTimer = 0;
	}
	
	private void checkTimeToActivate(){
		if (TutorialManager.instance.isGameTutorialActive ()) {
			// The timer runs at double speed here, so the whole-second value switches between even
			// and odd about every half second. On even values the hint for the current score is
			// shown; on odd values it is hidden, unless the required tap is already being held.
			timer = timer + Time.deltaTime + Time.deltaTime;
			tempTimer = (int)timer ;
			
			if (TutorialManager.instance.isGameTutorialActive ()) {
				if (tempTimer % 2 == 0) {
					TutorialManager.instance.showTutorial (GameManager.instance.getGameScore ());
				} else if (!holdTutorialB) {
					TutorialManager.instance.hideHoldTap ();
				}
			}
			
			// Called every frame, but it spawns only once checkTutorial has set randomNo.
			activate ();
			
		} else if (breakFromObstaclesB) {
			// The doubled timer ends the break once tempTimer reaches 8, which is about four real
			// seconds after breakFromObstacles reset it.
			timer = timer + Time.deltaTime + Time.deltaTime;
			tempTimer = (int)timer ;
			
			if (tempTimer >= 8) {
				breakFromObstaclesB = false;
				Debug.Log ("DE ACTIVATE REST TIME-------------------------   " + tempTimer);
			}
			
		} else {
			timer = timer + Time.deltaTime;
			// Whole seconds plus one. From 0, this first reaches 3 at timer 2.0; the timer++ below
			// then moves it to 3.x, so the next multiple of 3 comes at 5.0. After the first spawn,
			// one obstacle comes roughly every three seconds.
			tempTimer = (int)timer + 1;
			
			if (tempTimer % 3 == 0) {
				timer++;
				activate ();
			}
		}
	}
	
	private void checkPositionToDeactivate(){
		for (int count = 0; count < size; count++) {
			if (isActive [count]) {
				// Clouds must fall lower, to -13 instead of -10, before they are recycled.
				if (obstacle [count].name.Equals ("Clouds1") || obstacle [count].name.Equals ("Clouds2")) {
					if (obstacle [count].transform.position.y <= deactivatePositionForClouds.y) {
						GameManager.instance.updateScore ();
						deactivate (count);
					}
				} else if (obstacle [count].transform.position.y <= deactivatePosition.y) {
					GameManager.instance.updateScore ();
					deactivate (count);
				}
			}
		}
	}
	
	private void checkTutorial(){
		// Each step needs the score to equal the step counter and the expected tap to be held for
		// 50 Update calls in a row: RIGHT, then LEFT, then BOTH. Letting go resets the count and
		// clears any queued index. Success queues that step's obstacle and moves the counter on,
		// so each step spawns only once.
		if (GameManager.instance.getGameScore () == 0 && defaultObstacleCounter == 0) {
			if (MyInput.instance.getTapType () == Tap.RIGHT) {
				counter++;
				if (counter >= 50) {
					holdTutorialB = true;
					counter = 0;
					TutorialManager.instance.hideHoldTap ();
					randomNo = defaultObstacleRange [defaultObstacleCounter];
					Debug.Log ("Now Activate the random No  -- -- - -- - - -- -  " + randomNo + " and obstacle no - - -- -  " + defaultObstacleCounter);
					defaultObstacleCounter++;
					
				}
			} else {
				holdTutorialB = false;
				randomNo = -1;
				counter = 0;
			}
		} else if (GameManager.instance.getGameScore () == 1 && defaultObstacleCounter == 1) {
			if (MyInput.instance.getTapType () == Tap.LEFT) {
				counter++;
				if (counter >= 50) {
					holdTutorialB = true;
					counter = 0;
					TutorialManager.instance.hideHoldTap ();
					randomNo = defaultObstacleRange [defaultObstacleCounter];
					defaultObstacleCounter++;
					
				}
			} else {
				holdTutorialB = false;
				randomNo = -1;
				counter = 0;
			}
		} else if (GameManager.instance.getGameScore () == 2 && defaultObstacleCounter == 2) {
			if (MyInput.instance.getTapType () == Tap.BOTH) {
				counter++;
				if (counter >= 50) {
					holdTutorialB = true;
					counter = 0;
					TutorialManager.instance.hideHoldTap ();
					randomNo = defaultObstacleRange [defaultObstacleCounter];
					defaultObstacleCounter++;
					
				}
			} else {
				holdTutorialB = false;
				randomNo = -1;
				counter = 0;
			}
		} else if (GameManager.instance.getGameScore () == 3 && defaultObstacleCounter == 3) {
			// After all three steps and a score of 3, the tutorial ends and the random timed
			// spawning takes over.
			TutorialManager.instance.activateGameTutorial (false);
		}
	}
	
	private void activate(){
		if (!TutorialManager.instance.isGameTutorialActive ()) {
			// An index that is already active is not tried again; the spawn is just skipped for
			// that interval.
			randomNo = Random.Range (0, size);
		}
		
		if (randomNo != -1 && !isActive [randomNo]) {
			Debug.Log ("Obstacle activated : " + randomNo);
			isActive [randomNo] = true;
			obstacle [randomNo].SetActive (true);
			obstacle [randomNo].GetComponent<Obstacles> ().setCollider();
			// These two read randomNo, so the tutorial reset to -1 below has to come after them.
			activateForClouds ();
			activateForTrains ();
			BgParallax.instance.setSpeed();
			
			if (TutorialManager.instance.isGameTutorialActive ()) {
				// Clearing the index stops the per-frame tutorial activate calls from reusing it.
				randomNo = -1;
			}
		}
	}
	
	public void activateForClouds(){
		// Clouds get the base speed minus 5, Obstacle1 to Obstacle3 get the base speed plus 4, and
		// every other obstacle gets the base speed.
		if (obstacle [randomNo].name.Equals ("Clouds1") || obstacle [randomNo].name.Equals ("Clouds2")) {
			obstacle [randomNo].GetComponent<Obstacles> ().setSpeedForClouds();
		} else if (obstacle [randomNo].name.Equals ("Obstacle1") || obstacle [randomNo].name.Equals ("Obstacle2") || obstacle [randomNo].name.Equals ("Obstacle3")) {
			obstacle[randomNo].GetComponent<Obstacles> ().setSpeedForAvtaars ();
		} else {
			obstacle [randomNo].GetComponent<Obstacles> ().setSpeed();
		}
	}
	
	public void activateForTrains(){
		// Obstacle1 to Obstacle3 start in a random lane at x -2.7, 2.7 or 0; every other obstacle
		// starts at the centre, with y always 10.
		if (obstacle [randomNo].name.Equals ("Obstacle1") || obstacle [randomNo].name.Equals ("Obstacle2") || obstacle [randomNo].name.Equals ("Obstacle3")) {
			int randomX = Random.Range (0, 3);
			if (randomX == 0)
				obstacle [randomNo].transform.position = spawnPositionLeft;
			else if (randomX == 1)
				obstacle [randomNo].transform.position = spawnPositionRight;
			else
				obstacle [randomNo].transform.position = spawnPositionCenter;
		} else {
			obstacle [randomNo].transform.position = spawnPositionCenter;
		}
	}
	
	/// <summary>
	/// Clears the queued index and the timer, then switches checkTimeToActivate to its break branch
	/// so spawning pauses.
	/// </summary>
	public void breakFromObstacles(){
		resetTimer ();
		randomNo = -1;
		breakFromObstaclesB = true;
	}
	
	/// <summary>
	/// Freeing the slot lets activate choose this obstacle again; it is moved far away to (100,
	/// 100) while it stays disabled.
	/// </summary>
	private void deactivate(int no){
		isActive [no] = false;
		obstacle [no].transform.position = resetPosition;
		obstacle [no].SetActive (false);
	}
	
	public void deactivateAll(){
		for (int count = 0; count < size; count++) {
			deactivate (count);
		}
	}
}

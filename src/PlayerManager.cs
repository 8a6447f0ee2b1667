/*
 * Each frame, while the game runs and no blast is playing, puts the player at one of three fixed
 * lane positions based on the tap code from ControlMovement. A left or right tap moves to a side
 * lane, no tap returns to the centre, and a both tap stays in the centre but plays the split
 * animation and sets the split flag that Obstacles checks on a hit. The last lane index is stored
 * so startBlast can put the blast effect where the player was.
 */
using UnityEngine;

public class PlayerManager : MonoBehaviour {

	//-----***CHANGE ON POSITIONS FOR THREE COATCH WITH ALL THREE COLLIDERS RESPONDING***--------------
	private Vector2 switchDistance = new Vector2(2.7f,-3.5f);
	/// <summary>
	/// Filled in Start as x -2.7, 0 and 2.7, all at y -3.5. Because the array is static, every
	/// PlayerManager shares it.
	/// </summary>
	private static Vector2[] switchPosition = new Vector2[3];
	//--------------------------------------------------------------------------------

	public static PlayerManager instance;
	public GameObject blastObj;
	
	private ControlMovement playerMovement;
	/// <summary>
	/// The first side-lane frame sets this so the switch sound plays only once per hold. Only code
	/// 1 clears it, so going straight from one side to the other plays no new sound.
	/// </summary>
	private bool playOnlyOnceB;
	private static int switchPosNo;

	void Awake(){
		instance = this;
	}
	
	void Start () {
		switchPosition [0] = new Vector2 (-switchDistance.x, switchDistance.y);
		switchPosition [1] = new Vector2 (0, switchDistance.y);
		switchPosition [2] = new Vector2 (switchDistance.x, switchDistance.y);
		
		playerMovement = gameObject.GetComponent<ControlMovement> ();
	}

	public void resetPlayerAnimation(){
		Debug.Log ("reset  Player   Animation --- ---------------------------------------------------------------------------- ");
		GetComponent<Animation>().Play("WithoutAnimation");
	}
	
	void Update () {
		if (GameManager.instance.gameStartB && !GameManager.instance.isPlayerOnBlast()) {
			changePosition();
		}
	}
	
	private void changePosition(){
		// Any code other than 1, 2 or 3 goes to the left lane, the same as 0.
		switch (playerMovement.getTapType()) {
		case 0:
		default:
			if(!playOnlyOnceB){
				playOnlyOnceB= true;
				SoundManager.instance.playTrainSwitchSound();
			}
			switchPosNo = 0;
			PlayerTypeManager.instance.setSplitB(false);
			GetComponent<Animation>().Play("WithoutAnimation");
			gameObject.transform.position = switchPosition[0];
			break;
			
		case 1:
			playOnlyOnceB = false;
			switchPosNo = 1;
			PlayerTypeManager.instance.setSplitB(false);
			GetComponent<Animation>().Play("WithoutAnimation");
			gameObject.transform.position = switchPosition[1];
			break;
			
		case 2:
			if(!playOnlyOnceB){
				playOnlyOnceB= true;
				SoundManager.instance.playTrainSwitchSound();
			}
			switchPosNo = 2;
			PlayerTypeManager.instance.setSplitB(false);
			GetComponent<Animation>().Play("WithoutAnimation");
			gameObject.transform.position = switchPosition[2];
			break;
			
		case 3:
			// Unlike the switch sound, the separation sound is requested on every frame the both
			// tap is held.
			SoundManager.instance.playTrainSeparationSound();
			switchPosNo = 1;
			PlayerTypeManager.instance.setSplitB(true);
			GetComponent<Animation>().Play("Spliting");
			gameObject.transform.position = switchPosition[1];
			break;
		}
	}
	
	public void startBlast(){
		// Uses the lane from the latest changePosition call; a split counts as lane 1, the centre.
		Vector2 blastPos = switchPosition [switchPosNo];
		Debug.Log ("Setting blast Position -- - - -- - - - -- -  " + switchPosition [switchPosNo].x + " : : : : : : : " + switchPosition [switchPosNo].y + " - -- - -- - " + switchPosNo);
		blastObj.transform.position = blastPos;
		blastObj.SetActive (true);
	}
	
	public void SetNextSprite (Sprite sprite){
		GetComponent<SpriteRenderer>().sprite = sprite;
	}
}

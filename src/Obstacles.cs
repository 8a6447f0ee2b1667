/*
 * Moves one obstacle straight down every frame at its own speed, scaled by Time.deltaTime.
 * ObstacleManager sets that speed from GameManager.instance.initialSpeed each time it spawns the
 * obstacle, and it also turns the collider back on. Any trigger contact ends the run, except when
 * a Both-type obstacle meets a player who is in the split state.
 */
using UnityEngine;

public class Obstacles : MonoBehaviour {

	private Vector2 translationVector = new Vector2 (0f,0f);
	private Vector2 resetPosition = new Vector2 (0, 5f);

	private float speed;

	void Start () {
		speed = GameManager.instance.initialSpeed;
	}
	
	void Update () {
		translationVector.y = -speed * Time.deltaTime;
		gameObject.transform.Translate (translationVector);
	}
	
	public void setSpeed(){
		speed = GameManager.instance.initialSpeed;
		Debug.Log ("Speed for other obstacles ****  -- - --  " + speed);
	}
	
	public void setSpeedForClouds(){
		speed = GameManager.instance.initialSpeed;
		// If the base speed is below 5 the result is negative, and clouds would move upward.
		speed -= 5;
		Debug.Log ("Speed for clouds set -- - --  " + speed);
	}

	public void setSpeedForAvtaars(){
		speed = GameManager.instance.initialSpeed;
		speed += 4;
		Debug.Log ("Speed for clouds set -- - --  " + speed);
	}
	
	public void setCollider() {
		gameObject.GetComponent<Collider2D>().enabled = true;
	}
	
	void OnTriggerEnter2D(Collider2D other) {
		
		 // BothSmall, BothLarge and BothLargeBroken pass through without effect while the split
		 // flag set by a BOTH tap is on.
		 if ((gameObject.name.Equals ("BothSmall") || gameObject.name.Equals ("BothLarge") || gameObject.name.Equals ("BothLargeBroken")) && PlayerTypeManager.instance.isSplitB ()) {
		} else {
			Debug.Log("position reset ::  ");
			// Setting the shared base speed to zero stops this obstacle through setSpeed, and
			// BgParallax reads the same zero.
			GameManager.instance.initialSpeed = 0f;
			BgParallax.instance.setSpeed();
			setSpeed();
			// Turning the collider off makes the hit fire only once, until setCollider turns it
			// back on at the next spawn.
			gameObject.GetComponent<Collider2D>().enabled = false;
			Debug.Log("Collider enabled false -- - -- - -- - - - -- - -- - - -- - - - -- -  ");
			PlayerManager.instance.resetPlayerAnimation();
			GameManager.instance.startPlayerBlast();
			SoundManager.instance.playTrainCollisionSound();
		}
	}
}

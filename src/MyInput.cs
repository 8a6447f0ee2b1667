/*
 * Classifies each frame's touches by screen half into a Tap value. The fields are reset at the
 * start of every Update, so the value describes only the current frame.
 */
using UnityEngine;

public enum Tap
{
	NULL ,LEFT , RIGHT ,BOTH
}
public class MyInput : MonoBehaviour 
{
	public static MyInput instance;
	public Tap tapType;
	private bool isLeftPressed;
	private bool isRightPressed;
	void Awake ()
	{
			instance = this;
			tapType = Tap.NULL;
	}

	public Tap getTapType(){
		return tapType;
	}
	void Update ()
	{
			tapType = Tap.NULL;
		 isLeftPressed = false;
		 isRightPressed = false;
		if (Input.touchCount > 0) {
			
			Touch[] touch = Input.touches;
			for (int i = 0; i < Input.touches.Length; i++) {

				// A touch exactly on the middle line counts as left.
				if (touch [i].position.x > Screen.width / 2) {
					isRightPressed = true;
				} else {
					isLeftPressed = true;
				}
			}
		}

		if (isLeftPressed) {
			tapType = Tap.LEFT;
		}
		if (isRightPressed) 	
			tapType = Tap.RIGHT;
		// This check must come last so that BOTH overrides LEFT and RIGHT.
		if ( isRightPressed && isLeftPressed)
			tapType = Tap.BOTH;
	}


}

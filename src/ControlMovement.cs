/*
 * Reads the tap type from MyInput each frame and turns it into a lane code: LEFT 0, none 1, RIGHT
 * 2, BOTH 3, anything else 1.
 */
using UnityEngine;

public class ControlMovement : MonoBehaviour {

	private Tap tapType;

	void Update () {
		tapType = MyInput.instance.getTapType();
	}
	
	public int getTapType(){
		if (tapType == Tap.LEFT) {
			return 0;
		} else if (tapType == Tap.NULL) {
			return 1;
		} else if (tapType == Tap.RIGHT) {
			return 2;
		} else if (tapType == Tap.BOTH) {
			return 3;
		}
		return 1;
	}
}

/*
 * Stores the sound on/off setting in PlayerPrefs as 1 or 0; Awake writes the current value back,
 * so a first run saves it as on.
 */
using UnityEngine;

public class Prefences : MonoBehaviour {
	public static Prefences instance;
	private bool _isSoundActive;
	private bool _isSwipeActive;
	
	void Awake() {
		instance = this;
		setSound (IsSoundActive ());
	}
	public void setSound(bool val) {
		PlayerPrefs.SetInt ("isSoundActive", (val ? 1 : 0));
	}
	public bool IsSoundActive() {
		return PlayerPrefs.GetInt ("isSoundActive",1)==1;
	}
}

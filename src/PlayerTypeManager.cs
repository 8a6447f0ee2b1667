/*
 * Holds the split flag that PlayerManager writes and Obstacles reads, and shows only the avatar
 * object whose index matches the selection from AvtaarScreenManager.
 */
using UnityEngine;

public class PlayerTypeManager : MonoBehaviour {

	public static PlayerTypeManager instance;
	public GameObject[] avtaars;
	
	private bool splitB;

	void Awake(){
		instance = this;
	}
	
	/// <summary>
	/// If the selected index is outside the array, every avatar stays hidden.
	/// </summary>
	public void deactivateAllExceptOne(){
		Debug.Log ("Avtaar no ------ - -- - - --    " + AvtaarScreenManager.instance.getAvtaarNo ());
		for (int count =0; count< avtaars.Length; count++) {
			if (count == AvtaarScreenManager.instance.getAvtaarNo ()) {
				avtaars [count].SetActive (true);
			}
			else{
				Debug.Log("Rest deactivated --- -- - - -- - - - -- - - " + count);
				avtaars [count].SetActive (false);
			}
		}
	}
	
	public void setSplitB(bool value){
		splitB = value;
	}
	
	public bool isSplitB(){
		return splitB;
	}
}

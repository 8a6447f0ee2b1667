/*
 * Waits seven seconds on the splash scene, then checks every half second until the
 * NeocortexData.Neocortex instance exists and reports its HTTP work done, and then loads the scene
 * at build index 1.
 */
using UnityEngine;
using System.Collections;

public class SplashLoading : MonoBehaviour {
	
	void Awake(){
	}
	
	// Use this for initialization
	public IEnumerator Start () 
	{
		yield return new WaitForSeconds(3f);
		Debug.Log("[MY] before calling getInstance in Awake");
		yield return new WaitForSeconds (4);
		while (true)
		{
			if(((NeocortexData.Neocortex.mInstance != null)&&( NeocortexData.Neocortex.mInstance.isHttpDone())))
			{
				Application.LoadLevel(1);
				break;
			}
			yield return new WaitForSeconds (0.5f);
		}
	}
}

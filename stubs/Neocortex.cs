// Stands in for the Neocortex ad SDK: its object lives from the splash on and is ready once started;
// the static calls print what was asked. RemoveAds is a purchase, and it always answers unpaid.
using UnityEngine;

namespace NeocortexData
{
	public class Neocortex : MonoBehaviour
	{
		public enum AdPlacement { Travel_Main_Menu, Play_In_Game, Travel_Inter, Interstitial_Ad_GameOver, Travel_Top_And_Gameover_Full }

		public static Neocortex mInstance;
		private bool httpDone;

		void Awake()
		{
			mInstance = this;
			DontDestroyOnLoad(gameObject);
		}

		void Start() { httpDone = true; }

		public static Neocortex getInstance() { return mInstance; }
		public bool isHttpDone() { return httpDone; }
		public static void onMainMenuG(AdPlacement placement) { log("onMainMenuG " + placement); }
		public static void onPlayingG(AdPlacement placement) { log("onPlayingG " + placement); }
		public static void onPauseMenuG(AdPlacement placement) { log("onPauseMenuG " + placement); }
		public static void onGameoverG(AdPlacement placement) { log("onGameoverG " + placement); }
		public static void onCustomEventG(string eventName, AdPlacement placement) { log("onCustomEventG " + eventName + " " + placement); }
		public static void showMoreAppsG() { log("showMoreAppsG"); }
		public static void RemoveAds() { log("RemoveAds: not paid, the ads stay"); }

		private static void log(string text) { Debug.Log("[Neocortex] " + text); }
	}
}

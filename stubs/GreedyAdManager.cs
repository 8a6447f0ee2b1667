// Stands in for the GreedyGame ad SDK's GreedyAdManager: it prints what the game asks of it.
using UnityEngine;

namespace GreedyGame.Runtime.Common
{
	public class GreedyAdManager
	{
		public static readonly GreedyAdManager Instance = new GreedyAdManager();

		public void RemoveAllAdHead() { Debug.Log("[GreedyAdManager] RemoveAllAdHead"); }
		public void FetchAdHead(string unitId) { Debug.Log("[GreedyAdManager] FetchAdHead " + unitId); }
	}
}

// Stands in for Prime31's Google billing plug-in: no store is here, so every purchase answers unpaid.
using UnityEngine;

namespace Prime31
{
	public static class GoogleIAB
	{
		public static void purchaseProduct(string sku) { Debug.Log("[GoogleIAB] purchase of " + sku + " not made: unpaid"); }
	}
}

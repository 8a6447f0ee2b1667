// Stands in for the UniRate rating plug-in: there is no network or store here, so no prompt is shown.
using UnityEngine;

public class UniRate
{
	public static readonly UniRate Instance = new UniRate();

	public void RateIfNetworkAvailable() { Debug.Log("[UniRate] no network: the rating prompt is not shown"); }
}

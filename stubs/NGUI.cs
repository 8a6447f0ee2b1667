// Stands in for NGUI's UILabel and UIAnchor. SetDirty prints the label as the screen would show it.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";

	public void SetDirty() { Debug.Log("[UILabel] " + gameObject.name + ": " + text); }
}

public class UIAnchor : MonoBehaviour { }

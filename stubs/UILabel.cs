// Stands in for NGUI's UILabel, a label on the screen: it keeps its text.
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text;
}

// Stand-in for NGUI's UISlider: it holds its value (nothing is drawn).
using UnityEngine;

public class UISlider : MonoBehaviour {
	public float value;
}

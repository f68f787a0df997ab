using UnityEngine;

public class FillerBar : MonoBehaviour {
	public float maximum = 100f;
	public float fill = 1f;

	// The fill is shown as the bar's width.
	public void updateBar (float value) {
		fill = value / maximum;
		Vector3 scale = transform.localScale;
		scale.x = fill;
		transform.localScale = scale;
	}
}

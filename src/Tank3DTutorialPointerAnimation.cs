/*
 * Loops a pointer back and forth with LeanTween, either scaling it or moving it by
 * TranslationVector, half a second each way.
 */
using UnityEngine;

public class Tank3DTutorialPointerAnimation : MonoBehaviour {

	public bool IsScaleAnimation;
	public bool IsTranslationAnimation;
	public Vector3 TranslationVector;

	public float ScaleFactor;

	// Use this for initialization
	void Start () {
		// Scaling wins when both flags are set.
		if (IsScaleAnimation) {
			LeanTween.scale (this.gameObject, Vector2.one * ScaleFactor, 0.5f).setLoopPingPong ();
		} else if(IsTranslationAnimation) {
			LeanTween.moveLocal (this.gameObject, this.transform.localPosition + TranslationVector, 0.5f).setLoopPingPong ();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

using UnityEngine;

public class VictorySparkAnim : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Slides 400 units left once while its scale keeps pulsing toward half size.
		LeanTween.moveLocalX(gameObject, transform.localPosition.x-400, 3f).setEase(LeanTweenType.easeInOutExpo);   
	    LeanTween.scale(gameObject, Vector3.one*0.5f, 1.5f).setLoopPingPong();

}
	
	// Update is called once per frame
	void Update () {
	
	}
}

using UnityEngine;

public class UIAnim : MonoBehaviour {

    public float Units,_Time,Delay;
	// Use this for initialization
	void Start () {

        // Moves Units along its own right axis over _Time, then snaps back to the start on each
        // loop.
        LeanTween.moveLocal(gameObject, transform.localPosition+ Units*transform.right, _Time).setLoopClamp().setEase(LeanTweenType.easeInOutExpo).setDelay(Delay);
   
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

/*
 * Scrolls both tracks' texture offsets each frame once started is set. On enable, drops the object
 * in from seven units above over a quarter second, optionally shaking the camera's parent on
 * landing.
 */
using UnityEngine;

public class MenuTankTrackScript : MonoBehaviour {
	public GameObject rightChain;
	public GameObject leftChain;
	public float speed = 1.0f;
	public static bool ShakeEnabled = false;

	private float currentOffsetYRight = 0;
	private float currentOffsetYLeft= 0;
	public bool started = false;
	void Update() {
		if(!started)
			return;
		currentOffsetYLeft += (speed * Time.deltaTime);
		leftChain.renderer.material.mainTextureOffset = new Vector2(0, currentOffsetYLeft);
		currentOffsetYRight += (speed * Time.deltaTime);
		rightChain.renderer.material.mainTextureOffset = new Vector2(0, currentOffsetYRight);
	}

	void OnEnable(){
		Vector3 posToMove = transform.position;
		// The starting position is saved first so the tween returns exactly there.
		transform.Translate (0, 7, 0);
		LeanTween.move (gameObject, posToMove, 0.25f).setEase (LeanTweenType.linear).setOnComplete((object obj)=>{
			if(ShakeEnabled)
				iTween.ShakeRotation(GameObject.Find("Main Camera").transform.parent.gameObject, new Vector3(2,2,2),0.5f);
		});
	}
}

/*
 * Moves its object to one stored local position, either at once or as a LeanTween tween lasting
 * time seconds after an optional delay. The index must be within positions.
 */
using UnityEngine;

public class AnimateTweenUsingPositionArray : MonoBehaviour {
	public Vector3[] positions;
	public float time = 0.5f;

	public void MoveToPostion (int index) {
		MoveToPostion(index, false, 0f);
	}

	public void MoveToPostion (int index, bool instant, float delay) {
		if (instant)
			transform.localPosition = positions[index];
		else
			LeanTween.moveLocal(gameObject, positions[index], time).setDelay(delay);
	}
}

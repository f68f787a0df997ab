// Stand-in for 2D Toolkit's UI components: they hold the values the game sets (nothing is drawn).
using UnityEngine;

public class tk2dUIScrollableArea : MonoBehaviour {
	public float Value, ContentLength;
}

public class tk2dButton : MonoBehaviour {
	public string buttonUpSprite, buttonDownSprite, buttonPressedSprite;
}

public class tk2dSprite : MonoBehaviour {
	public string spriteName;

	public void SetSprite (string newSprite) { spriteName = newSprite; }
}

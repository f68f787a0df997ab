using UnityEngine;

public class Tank3DMenuTutorialManager : MonoBehaviour {

	public static bool IsGameplayDone = false;

	public static string TANK3D_PREPLAY_TUTORIAL_IS_DONE = "TANK3D_PREPLAY_TUTORIAL_IS_DONE";
	public static string TANK3D_POSTPLAY_TUTORIAL_IS_DONE = "TANK3D_POSTPLAY_TUTORIAL_IS_DONE";
	public static string TANK3D_TUTORIAL_LEVEL_TRACK = "TANK3D_TUTORIAL_LEVEL_TRACK";

	public Tank3DBeforePlayTutorial PrePlayTutorial;
	public Tank3DPostPlayTutorial PostPlayTutorial;

	// Use this for initialization
	void Start () {
		/**Tank3DBeforePlayTutorial*/
		/**Check if the Tank3DBeforePlayTutorial is already been seen or not */
		if (!IsPrePlayTutorialDone ()) {
			/**Tutorial is nnot seen*/
			Constants.IsBackAllowed = false;
			// The pre-play tutorial takes priority, so the upgrades tutorial is never considered
			// in the same start.
			PrePlayTutorial.gameObject.SetActive (true);
		} else {
			// The upgrades tutorial shows only when its done flag is unset, the saved level track
			// is exactly 3 and the menu allows tutorials; any other track value skips it.
			if (!IsPostPlayTutorialDone () && GetTutorialLevelTrack() == 3 && MainMenu.IsTutorialAllowed) {
				Constants.IsBackAllowed = false;
				PostPlayTutorial.gameObject.SetActive (true);

				/**Log Design event*/
				SingeltonBase<GAManager>.Instance.LogDesignEvent("Mission" + 3 + ":Success:Upgrades");
			} else {
				// Back navigation is re-enabled only when no tutorial is shown here.
				Constants.IsBackAllowed = true;
			}
		} 
	}

	/// <summary>
	/// Same check as in Start, for callers that set the level track after this object has started.
	/// </summary>
	public void RunTutorialAfterCheck() {
		if (!IsPostPlayTutorialDone () && GetTutorialLevelTrack() == 3 && MainMenu.IsTutorialAllowed) {
			Constants.IsBackAllowed = false;
			/**Log Design event*/
			SingeltonBase<GAManager>.Instance.LogDesignEvent("Mission" + 3 + ":Success:Upgrades");

			PostPlayTutorial.gameObject.SetActive (true);
		}
	}

	// Update is called once per frame
	void Update () {
	
	}

	public static void SetPrePlayTutorialDone(int val)
	{
		PlayerPrefs.SetInt(TANK3D_PREPLAY_TUTORIAL_IS_DONE, val);
	}

	public static int GetPrePlayTutorialDone()
	{
		return PlayerPrefs.GetInt(TANK3D_PREPLAY_TUTORIAL_IS_DONE, 0);
	}

	public static bool IsPrePlayTutorialDone()
	{
		// Any nonzero stored value counts as done; a missing key reads as 0, so a fresh install
		// shows the tutorial.
		return PlayerPrefs.GetInt(TANK3D_PREPLAY_TUTORIAL_IS_DONE, 0) != 0;
	}


	public static void SetPostPlayTutorialDone(int val)
	{
		PlayerPrefs.SetInt(TANK3D_POSTPLAY_TUTORIAL_IS_DONE, val);
	}

	public static int GetPostPlayTutorialDone()
	{
		return PlayerPrefs.GetInt(TANK3D_POSTPLAY_TUTORIAL_IS_DONE, 0);
	}

	public static bool IsPostPlayTutorialDone()
	{
		return PlayerPrefs.GetInt(TANK3D_POSTPLAY_TUTORIAL_IS_DONE, 0) != 0;
	}

	/**
	 * The user can leave the app and come back in between
	 * At that time we need to track which level the Tutorial should be shown
	 */ 
	public static void SetTutorialLevelTrack(int val)
	{
		PlayerPrefs.SetInt(TANK3D_TUTORIAL_LEVEL_TRACK, val);
	}
	public static int GetTutorialLevelTrack()
	{
		// Defaults to 0 when never saved, which never matches the level 3 check.
		return PlayerPrefs.GetInt(TANK3D_TUTORIAL_LEVEL_TRACK, 0);
	}
}

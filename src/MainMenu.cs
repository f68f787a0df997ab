/*
 * Shows the saved coins and cash on the menu, loaded at Start or on request. It loads the selected
 * level's scene, named LevelScene plus its number.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {
	public bool isIAPView;
	public static bool IsTutorialAllowed = true;
	public TextMesh goldText;
	public TextMesh cashText;
	public GameObject missionScreen;

	void Start () {
		reloadCash();
	}

	public void reloadCash () {
		goldText.text = "" + Constants.getPlayerCoins();
		cashText.text = "" + Constants.getPlayerCash();
	}

	public void OnPlayButtonPressed () {
		Application.LoadLevel("LevelScene" + Constants.Selected_Level);
	}

	public void DirectToGamePlay () {
		missionScreen.SetActive(true);
	}
}

/*
 * Shows a one-time tutorial hint, chosen by aircraftTutorial or by MinesTutorial (aircraftTutorial
 * wins if both are set), only while PreferenceManager reports that hint as unplayed (0). The
 * air-strike hint pulses the fire arrow and hides the other controls until enableButtons restores
 * them and closes the panel a second later. The mines hint closes its panel after ten seconds.
 * Text is typed out one character at a time by a coroutine, and only one such animation runs at
 * once.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class AirAndMinesTutorial : MonoBehaviour {

	public Transform ButtonFire;

	public GameObject path;

	public bool aircraftTutorial;

	public bool MinesTutorial;

	public TextMesh TutorialText;

	public Transform TutorialPanel;

	public GameObject Fire;

	public GameObject Zoom;

	public GameObject Pause;

	public GameObject Joystick;

	public GameObject Gun;

	IEnumerator routine;

	// Use this for initialization
	void Start () {
		// Cleared first so nothing shows before the typing coroutine writes its first character.
		TutorialText.text = string.Empty;
		if(aircraftTutorial)
		{
			if(PreferenceManager.getAirStrikeTutorialPlayed()==0)
			{
				SetText("You can also call for help using AirStrike Button to attack Enemies from air. Give it a try!");
				showFireArrow();
				disableButtons();
			}
			else
				gameObject.SetActive(false);
		}
		else if(MinesTutorial)
		{
			if(PreferenceManager.getMinesTutorialPlayed()==0)
			{
				SetText("Watch Out from the land mines and find your way around them towards your target building.");
				Invoke("disablePanel",10f);
			}
			else{
				gameObject.SetActive(false);
				// The guide path belongs to the mines hint, so it is hidden along with it.
				path.SetActive(false);
			}
		}
	}

	// Update is called once per frame
	void Update () {
	
	}

	#region Animate Text
	void SetText(string text)
	{
		// Stops the earlier animation; otherwise two coroutines would write to the same TextMesh
		// in turn.
		if (routine != null)
			StopCoroutine(routine);
		routine = AnimateText(Constants.ResolveTextSize(text,24), 80);
		StartCoroutine(routine);
	}

	IEnumerator AnimateText(string text, int speed)
	{
		// At speed 80 each character waits 1/80 = 0.0125 s, so a 100-character hint takes about
		// 1.25 s, or longer if frames are slower than that.
		for(int length = 1; length <= text.Length; )
		{
			TutorialText.text = text.Substring(0, length++);
			yield return new WaitForSeconds(1.0f/speed);
		}
	}
	#endregion

	#region Toggle Objects
	void showFireArrow()
	{
		if(ButtonFire!=null)
		{
			ButtonFire.gameObject.SetActive(true);
			LeanTween.scale(ButtonFire.gameObject,Vector2.one*0.7f,0.5f).setLoopPingPong();
		}
	}

	void hideFiringArrow()
	{
		if(ButtonFire!=null){
			ButtonFire.gameObject.SetActive(false);
		}
	}

	public void enableButtons()
	{
		Fire.SetActive (true);
		Zoom.SetActive (true);
		Pause.SetActive (true);
		Joystick.SetActive (true);
		Gun.SetActive (true);
		ButtonFire.gameObject.SetActive (false);
		// The delay keeps the panel up for one more second after the controls come back.
		Invoke("disablePanel",1f);
	}

	public void disableButtons(){
		Fire.SetActive (false);
		Zoom.SetActive (false);
		Pause.SetActive (false);
		Joystick.SetActive (false);
		Gun.SetActive (false);
	}

	public void disablePanel()
	{
		TutorialPanel.gameObject.SetActive (false);
	}
	#endregion
}

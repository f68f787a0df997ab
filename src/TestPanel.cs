using UnityEngine;

public class TestPanel : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void AddXP (){
		// Grants 100 XP. Unlike the currency methods, it doesn't refresh the MainMenu display.
		ServerPreference.AddXP (100); 
	}

	void AddGold(){
		ServerPreference.AddGold (1000);
		// Refreshes the shown balance after the grant.
		FindObjectOfType<MainMenu> ().reloadCash ();
	}

	void AddSilver(){
		ServerPreference.AddCash (10000);
		FindObjectOfType<MainMenu> ().reloadCash ();
	}

}

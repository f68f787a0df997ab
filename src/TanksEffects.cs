using UnityEngine;

public class TanksEffects : MonoBehaviour {

	public  GameObject[] snowSpurt;

    public GameObject[] MudSpurt;
	// Use this for initialization
	void Start () {
		// Level 12 and below show snow spurts. Higher levels show mud. Only one of the two sets is
		// ever enabled.
		if (Constants.Selected_Level <= 12) {
			foreach (GameObject g in snowSpurt)
				g.SetActive (true);
		} else if (Constants.Selected_Level > 12) {
			foreach (GameObject g in MudSpurt)
				g.SetActive (true);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
		}
}

using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class ItemLockUnlockDetail : MonoBehaviour {

	public IDictionary<int, int> TankLevelUnlockMapping = new Dictionary<int, int>() { {1,1},{2,2},{3,4},{4,6},{5,7} };

	public  bool IsTankUnlocked(int tank)
	{
		// The key is the tank number, the value the XP level needed. For example, tank 3 needs
		// level 4. Tank numbers outside 1–5 throw KeyNotFoundException.
		if (TankLevelUnlockMapping [tank] <= PreferenceManager.getXP_LEVEL ())
			return true;
		return false;
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

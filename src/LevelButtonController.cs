/*
 * One level button in a level list. LevelButtonsInitializer calls init with the player's XP, and
 * init fetches the three state children by name, loads the level's data, and shows the current or
 * locked state. A press is forwarded back to the initializer.
 */
using UnityEngine;

public class LevelButtonController : MonoBehaviour {
	public int Episode=1;
	public int level=1;
	public int unlockXP=1;
	public string message = "Kill 2 Dragons.";
	public int reward=10;
	public bool isSniperLevel=true;
	public enum MissionType
	{
		StandAndDeliever,
		AtoB
	}
	public MissionType type;
	public bool isLocked=true;
	public int xp;
	public int kp;
	public GameObject currentState;
	public GameObject lockedState;
	public GameObject previosState;
	LevelButtonsInitializer initHandler;
	public TextMesh[] missionNoTxt; 
	public TextMesh[] KPCount;
	public Transform bar;
	public GameObject SelectedState;

	private int xpNew, kpNew;


	/// <summary>
	/// Needs children named SerialCurrent, SerialNew and SerialOld. Level data uses a zero-based
	/// index, so level 3 reads entry 2. Example: unlockXP 300 and currentXP 250 show the locked
	/// state and leave isLocked true.
	/// </summary>
	public void init(int currentXP,LevelButtonsInitializer initalizer)
	{
		initHandler =initalizer;
		currentState=transform.FindChild("SerialCurrent").gameObject;
		lockedState=transform.FindChild("SerialNew").gameObject;
		previosState=transform.FindChild("SerialOld").gameObject;
		LevelData LData=LevelDataLoader.Instance.getLevelData(Episode,level-1);
		// xp and kp both receive the same value from LMC.calculateKp.
		xp = kp = LMC.calculateKp(LData);
		
		if(unlockXP<=currentXP)
		{
			currentState.SetActive(true);
			lockedState.SetActive(false);
			isLocked=false;
			
		}
		else
		{
			currentState.SetActive(false);
			lockedState.SetActive(true);
		}
	}
	
	private void  OnSerialHuntPressed()
	{
		initHandler.LevelSelected(this); 
	}
}

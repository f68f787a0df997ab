/*
 * Sets up every child level button with the player's XP and tracks the highest unlocked level. It
 * gives that button a pressed sprite, hides it for half a second, and then pulses it. When a
 * button is pressed, it writes the chosen level's reward, message, XP and data into Constants and
 * LMC, and then tells MainMenu to start play.
 */
using UnityEngine;
using System;
using GameAnalyticsSDK;

public class LevelButtonsInitializer : MonoBehaviour {
	private int selectedLevel;
	public tk2dUIScrollableArea scroll;
	public Transform content;
	public static event Action OnLevel2Selected = delegate{ };

	private ScaleAnimation anim;

	public static int ButtonController;

	private int recentLevelNo;
	private GameObject recentLevelObject;

	/// <summary>
	/// Repeats Start's button setup without the highlight step. The highest-level tracking carries
	/// over between calls, so only a higher unlocked level replaces the tracked button.
	/// </summary>
	public void StartPublic()
	{
		selectedLevel=PreferenceManager.getLevelNumber();
		
		int currentXP=Constants.getPlayerXp();
		int size=transform.childCount;
		for(int i=0;i<size;i++)
		{
			// Every direct child is expected to carry a LevelButtonController; a child without one
			// makes this line throw.
			transform.GetChild(i).GetComponent<LevelButtonController>().init(currentXP,this);
			SetLatestLevelAnim(transform.GetChild(i).gameObject);
		}
	}

	void Start () {		
		selectedLevel=PreferenceManager.getLevelNumber();
		
		int currentXP=Constants.getPlayerXp();
		int size=transform.childCount;
		for(int i=0;i<size;i++)
		{
			transform.GetChild(i).GetComponent<LevelButtonController>().init(currentXP,this);
			SetLatestLevelAnim(transform.GetChild(i).gameObject);
		}
		updateObject();
	}

	private void SetLatestLevelAnim(GameObject obj){

		if(!obj.GetComponent<LevelButtonController>().isLocked){
			int i = obj.GetComponent<LevelButtonController>().level;
			// The comparison is strict and recentLevelNo starts at 0, so a tie keeps the earlier
			// child and a level of 0 or less is never tracked.
			if(i > recentLevelNo){
				recentLevelNo = i;
				if(recentLevelNo > 0)
				recentLevelObject = obj;
			}
		}
	}





	/// <summary>
	/// Same selection as SetLatestLevelAnim, but the result is kept in the static Constants fields,
	/// so it persists across instances.
	/// </summary>
	private void SetLatestLevelAnimNew(GameObject obj){
		
		if(!obj.GetComponent<LevelButtonController>().isLocked){
			int i = obj.GetComponent<LevelButtonController>().level;
			if(i > Constants.LatestLevelNo){
				Constants.LatestLevelNo = i;
				if(Constants.LatestLevelNo > 0)
					Constants.recentLevelOBJ = obj;
			}
		}
	}

	private void updateObject(){
		if(recentLevelNo > 0 && recentLevelObject!=null){
			
			recentLevelObject.GetComponent<LevelButtonController>().currentState.GetComponent<tk2dButton>().buttonUpSprite="current-level-bg-pressed";
			recentLevelObject.GetComponent<LevelButtonController>().currentState.GetComponent<tk2dButton>().buttonPressedSprite="current-level-bg-pressed";
			recentLevelObject.GetComponent<LevelButtonController>().currentState.GetComponent<tk2dButton>().buttonDownSprite="current-level-bg-pressed";
			
			recentLevelObject.GetComponent<LevelButtonController>().currentState.GetComponent<tk2dSprite>().SetSprite("current-level-bg-pressed");
			
			// Hiding the button and reactivating it after 0.5 seconds in ActiveAgain delays the
			// ping-pong scale to 0.9 until the sprite swap has been applied.
			recentLevelObject.SetActive(false);
			
			Invoke("ActiveAgain",0.5f);
			
			
			
			
		}
	}
	private void ActiveAgain()
	{
		recentLevelObject.SetActive(true);
		LeanTween.scale(recentLevelObject,Vector2.one*0.9f,0.8f).setLoopPingPong();
	}

	private void updateObjectNew(){
		if(Constants.LatestLevelNo > 0 && Constants.recentLevelOBJ!=null){

			LeanTween.scale(Constants.recentLevelOBJ,Vector2.one*0.9f,0.8f).setLoopPingPong();



		}
	}
	
	public void LevelSelected(LevelButtonController info)
	{
		// The level number comes from the button GameObject's name, which must be an integer
		// string such as "7"; any other name makes int.Parse throw.
		selectedLevel=int.Parse(info.gameObject.name);

	
		SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenuScreen:PlayButtonMainMenu:TankArea:Battle:MissionScreen:Mission" + selectedLevel);
		
		Tank3DMenuTutorialManager.SetTutorialLevelTrack(selectedLevel);
		
		// Only level 2 raises OnLevel2Selected, and it does so before the Constants fields are
		// updated.
		if(selectedLevel==2)
		{
			OnLevel2Selected( );
		}
		
		Constants.CashReward=info.reward;
		Constants.Level_Message=info.message;
		Constants.Level_XP = info.xp;
		Constants.Selected_Level=selectedLevel;
		Constants.CurrentLevelRequiresSniper=info.isSniperLevel;
		
		// Loads data from Constants.CURRENT_EPISODE with the zero-based index, not from the
		// button's own Episode field.
		LevelData Ldata=LevelDataLoader.Instance.getLevelData(Constants.CURRENT_EPISODE,selectedLevel-1);
		
		LMC.currentLevelData=Ldata;
		FindObjectOfType<MainMenu>().SendMessage("OnPlayButtonPressed");
	}

	public void setScrollPos(LevelButtonController info){
		Vector3 contPos = content.position;
		Vector3 infoPos = info.transform.position;
		contPos.y = 0;
		contPos.z = 0;
		infoPos.y = 0;
		infoPos.z = 0;
		// Only the x offset is measured, and the distance is unsigned, so buttons to the left and
		// right map alike. Example: content x 0, button x 3 and ContentLength 12 give a scroll
		// value of 0.25.
		float distFromCenter = Vector3.Distance(contPos,infoPos);
		scroll.Value = distFromCenter/scroll.ContentLength;
	}
}

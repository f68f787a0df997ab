/*
 * Runs the in-app purchase screen. Tapping the gold or cash entry slides its panel in and the two
 * entry buttons out. The back action either closes the open panel or leaves the screen. Each offer
 * handler sends a GameAnalytics design event and then starts the matching InAppHandler purchase.
 * Scene is the only state these handlers share, and it decides what back does. Event names are
 * built from the shared Constants.IAPEventFlowString, which the logging gold and cash entries
 * extend once each, so later purchase events carry the path the player took to the offer.
 */
using UnityEngine;
using GameAnalyticsSDK;

public class IAPScreenManager : MonoBehaviour {

    /// <summary>
    /// Tween animators are moved by index into their position arrays. In these handlers index 0 is
    /// used for the in-view state and index 1 for the dismissed state.
    /// </summary>
    public AnimateTweenUsingPositionArray CoinsPanel;
    public AnimateTweenUsingPositionArray CashPanel;
    public AnimateTweenUsingPositionArray CoinsButton;
    public AnimateTweenUsingPositionArray CashButton;
    public AnimateTweenUsingPositionArray IAPScreen;
    /// <summary>
    /// Holds 0 while the entry buttons are showing and 1 while a gold or cash panel is open. As an
    /// unassigned int field it starts at 0.
    /// </summary>
    int Scene;
    /// <summary>
    /// Optional: onBACK checks it for null before clearing its isIAPView flag.
    /// </summary>
    public MainMenu MenuScript;

	// Use this for initialization
	void Start () {

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Shows the gold panel and hides both entry buttons. The analytics step appends ":AddGold" at
    /// most once per flow string. For example, "Shop" becomes "Shop:AddGold" and that whole string
    /// is sent; a second tap finds "AddGold" already present and sends nothing.
    /// </summary>
    void onGetCoins(){
		Scene=1;
		CoinsPanel.MoveToPostion(0,false,0.3f);
		CoinsButton.MoveToPostion(1,false,0.2f);
		CashButton.MoveToPostion(1,false,0f);

        if (!Constants.IAPEventFlowString.Contains("AddGold"))
        {
            Constants.IAPEventFlowString += ":AddGold";
            GameAnalytics.NewDesignEvent(Constants.IAPEventFlowString);
        }
    }

    /// <summary>
    /// Cash counterpart of onGetCoins with a guarded ":AddCash" step. Once both entries have
    /// logged, the flow string holds both segments in the order they were first opened.
    /// </summary>
    void onGetCash(){
		Scene=1;
		CashPanel.MoveToPostion(0,false,0.3f);
		CoinsButton.MoveToPostion(1,false,0.2f);
		CashButton.MoveToPostion(1,false,0f);

        if (!Constants.IAPEventFlowString.Contains("AddCash"))
        {
            Constants.IAPEventFlowString += ":AddCash";
            GameAnalytics.NewDesignEvent(Constants.IAPEventFlowString);
        }

    }

    /// <summary>
    /// Makes the same panel and button moves as onGetCoins but never touches IAPEventFlowString, so
    /// later purchase events are not affected.
    /// </summary>
    void onGetCoinsNoGa()
    {
        Scene = 1;
        CoinsPanel.MoveToPostion(0, false, 0.3f);
        CoinsButton.MoveToPostion(1, false, 0.2f);
        CashButton.MoveToPostion(1, false, 0f);
    }

    void onGetCashNoGa()
    {
        Scene = 1;
        CashPanel.MoveToPostion(0, false, 0.3f);
        CoinsButton.MoveToPostion(1, false, 0.2f);
        CashButton.MoveToPostion(1, false, 0f);
    }

    /// <summary>
    /// Back works on two levels: with a panel open (Scene 1) it returns to the entry buttons,
    /// otherwise it dismisses the whole IAP screen.
    /// </summary>
    void onBACK(){
		if(Scene==0){
            if (MenuScript != null)
            {
                MenuScript.isIAPView = false;
            }
			IAPScreen.MoveToPostion(1,false,0f);
			CoinsButton.MoveToPostion(0,false,2f);
			CashButton.MoveToPostion(0,false,2f);
			
		}
		else{
			// Both panels go to position 1 whichever one was open, so this branch doesn't need to
			// know which it was. Resetting Scene makes the next back leave the screen.
			Scene=0;
			CoinsButton.MoveToPostion(0,false,0.5f);
			CashButton.MoveToPostion(0,false,0.5f);
			CoinsPanel.MoveToPostion(1,false,0f);
			CashPanel.MoveToPostion(1,false,0f);
		}
	}

	/// <summary>
	/// Sends the flow string plus ":BuyGold" and the InAppHandler.Coins1 value as the start event,
	/// hooks the outcome handlers, and then starts the purchase.
	/// </summary>
	void Offer1Selected(){

        // The lambdas below capture this local string, so ":Fail" or ":Success" is appended to the
        // exact text sent at the start, even if IAPEventFlowString changes in the meantime.
        string gaString = Constants.IAPEventFlowString + ":BuyGold" + InAppHandler.Coins1;
        GameAnalytics.NewDesignEvent(gaString);
        // InAppHandler clears these handlers once the purchase ends, so each fires once, for
        // this tap's purchase only.
        InAppHandler.InAppCanceled += () => {
            GameAnalytics.NewDesignEvent(gaString + ":Fail");
        };
        InAppHandler.InAppCompleted += () => {
            GameAnalytics.NewDesignEvent(gaString + ":Success");
        };
        

        // Handlers are attached before this call, so an outcome raised while the call is still
        // running is already logged.
        InAppHandler.Purchase_Coins1 ();
	}
	/// <summary>
	/// Same pattern as Offer1Selected with Coins2. Offer3 to Offer6 continue it with Coins3 to
	/// Coins6.
	/// </summary>
	void Offer2Selected(){

        string gaString = Constants.IAPEventFlowString + ":BuyGold" + InAppHandler.Coins2;
        GameAnalytics.NewDesignEvent(gaString);
        InAppHandler.InAppCanceled += () => {
            GameAnalytics.NewDesignEvent(gaString + ":Fail");
        };
        InAppHandler.InAppCompleted += () => {
            GameAnalytics.NewDesignEvent(gaString + ":Success");
        };

        InAppHandler.Purchase_Coins2 ();
	}
	void Offer3Selected(){

        string gaString = Constants.IAPEventFlowString + ":BuyGold" + InAppHandler.Coins3;
        GameAnalytics.NewDesignEvent(gaString);
        InAppHandler.InAppCanceled += () => {
            GameAnalytics.NewDesignEvent(gaString + ":Fail");
        };
        InAppHandler.InAppCompleted += () => {
            GameAnalytics.NewDesignEvent(gaString + ":Success");
        };

        InAppHandler.Purchase_Coins3 ();
	}
	void Offer4Selected(){

        string gaString = Constants.IAPEventFlowString + ":BuyGold" + InAppHandler.Coins4;
        GameAnalytics.NewDesignEvent(gaString);
        InAppHandler.InAppCanceled += () => {
            GameAnalytics.NewDesignEvent(gaString + ":Fail");
        };
        InAppHandler.InAppCompleted += () => {
            GameAnalytics.NewDesignEvent(gaString + ":Success");
        };

        InAppHandler.Purchase_Coins4 ();

	}
	void Offer5Selected(){

        string gaString = Constants.IAPEventFlowString + ":BuyGold" + InAppHandler.Coins5;
        GameAnalytics.NewDesignEvent(gaString);
        InAppHandler.InAppCanceled += () => {
            GameAnalytics.NewDesignEvent(gaString + ":Fail");
        };
        InAppHandler.InAppCompleted += () => {
            GameAnalytics.NewDesignEvent(gaString + ":Success");
        };
        
        InAppHandler.Purchase_Coins5 ();
	}
	void Offer6Selected(){

        string gaString = Constants.IAPEventFlowString + ":BuyGold" + InAppHandler.Coins6;
        GameAnalytics.NewDesignEvent(gaString);
        InAppHandler.InAppCanceled += () => {
            GameAnalytics.NewDesignEvent(gaString + ":Fail");
        };
        InAppHandler.InAppCompleted += () => {
            GameAnalytics.NewDesignEvent(gaString + ":Success");
        };

        InAppHandler.Purchase_Coins6 ();
	}
	/// <summary>
	/// Offer6a continues the gold sequence with Coins7 and Purchase_Coins7.
	/// </summary>
	void Offer6aSelected(){

        string gaString = Constants.IAPEventFlowString + ":BuyGold" + InAppHandler.Coins7;
        GameAnalytics.NewDesignEvent(gaString);
        InAppHandler.InAppCanceled += () => {
            GameAnalytics.NewDesignEvent(gaString + ":Fail");
        };
        InAppHandler.InAppCompleted += () => {
            GameAnalytics.NewDesignEvent(gaString + ":Success");
        };

        InAppHandler.Purchase_Coins7 ();
	}
	void Offer6bSelected(){

	}
	/// <summary>
	/// Cash offers use the same pattern with ":BuyCash". Offer7 to Offer12 map to Cash1 to Cash6.
	/// </summary>
	void Offer7Selected(){

        string gaString = Constants.IAPEventFlowString + ":BuyCash" + InAppHandler.Cash1;
        GameAnalytics.NewDesignEvent(gaString);
        InAppHandler.InAppCanceled += () => {
            GameAnalytics.NewDesignEvent(gaString + ":Fail");
        };
        InAppHandler.InAppCompleted += () => {
            GameAnalytics.NewDesignEvent(gaString + ":Success");
        };

        InAppHandler.Purchase_Cash1 ();
	}
	void Offer8Selected(){

        string gaString = Constants.IAPEventFlowString + ":BuyCash" + InAppHandler.Cash2;
        GameAnalytics.NewDesignEvent(gaString);
        InAppHandler.InAppCanceled += () => {
            GameAnalytics.NewDesignEvent(gaString + ":Fail");
        };
        InAppHandler.InAppCompleted += () => {
            GameAnalytics.NewDesignEvent(gaString + ":Success");
        };

        InAppHandler.Purchase_Cash2 ();
	}
	void Offer9Selected(){

        string gaString = Constants.IAPEventFlowString + ":BuyCash" + InAppHandler.Cash3;
        GameAnalytics.NewDesignEvent(gaString);
        InAppHandler.InAppCanceled += () => {
            GameAnalytics.NewDesignEvent(gaString + ":Fail");
        };
        InAppHandler.InAppCompleted += () => {
            GameAnalytics.NewDesignEvent(gaString + ":Success");
        };

        InAppHandler.Purchase_Cash3 ();
	}
	void Offer10Selected(){

        string gaString = Constants.IAPEventFlowString + ":BuyCash" + InAppHandler.Cash4;
        GameAnalytics.NewDesignEvent(gaString);
        InAppHandler.InAppCanceled += () => {
            GameAnalytics.NewDesignEvent(gaString + ":Fail");
        };
        InAppHandler.InAppCompleted += () => {
            GameAnalytics.NewDesignEvent(gaString + ":Success");
        };

        InAppHandler.Purchase_Cash4 ();
	}
	void Offer11Selected(){

        string gaString = Constants.IAPEventFlowString + ":BuyCash" + InAppHandler.Cash5;
        GameAnalytics.NewDesignEvent(gaString);
        InAppHandler.InAppCanceled += () => {
            GameAnalytics.NewDesignEvent(gaString + ":Fail");
        };
        InAppHandler.InAppCompleted += () => {
            GameAnalytics.NewDesignEvent(gaString + ":Success");
        };

        InAppHandler.Purchase_Cash5 ();
	}
	void Offer12Selected(){

        string gaString = Constants.IAPEventFlowString + ":BuyCash" + InAppHandler.Cash6;
        GameAnalytics.NewDesignEvent(gaString);
        InAppHandler.InAppCanceled += () => {
            GameAnalytics.NewDesignEvent(gaString + ":Fail");
        };
        InAppHandler.InAppCompleted += () => {
            GameAnalytics.NewDesignEvent(gaString + ":Success");
        };

        InAppHandler.Purchase_Cash6 ();
	}
	/// <summary>
	/// Offer12a continues the cash sequence with Cash7 and Purchase_Cash7.
	/// </summary>
	void Offer12aSelected(){

        string gaString = Constants.IAPEventFlowString + ":BuyCash" + InAppHandler.Cash7;
        GameAnalytics.NewDesignEvent(gaString);
        InAppHandler.InAppCanceled += () => {
            GameAnalytics.NewDesignEvent(gaString + ":Fail");
        };
        InAppHandler.InAppCompleted += () => {
            GameAnalytics.NewDesignEvent(gaString + ":Success");
        };

        InAppHandler.Purchase_Cash7 ();
	}
	void Offer12bSelected(){
	}
	/// <summary>
	/// Starts the purchase before logging and registers no outcome handlers, so only the attempt is
	/// recorded. The event is keyed by the saved level number, e.g. "Level12:Store:RemoveAds", not
	/// by IAPEventFlowString.
	/// </summary>
	void removeAdsSelected(){
		InAppHandler.Purchase_AdRemoval ();

        GameAnalytics.NewDesignEvent("Level" + PreferenceManager.getLevelNumber() + ":Store:RemoveAds");
	}
}

/*
 * Runs Google Play in-app billing through the Prime31 plugin and turns verified purchases into
 * in-game currency and an ad-removal flag. A single persistent instance initializes billing once,
 * subscribes to the plugin's events while enabled, and queries inventory as soon as billing is
 * reported supported. Owned or newly bought items are sent to ServerCallHandler for receipt
 * verification. Only a successful verification consumes the product, credits gold or cash through
 * ServerPreference, and raises the static events that screens listen to. The static Purchase_*
 * methods start a purchase, and the results come back asynchronously through the plugin event
 * handlers.
 */
using UnityEngine;
using Prime31;
using System;
using System.Collections.Generic;
using System.Linq;
using GameAnalyticsSDK;

public class InAppHandler: MonoBehaviour {

	public const string InAppID_AdRemoval = "tsb.noads";

	public const string InAppID_Coins1 = "wtb0001";
	public const string InAppID_Coins2 = "wtb0002";
	public const string InAppID_Coins3 = "wtb0003";
	public const string InAppID_Coins4 = "wtb0004";
	public const string InAppID_Coins5 = "wtb.0005";
	public const string InAppID_Coins6 = "wtb0006";
	public const string InAppID_Coins7 = "wtb0007";

	public const string InAppID_Cash1 = "wtb0008";
	public const string InAppID_Cash2 = "wtb0009";
	public const string InAppID_Cash3 = "wtb0010";
	public const string InAppID_Cash4 = "wtb0011";
	public const string InAppID_Cash5 = "wtb0012";
	public const string InAppID_Cash6 = "wtb0013";
	public const string InAppID_Cash7 = "wtb0014";

	public const  int Coins1= 15;
	public const int Coins2= 30;
	public const int Coins3= 80;
	public const int Coins4 = 165;
	public const int Coins5 = 250;
	public const int Coins6 = 520;
	public const int Coins7 = 900;
	
	
	public const int Cash1=3750;
	public const int Cash2=7500;
	public const int Cash3=20000;
	public const int Cash4=41250;
	public const int Cash5 = 62500;
	public const int Cash6 = 130000;
	public const int Cash7 = 225000;
	/// <summary>
	/// Static events start as empty delegates so they can be raised without a null check;
	/// AdStatusRecieved carries whether ads are off, and CashPurchased carries the credited amount
	/// for both gold and cash packs.
	/// </summary>
	public static event Action<bool> AdStatusRecieved = delegate{ };
	public static event Action<int> CashPurchased = delegate{ };
	/// <summary>
	/// InAppCanceled and InAppCompleted are reassigned to empty delegates after each purchase
	/// outcome, so subscribers are dropped and have to re-subscribe for every purchase.
	/// </summary>
	public static event Action InAppCanceled = delegate{ };
	public static event Action InAppCompleted = delegate{ };
	
	/// <summary>
	/// Holds the product id of the most recent Purchase_* request.
	/// </summary>
	public static  string packageId ;
	

	private bool doneInit;
	private bool shownOnce;

	/// <summary>
	/// Set to true once billing is reported supported.
	/// </summary>
	public  static bool ShouldQueryInventory=false ;

	/// <summary>
	/// Static, and set to false only by this initializer, so after it becomes true no later
	/// inventory query raises AdStatusRecieved(false).
	/// </summary>
	public static bool areAdsDisabled=false;
	
	public static event Action ContinuePurchased;
	
	public static event Action AirstrikePurchased;
	
	void  Start ()
	{
		// Keeps this handler alive across scene loads, so its plugin subscriptions outlive the
		// scene that created it.
		DontDestroyOnLoad(this);
		initialize();
	}
	/// <summary>
	/// Static so every caller shares the guard, including InAppScreenHandler.Start, which calls
	/// initialize again and only gets the log message.
	/// </summary>
	private static bool initialized=false;
	public static void initialize()
	{
		
		if(initialized==false)
		{
			string key = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
			
			Prime31.GoogleIAB.init ( key );
			Debug.Log("after init");
			initialized=true;
		}
		else
		{
			Debug.Log("InApp Already initialized.");
		}
	}
	
	void OnEnable()
	{
		#region Unity Billing
		// Handlers are attached on enable and detached in OnDisable in the same set, so plugin
		// callbacks reach this object only while it is enabled.
		Prime31.GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		Prime31.GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		Prime31.GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		Prime31.GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		Prime31.GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		Prime31.GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		Prime31.GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		Prime31.GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		Prime31.GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
		#endregion
	}
	void AdStatus(bool status)
	{
		print("Ad Status = "+status);
	}

	void OnDisable()
	{
		#region Unity Billing

		
		Prime31.GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		Prime31.GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		Prime31.GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		Prime31.GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		Prime31.GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
		Prime31.GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		Prime31.GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		Prime31.GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		Prime31.GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
		#endregion
	}
	
	void OnDestroy()
	{

	}
	
	#region IAP Consumption

	
	void itemDataRequestFailedEvent()
	{
		Debug.Log( "itemDataRequestFailedEvent" );
	}
	
	
	void purchaseUpdatesRequestFailedEvent()
	{
		Debug.Log( "purchaseUpdatesRequestFailedEvent" );
	}
	
	
	void onSdkAvailableEvent( bool isTestMode )
	{
		Debug.Log( "onSdkAvailableEvent. isTestMode: " + isTestMode );
	}
	
	
	void onGetUserIdResponseEvent( string userId )
	{
		Debug.Log( "onGetUserIdResponseEvent: " + userId );
	}

	#endregion


	//Android
#region Unity Billing


	void billingSupportedEvent()
	{
		Debug.Log( "billingSupportedEvent" );
		// Billing support triggers an immediate inventory query for the fourteen coin and cash
		// products, and owned items are then processed in queryInventorySucceededEvent.
		ShouldQueryInventory=true;
		Prime31.GoogleIAB.queryInventory(new string[]{InAppID_Coins1, InAppID_Coins2,InAppID_Coins3,InAppID_Coins4,InAppID_Coins5,InAppID_Coins6,InAppID_Coins7,InAppID_Cash1,InAppID_Cash2,InAppID_Cash3,InAppID_Cash4,InAppID_Cash5,InAppID_Cash6,InAppID_Cash7} );
	}
	
	
	void billingNotSupportedEvent( string error )
	{
		Debug.Log( "billingNotSupportedEvent: " + error );
	}

	
	void purchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log( "purchaseSucceededEvent: " + purchase );
	}

	/// <summary>
	/// Each owned ad-removal purchase switches ads off directly, without server verification; every
	/// other owned purchase goes to verification, which consumes and credits it on success.
	/// </summary>
	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		Debug.Log( string.Format( "queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count ) );
		Prime31.Utils.logObject( purchases );
		Prime31.Utils.logObject( skus );
		for(int i=0;i<purchases.Count;i++)
		{
			GooglePurchase p=purchases[i];
			if(p.productId.Equals(InAppID_AdRemoval))
			{
				AdStatusRecieved(true);
				areAdsDisabled=true;
				
			}
			else
			{
				verifyReceiptForAndroid(p.originalJson,p.signature);
			}
		}
		// AdStatusRecieved(false) is raised once after the loop, and only if no ad-removal
		// purchase was found.
		if(!areAdsDisabled)
			AdStatusRecieved(false);
	}
	
	
	void queryInventoryFailedEvent( string error )
	{
		Debug.Log( "queryInventoryFailedEvent: " + error );
	}
	
	
	void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature )
	{
		Debug.Log( "purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature );
		
		
		// Unverified purchase data is never credited here; crediting happens only in the
		// verification callback.
		verifyReceiptForAndroid(purchaseData,signature);
		
	}
	public void verifyReceiptForAndroid(string purchaseData , string signature)
	{
		
		Debug.Log("verifyReceiptForAndroid. purchaseData: " + purchaseData + ", signature: " + signature);
		
		// The server callback is asynchronous; on success the sku it returns, not any local value,
		// decides what is credited.
		ServerCallHandler.VerifyInappPurchase(this,purchaseData,signature, delegate(ServerConstants.ResponceStatusCodes code, string msg ,string sku)
		                                      {
			switch(code)
			{
			case ServerConstants.ResponceStatusCodes.Success:
				ServerCallHandler.PrintMessageInLog("Verification Success: "+msg);
				Debug.Log("Purchase successful with Product_id: "+sku);
				updateDataOnInAppSuccess(sku);
				break;
			default:
				ServerCallHandler.PrintMessageInLog("Verification Failed: "+msg);
				// A failed verification clears both one-shot listeners without raising
				// InAppCanceled, so waiting screens get no callback.
				InAppCanceled=delegate{ };
				InAppCompleted=delegate{ };
				break;
			}
			
		});
		
	}
	
	/// <summary>
	/// Example: sku "wtb0009" consumes that product, adds 7500 cash, and raises
	/// CashPurchased(7500). An unrecognized sku credits nothing, but InAppCompleted still fires.
	/// </summary>
	void updateDataOnInAppSuccess( string purchase )
	{
		string level =PreferenceManager.getLevelNumber().ToString();
		Debug.Log("purchaseSucceededEvent: " + purchase );
	
		// Every verified sku, not only the ad-removal one, raises AdStatusRecieved(true) and sets
		// areAdsDisabled before the sku-specific branch runs.
		AdStatusRecieved(true);
		areAdsDisabled=true;
  	
		if(purchase.Equals(InAppID_AdRemoval))
		{
			AdStatusRecieved(true);
			areAdsDisabled=true;
		}
		else if(purchase.Equals(InAppID_Coins1))
		{
			// Each consumable is consumed before it is credited, so it can be bought again and is
			// not returned as owned by a later inventory query.
			Prime31.GoogleIAB.consumeProduct(InAppID_Coins1);
			
			ServerPreference.AddGold(InAppHandler.Coins1);
			CashPurchased(Coins1);
			

		}
		else if(purchase.Equals(InAppID_Coins2))
		{
			Prime31.GoogleIAB.consumeProduct(InAppID_Coins2);
			
			ServerPreference.AddGold(InAppHandler.Coins2);
			CashPurchased(Coins2);
			
			
			
		}
		else if(purchase.Equals(InAppID_Coins3))
		{
			Prime31.GoogleIAB.consumeProduct(InAppID_Coins3);
			
			ServerPreference.AddGold(InAppHandler.Coins3);
			CashPurchased(Coins3);
			
			
		}
		else if(purchase.Equals(InAppID_Coins4))
		{
			Prime31.GoogleIAB.consumeProduct(InAppID_Coins4);
			
			ServerPreference.AddGold(InAppHandler.Coins4);
			CashPurchased(Coins4);
			

			
			
		}
		else if(purchase.Equals(InAppID_Coins5))
		{
			Prime31.GoogleIAB.consumeProduct(InAppID_Coins5);
			
			ServerPreference.AddGold(InAppHandler.Coins5);
			CashPurchased(Coins5);
		}
		else if(purchase.Equals(InAppID_Coins6))
		{
			Prime31.GoogleIAB.consumeProduct(InAppID_Coins6);
			
			ServerPreference.AddGold(InAppHandler.Coins6);
			CashPurchased(Coins6);
		}
		else if(purchase.Equals(InAppID_Coins7))
		{
			Prime31.GoogleIAB.consumeProduct(InAppID_Coins7);
			
			ServerPreference.AddGold(InAppHandler.Coins7);
			CashPurchased(Coins7);
		}
			
		else if(purchase.Equals(InAppID_Cash1))
		{
			Prime31.GoogleIAB.consumeProduct(InAppID_Cash1);
			
			ServerPreference.AddCash(InAppHandler.Cash1);
			CashPurchased(Cash1);
			
			
			
		}
		else if(purchase.Equals(InAppID_Cash2))
		{
			Prime31.GoogleIAB.consumeProduct(InAppID_Cash2);
			
			ServerPreference.AddCash(InAppHandler.Cash2);
			CashPurchased(Cash2);

		}
		else if(purchase.Equals(InAppID_Cash3))
		{
			Prime31.GoogleIAB.consumeProduct(InAppID_Cash3);
			
			ServerPreference.AddCash(InAppHandler.Cash3);
			CashPurchased(Cash3);
		}
		else if(purchase.Equals(InAppID_Cash4))
		{
			Prime31.GoogleIAB.consumeProduct(InAppID_Cash4);
			
			ServerPreference.AddCash(InAppHandler.Cash4);
			CashPurchased(Cash4);
			
			
		}
		else if(purchase.Equals(InAppID_Cash5))
		{
			Prime31.GoogleIAB.consumeProduct(InAppID_Cash5);
			
			ServerPreference.AddCash(InAppHandler.Cash5);
			CashPurchased(Cash5);
		}
		else if(purchase.Equals(InAppID_Cash6))
		{
			Prime31.GoogleIAB.consumeProduct(InAppID_Cash6);
			
			ServerPreference.AddCash(InAppHandler.Cash6);
			CashPurchased(Cash6);
		}
		else if(purchase.Equals(InAppID_Cash7))
		{
			Prime31.GoogleIAB.consumeProduct(InAppID_Cash7);
			
			ServerPreference.AddCash(InAppHandler.Cash7);
			CashPurchased(Cash7);
		}
		// Completion listeners run before both events are reset to empty delegates.
		InAppCompleted();
		InAppCanceled=delegate{ };
		InAppCompleted=delegate{ };
	

				
	}
	
	
	void purchaseFailedEvent( string error, int errorCode )
	{
		Debug.Log( "purchaseFailedEvent: " + error );
		// The store error text is matched by substring. An already-owned item triggers a fresh
		// inventory query, which then verifies and consumes it through
		// queryInventorySucceededEvent instead of cancelling.
		if(error.Contains("Item Already Owned"))
		{
			Debug.Log("Item Already Owned, now querying");
			Prime31.GoogleIAB.queryInventory(new string[]{InAppID_Coins1, InAppID_Coins2,InAppID_Coins3,InAppID_Coins4,InAppID_Coins5,InAppID_Coins6,InAppID_Coins7,InAppID_Cash1,InAppID_Cash2,InAppID_Cash3,InAppID_Cash4,InAppID_Cash5,InAppID_Cash6,InAppID_Cash7} );

		}
		else
		{
			InAppCanceled();
			InAppCanceled=delegate{ };
			InAppCompleted=delegate{ };
		}
		
	}
	
	
	void consumePurchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log( "consumePurchaseSucceededEvent: " + purchase );
	}
	
	
	void consumePurchaseFailedEvent( string error )
	{
		Debug.Log( "consumePurchaseFailedEvent: " + error );
	}

	#endregion



	

	


	// IN APP 

	public static void Purchase_AdRemoval()
	{
		// Ad removal has no consume call anywhere in the handler, so it stays owned and is picked
		// up by later inventory queries.
		packageId=InAppID_AdRemoval;
		Debug.Log("Purchasing ad removal" );
		Prime31.GoogleIAB.purchaseProduct(InAppID_AdRemoval);
	}

	//Android
	public static void Purchase_Cash1()
	{
		packageId=InAppID_Cash1;
		Prime31.GoogleIAB.purchaseProduct(InAppID_Cash1);
	}
	public static void Purchase_Cash2()
	{
		packageId=InAppID_Cash2;
		Prime31.GoogleIAB.purchaseProduct(InAppID_Cash2);
	}
	
	public static void Purchase_Cash3()
	{
		packageId=InAppID_Cash3;
		Prime31.GoogleIAB.purchaseProduct(InAppID_Cash3);
	}
	
	public static void Purchase_Cash4()
	{
		packageId=InAppID_Cash4;
		
		Prime31.GoogleIAB.purchaseProduct(InAppID_Cash4);
	}
	public static void Purchase_Cash5()
	{
		packageId=InAppID_Cash5;
		Prime31.GoogleIAB.purchaseProduct(InAppID_Cash5);
	}
	public static void Purchase_Cash6()
	{
		packageId=InAppID_Cash6;
		Prime31.GoogleIAB.purchaseProduct(InAppID_Cash6);
	}
	public static void Purchase_Cash7()
	{
		packageId=InAppID_Cash7;
		Prime31.GoogleIAB.purchaseProduct(InAppID_Cash7);
	}
	
	public static void Purchase_Coins1()
	{
		packageId=InAppID_Coins1;
		Prime31.GoogleIAB.purchaseProduct(InAppID_Coins1);
	}
	
	public static void Purchase_Coins2()
	{
		packageId=InAppID_Coins2;
		Prime31.GoogleIAB.purchaseProduct(InAppID_Coins2);
	}
	
	public static void Purchase_Coins3()
	{
		packageId=InAppID_Coins3;
		
		Prime31.GoogleIAB.purchaseProduct(InAppID_Coins3);
	}
	
	public static void Purchase_Coins4()
	{
		packageId=InAppID_Coins4;
		Prime31.GoogleIAB.purchaseProduct(InAppID_Coins4);
	}
	public static void Purchase_Coins5()
	{
		packageId=InAppID_Coins5;
		Prime31.GoogleIAB.purchaseProduct(InAppID_Coins5);
	}
	public static void Purchase_Coins6()
	{
		packageId=InAppID_Coins6;
		Prime31.GoogleIAB.purchaseProduct(InAppID_Coins6);
	}
	public static void Purchase_Coins7()
	{
		packageId=InAppID_Coins7;
		Prime31.GoogleIAB.purchaseProduct(InAppID_Coins7);
	}
	/// <summary>
	/// Uses the same product list as the billing-supported query, so restored items go through the
	/// same verification and consumption path.
	/// </summary>
	public static void RestorePurchases()
	{
		Prime31.GoogleIAB.queryInventory(new string[]{InAppID_Coins1, InAppID_Coins2,InAppID_Coins3,InAppID_Coins4,InAppID_Coins5,InAppID_Coins6,InAppID_Coins7,InAppID_Cash1,InAppID_Cash2,InAppID_Cash3,InAppID_Cash4,InAppID_Cash5,InAppID_Cash6,InAppID_Cash7} );

	}
   // IOS
	
	void purchaseSuccessfulEvent_iOS( string productID )
	{
		Debug.Log( "*****purchaseSuccessfulEvent: " + productID );
		// Only credits by raising events: there is no server verification, no consumption and no
		// ServerPreference update, and only Coins1 to Coins4 and Cash1 to Cash4 are matched.
		if(productID.Equals(InAppID_AdRemoval))
		{
			AdStatusRecieved(true);
			areAdsDisabled=true;
		}
		else if(productID.Equals(InAppID_Coins1))
		{
			CashPurchased(Coins1);
		}
		else if(productID.Equals(InAppID_Coins2))
		{
			CashPurchased(Coins2);
		}
		else if(productID.Equals(InAppID_Coins3))
		{
			CashPurchased(Coins3);
		}
		else if(productID.Equals(InAppID_Coins4))
		{
			CashPurchased(Coins4);
		}
		else if(productID.Equals(InAppID_Cash1))
		{
			CashPurchased(Cash1);
		}
		else if(productID.Equals(InAppID_Cash2))
		{
			CashPurchased(Cash2);
		}
		else if(productID.Equals(InAppID_Cash3))
		{
			CashPurchased(Cash3);
		}
		else if(productID.Equals(InAppID_Cash4))
		{
			CashPurchased(Cash4);
		}
	}
	
	void purchaseFailureEvent_iOS( string productID )
	{
		Debug.Log( "IOS: ******Store purchase fail" );
	}

}

/*
 * Sends a pending item upgrade request to the server, showing a wait screen during the call and
 * refreshing the store's gun stats and currency afterward. The callback is kept so Retry can
 * resend with it and Reset can call it after clearing pending upgrades.
 */
using System;
using UnityEngine;
public class ItemUpgradePanel : MonoBehaviour {
	private Action onComplete;
	public AnimateTweenUsingPositionArray WaitScreen;
	public ErrorScreenHandler RetryScreen;
	public NewStoreScript store;

	void Start(){
		SendItemsUpgradeRequest(()=>{});
	}

	public void SendItemsUpgradeRequest(Action onComplete) {
		// With no upgrade pending, the callback runs at once and no request or wait screen is
		// shown.
		if(!ItemUpgradeManager.getIsUpgradePending()){
			onComplete();
			return;
		}
		this.onComplete = onComplete;
		WaitScreen.MoveToPostion(0);
		ItemUpgradeManager.UpgradeItems (this, (code, msg) => {
			WaitScreen.MoveToPostion(1);
			switch(code){
			case ServerConstants.ResponceStatusCodes.Success:
				onComplete();
				Tank3DMenuTutorialManager.SetPostPlayTutorialDone(1);
				break;
			case ServerConstants.ResponceStatusCodes.FailToupdate:
			case ServerConstants.ResponceStatusCodes.StoreNotEnoughCash:
                    // Failure codes clear pending upgrades before calling back.
                    ItemUpgradeManager.Reset();
				onComplete();
				break;
                case ServerConstants.ResponceStatusCodes.StoreNotEnoughGold:
                    ItemUpgradeManager.Reset();
                    onComplete();
                    break;
			}
			// The store is refreshed for every response code, using the selected gun value minus
			// one, so a selection of 3 passes 2.
			int gunNumber = PreferenceManager.getSelectedGun() - 1;
			store.UpdateGunsStats(gunNumber);
			store.updateCashCoin();
		});
	}
	public void Retry(){
		SendItemsUpgradeRequest(onComplete);
	}
	public void Reset(){
		ItemUpgradeManager.Reset();
		onComplete();
		int gunNumber = PreferenceManager.getSelectedGun() - 1;
		store.UpdateGunsStats(gunNumber);
	}
}

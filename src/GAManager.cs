/*
 * Sends named design events to GameAnalytics through one shared instance.
 */
using UnityEngine;

public class GAManager : SingeltonBase<GAManager> {

	public void LogDesignEvent (string eventName) {
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent(eventName);
	}
}

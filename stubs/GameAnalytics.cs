// Stand-in for the GameAnalytics SDK: the analytics service is not rebuilt, each design event goes to the log.
using UnityEngine;

namespace GameAnalyticsSDK {
	public static class GameAnalytics {
		public static void NewDesignEvent (string eventName) {
			Debug.Log("Design event: " + eventName);
		}
	}
}

/*
 * Fills the store's text fields: the four saved stats of a gun with their upgrade levels, and the
 * player's coins and cash. Every value is read from PlayerPrefs at call time.
 */
using UnityEngine;

public class NewStoreScript : MonoBehaviour {
	public TextMesh damageText, zoomText, capacityText, stabilityText;
	public TextMesh damageLevelText, zoomLevelText, capacityLevelText, stabilityLevelText;
	public TextMesh goldText, cashText;

	/// <summary>
	/// gunIndex must be 0 to 3, because the stat getters always evaluate an STATCONSTANTS default,
	/// even when a value is saved.
	/// </summary>
	public void UpdateGunsStats (int gunIndex) {
		damageText.text = "" + PreferenceManager.getAirGunDamage(gunIndex);
		zoomText.text = "" + PreferenceManager.getAirGunZoom(gunIndex);
		capacityText.text = "" + PreferenceManager.getAirGunCapacity(gunIndex);
		stabilityText.text = "" + PreferenceManager.getAirGunStability(gunIndex);
		damageLevelText.text = "" + PreferenceManager.getAirGunDamageLevel(gunIndex);
		zoomLevelText.text = "" + PreferenceManager.getAirGunZoomLevel(gunIndex);
		capacityLevelText.text = "" + PreferenceManager.getAirGunCapacityLevel(gunIndex);
		stabilityLevelText.text = "" + PreferenceManager.getAirGunStabilityLevel(gunIndex);
	}

	public void updateCashCoin () {
		goldText.text = "" + Constants.getPlayerCoins();
		cashText.text = "" + Constants.getPlayerCash();
	}
}

/*
 * Wraps the PlayerPrefs keys for tutorial flags, sound, level, ads, XP level, the selected gun and
 * the per-gun stats. Each getter reads storage at call time with its own default, so a key never
 * saved reads as that default: sound on, level 1, gun 1, stat levels 0. Gun keys append the index
 * to the name, so gun 2's damage lives under AirGunDamage2.
 */
using UnityEngine;

public static class PreferenceManager {

	public static int getAirStrikeTutorialPlayed () {
		return PlayerPrefs.GetInt("AirStrikeTutorialPlayed", 0);
	}

	public static int getMinesTutorialPlayed () {
		return PlayerPrefs.GetInt("MinesTutorialPlayed", 0);
	}

	public static bool getSoundStatus () {
		// Only a stored 1 means on. A missing key defaults to 1, and any other stored value means
		// off.
		return PlayerPrefs.GetInt("SoundStatus", 1) == 1;
	}

	public static int getLevelNumber () {
		return PlayerPrefs.GetInt("LevelNumber", 1);
	}

	public static void setLevelNumber (int level) {
		PlayerPrefs.SetInt("LevelNumber", level);
	}

	public static bool AdsRemoved {
		// Stored as 1 or 0; any other stored value reads as false.
		get { return PlayerPrefs.GetInt("AdsRemoved", 0) == 1; }
		set { PlayerPrefs.SetInt("AdsRemoved", value ? 1 : 0); }
	}

	public static int getXP_LEVEL () {
		return PlayerPrefs.GetInt("XP_LEVEL", 1);
	}

	public static int getSelectedGun () {
		return PlayerPrefs.GetInt("SelectedGun", 1);
	}

	// The live gun stats; ItemUpgradeManager backs them up under the same keys prefixed "bkp".
	public static float getAirGunDamage (int index) {
		// The default array is indexed on every call, so an index outside 0 to 3 throws even when
		// the key is saved. Gun 0 defaults to 10 damage.
		return PlayerPrefs.GetFloat("AirGunDamage" + index, STATCONSTANTS.GunMinDamage[index]);
	}

	public static void setAirGunDamage (int index, float value) {
		PlayerPrefs.SetFloat("AirGunDamage" + index, value);
	}

	public static float getAirGunZoom (int index) {
		// Zoom defaults from GunMaxBarrel, for example 25 for gun 1.
		return PlayerPrefs.GetFloat("AirGunZoom" + index, STATCONSTANTS.GunMaxBarrel[index]);
	}

	public static void setAirGunZoom (int index, float value) {
		PlayerPrefs.SetFloat("AirGunZoom" + index, value);
	}

	public static float getAirGunCapacity (int index) {
		// Capacity defaults from GunMinEngine.
		return PlayerPrefs.GetFloat("AirGunCapacity" + index, STATCONSTANTS.GunMinEngine[index]);
	}

	public static void setAirGunCapacity (int index, float value) {
		PlayerPrefs.SetFloat("AirGunCapacity" + index, value);
	}

	public static float getAirGunStability (int index) {
		// Stability defaults from GunMinArmor.
		return PlayerPrefs.GetFloat("AirGunStability" + index, STATCONSTANTS.GunMinArmor[index]);
	}

	public static void setAirGunStability (int index, float value) {
		PlayerPrefs.SetFloat("AirGunStability" + index, value);
	}

	/// <summary>
	/// Stat levels are ints under separate keys, while the stats themselves are floats.
	/// </summary>
	public static int getAirGunDamageLevel (int index) {
		return PlayerPrefs.GetInt("AirGunDamageLevel" + index, 0);
	}

	public static void setAirGunDamageLevel (int index, int level) {
		PlayerPrefs.SetInt("AirGunDamageLevel" + index, level);
	}

	public static int getAirGunZoomLevel (int index) {
		return PlayerPrefs.GetInt("AirGunZoomLevel" + index, 0);
	}

	public static void setAirGunZoomLevel (int index, int level) {
		PlayerPrefs.SetInt("AirGunZoomLevel" + index, level);
	}

	public static int getAirGunCapacityLevel (int index) {
		return PlayerPrefs.GetInt("AirGunCapacityLevel" + index, 0);
	}

	public static void setAirGunCapacityLevel (int index, int level) {
		PlayerPrefs.SetInt("AirGunCapacityLevel" + index, level);
	}

	public static int getAirGunStabilityLevel (int index) {
		return PlayerPrefs.GetInt("AirGunStabilityLevel" + index, 0);
	}

	public static void setAirGunStabilityLevel (int index, int level) {
		PlayerPrefs.SetInt("AirGunStabilityLevel" + index, level);
	}
}

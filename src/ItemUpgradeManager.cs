/*
 * Stages air gun upgrades so they can either be paid for or rolled back. LoadBackup copies each
 * gun index's damage, zoom, capacity and stability values and levels from PreferenceManager into
 * "bkp"-prefixed PlayerPrefs keys, marks an upgrade as pending and zeroes the running cash and
 * gold totals; itemUpgraded then grows those totals. UpgradeItems charges the totals to
 * ServerPreference and ends the pending state on success. Reset instead writes the backup back
 * into PreferenceManager and credits the totals to the Constants coin and cash balances. All of
 * this state is kept in PlayerPrefs, not in memory.
 */
using UnityEngine;
using System;
using ServerConstants;
public class ItemUpgradeManager {

    /// <summary>
    /// PlayerPrefs key names. The two delta keys hold running totals accumulated by itemUpgraded.
    /// </summary>
    public static string KEY_IS_UPGRADE_PENDING = "IsUpgradePending";
    public static string Key_cashDelta = "CashDelta";
    public static string Key_goldDelta = "GoldDelta";
    /// <summary>
    /// Prefix for every backup key. For example, gun 2's damage is stored under "bkpAirGunDamage2"
    /// and its level under "bkpAirGunDamageLevel2", so the keys never collide.
    /// </summary>
    public static string backUp = "bkp";
    /// <summary>
    /// Number of gun indices (0 to 3) that backup, restore and clear walk. The getters index
    /// STATCONSTANTS arrays with the same index, so it must not exceed their length.
    /// </summary>
    public static int itemsListLength = 4;

    /// <summary>
    /// Adds to the totals instead of replacing them: calls with 0/5 and then 20/0 leave cash 20 and
    /// gold 5.
    /// </summary>
    public static void itemUpgraded(int pCashDelta, int pGoldDelta)
    {
        setCashDelta(getCashDelta() + pCashDelta);
        setGoldDelta(getGoldDelta() + pGoldDelta);
    }

    /// <summary>
    /// Runs only when no upgrade is pending. Calling it again mid-session therefore keeps the first
    /// snapshot and the accumulated totals instead of overwriting them with later values.
    /// </summary>
    public static void LoadBackup()
    {
        if (!getIsUpgradePending())
        {
            loadBackupOfItemUpgradeValues();
            setIsUpgradePending(1);
            setCashDelta(0);
            setGoldDelta(0);
        }
    }

    /// <summary>
    /// Rolls back: restores every backed-up stat, clears the flag, and credits the totals before
    /// zeroing them, e.g. a gold delta of 30 on 100 coins gives 130. It doesn't check the flag, so
    /// without a backup it writes whatever the bkp keys hold, or the getter defaults if they were
    /// never set.
    /// </summary>
    public static void Reset()
    {
        resetUpgradeItemsValues();
        setIsUpgradePending(0);
        Constants.setPlayerCoins(Constants.getPlayerCoins() + getGoldDelta());
        Constants.setPlayerCash(Constants.getPlayerCash() + getCashDelta());
        setCashDelta(0);
        setGoldDelta(0);
    }

    public static void UpgradeItems(MonoBehaviour obj, Action<ResponceStatusCodes, string> upgradeItemsStatusCallback)
    {
        UpgradeItems(obj, getCashDelta(), getGoldDelta(), upgradeItemsStatusCallback);
    }
    /// <summary>
    /// Gold is checked before cash, so if both are short only the gold status is reported. A
    /// shortage returns without changing balances, the flag or the totals; e.g. gold 100 against a
    /// delta of 120 gives -20 and StoreNotEnoughGold. On success both balances drop and the pending
    /// state ends, keeping the upgraded stats. Any exception is logged and reported as NoResponce.
    /// </summary>
    public static void UpgradeItems(MonoBehaviour obj, int pCashDelta, int pGoldDelta, Action<ResponceStatusCodes, string> upgradeItemsStatusCallback)
    {
        try
        {
            if (ServerPreference.GetGold() - pGoldDelta < 0)
            {
                upgradeItemsStatusCallback(ResponceStatusCodes.StoreNotEnoughGold, "NOT ENOUGH GOLD");
                return;
            }

            if (ServerPreference.GetCash() - pCashDelta < 0)
            {
                upgradeItemsStatusCallback(ResponceStatusCodes.StoreNotEnoughCash, "NOT ENOUGH CASH");
                return;
            }
            ServerPreference.AddGold(-pGoldDelta);
            ServerPreference.AddCash(-pCashDelta);

            setIsUpgradePending(0);
            setCashDelta(0);
            setGoldDelta(0);

            upgradeItemsStatusCallback(ResponceStatusCodes.Success, "Success");
                
        }
        catch (Exception e) {
            Debug.LogError(e.ToString());
            upgradeItemsStatusCallback(ResponceStatusCodes.NoResponce, "An Error occurred. Please retry.");
        }
    }

    /// <summary>
    /// Copies PreferenceManager values into the bkp keys, eight values per index.
    /// </summary>
    public static void loadBackupOfItemUpgradeValues()
    {
        for (int i = 0; i < itemsListLength; i++)
        {
            setAirGunDamage(i, PreferenceManager.getAirGunDamage(i));
            setAirGunDamageLevel(i, PreferenceManager.getAirGunDamageLevel(i));

            setAirGunZoom(i, PreferenceManager.getAirGunZoom(i));
            setAirGunZoomLevel(i, PreferenceManager.getAirGunZoomLevel(i));

            setAirGunCapacity(i, PreferenceManager.getAirGunCapacity(i));
            setAirGunCapacityLevel(i, PreferenceManager.getAirGunCapacityLevel(i));

            setAirGunStability(i, PreferenceManager.getAirGunStability(i));
            setAirGunStabilityLevel(i, PreferenceManager.getAirGunStabilityLevel(i));
        }
    }
    /// <summary>
    /// Inverse of loadBackupOfItemUpgradeValues. A value that was never backed up comes back as its
    /// getter default.
    /// </summary>
    public static void resetUpgradeItemsValues()
    {
        for (int i = 0; i < itemsListLength; i++)
        {
            PreferenceManager.setAirGunDamage(i, getAirGunDamage(i));
            PreferenceManager.setAirGunDamageLevel(i, getAirGunDamageLevel(i));

            PreferenceManager.setAirGunZoom(i, getAirGunZoom(i));
            PreferenceManager.setAirGunZoomLevel(i, getAirGunZoomLevel(i));

            PreferenceManager.setAirGunCapacity(i, getAirGunCapacity(i));
            PreferenceManager.setAirGunCapacityLevel(i, getAirGunCapacityLevel(i));

            PreferenceManager.setAirGunStability(i, getAirGunStability(i));
            PreferenceManager.setAirGunStabilityLevel(i, getAirGunStabilityLevel(i));
        }
    }
    /// <summary>
    /// Writes zeros instead of deleting keys, so afterwards the float getters return 0 rather than
    /// their STATCONSTANTS defaults. The pending flag and totals are left as they are.
    /// </summary>
    public static void clearBackupData()
    {
        for (int i = 0; i < itemsListLength; i++)
        {
            setAirGunDamage(i, 0);
            setAirGunDamageLevel(i, 0);

            setAirGunZoom(i, 0);
            setAirGunZoomLevel(i, 0);

            setAirGunCapacity(i, 0);
            setAirGunCapacityLevel(i, 0);

            setAirGunStability(i, 0);
            setAirGunStabilityLevel(i, 0);
        }
    }
    /// <summary>
    /// When a key was never written, levels default to 0 and stat values default to the
    /// STATCONSTANTS entry at the same index: zoom from GunMaxBarrel, capacity from GunMinEngine,
    /// stability from GunMinArmor and damage from GunMinDamage.
    /// </summary>
    public static int getAirGunZoomLevel(int index)
    {
        return PlayerPrefs.GetInt(backUp + "AirGunZoomLevel" + index, 0);
    }
    public static float getAirGunZoom(int index)
    {
        return PlayerPrefs.GetFloat(backUp + "AirGunZoom" + index, STATCONSTANTS.GunMaxBarrel[index]);
    }
    public static int getAirGunCapacityLevel(int index)
    {
        return PlayerPrefs.GetInt(backUp + "AirGunCapacityLevel" + index, 0);
    }
    public static float getAirGunCapacity(int index)
    {
        return PlayerPrefs.GetFloat(backUp + "AirGunCapacity" + index, STATCONSTANTS.GunMinEngine[index]);
    }
    public static float getAirGunStability(int index)
    {
        return PlayerPrefs.GetFloat(backUp + "AirGunStability" + index, STATCONSTANTS.GunMinArmor[index]);
    }
    public static int getAirGunStabilityLevel(int index)
    {
        return PlayerPrefs.GetInt(backUp + "AirGunStabilityLevel" + index, 0);
    }
    public static float getAirGunDamage(int index)
    {
        return PlayerPrefs.GetFloat(backUp + "AirGunDamage" + index, STATCONSTANTS.GunMinDamage[index]);
    }
    public static int getAirGunDamageLevel(int index)
    {
        return PlayerPrefs.GetInt(backUp + "AirGunDamageLevel" + index, 0);
    }

    public static void setAirGunDamageLevel(int index, int pLevel)
    {
        PlayerPrefs.SetInt(backUp + "AirGunDamageLevel" + index, pLevel);
    }

    public static void setAirGunDamage(int index, float pDamage)
    {
        PlayerPrefs.SetFloat(backUp + "AirGunDamage" + index, pDamage);
    }

    public static void setAirGunStabilityLevel(int index, int pLevel)
    {
        PlayerPrefs.SetInt(backUp + "AirGunStabilityLevel" + index, pLevel);
    }

    public static void setAirGunStability(int index, float pStability)
    {
        PlayerPrefs.SetFloat(backUp + "AirGunStability" + index, pStability);
    }

    public static void setAirGunZoomLevel(int index, int pLevel)
    {
        PlayerPrefs.SetInt(backUp + "AirGunZoomLevel" + index, pLevel);
    }

    public static void setAirGunZoom(int index, float pZoom)
    {
        PlayerPrefs.SetFloat(backUp + "AirGunZoom" + index, pZoom);

    }

    public static void setAirGunCapacityLevel(int index, int pLevel)
    {
        PlayerPrefs.SetInt(backUp + "AirGunCapacityLevel" + index, pLevel);
    }

    public static void setAirGunCapacity(int index, float pCapacity)
    {
        PlayerPrefs.SetFloat(backUp + "AirGunCapacity" + index, pCapacity);
    }

    public static void setIsUpgradePending(int value)
    {
        PlayerPrefs.SetInt(KEY_IS_UPGRADE_PENDING, value);
    }

    /// <summary>
    /// Only a stored 1 counts as pending; 0, a missing key or any other int reads as false.
    /// </summary>
    public static bool getIsUpgradePending()
    {
        return PlayerPrefs.GetInt(KEY_IS_UPGRADE_PENDING, 0) == 1;
    }

    public static void setCashDelta(int value)
    {
        PlayerPrefs.SetInt(Key_cashDelta, value);
    }
    public static int getCashDelta()
    {
        return PlayerPrefs.GetInt(Key_cashDelta, 0);
    }

    public static void setGoldDelta(int value)
    {
        PlayerPrefs.SetInt(Key_goldDelta, value);
    }
    public static int getGoldDelta()
    {
        return PlayerPrefs.GetInt(Key_goldDelta, 0);
    }
}

/*
 * Derives a level's enemy make-up from its number and hands enemies out one at a time. A
 * constructor calls calculateEnemyAttackStrategy, which sets per-type unit counts, the squad
 * composition array and the squad count, and through calculateEnemyHealth the per-type health. The
 * constructor then stores the total enemy count and whether the level is a boss level (every
 * tenth). generateEnemySpawnId consumes the counts and returns a type id 1 to 4, -1 for a squad,
 * or 0 once nothing is left. The reward methods combine health and boss status with kill counts
 * kept in Constants.
 */
using UnityEngine;

public class LevelManager  {

    /// <summary>
    /// Ids shared by spawning and health. generateEnemySpawnId never returns ENEMY_BOSS; only
    /// getEnemyHealth uses it.
    /// </summary>
    private const int ENEMY_T1 = 1;
    private const int ENEMY_T2 = 2;
    private const int ENEMY_T3 = 3;
    private const int ENEMY_T4 = 4;
    private const int ENEMY_BOSS = 5;
    
    /// <summary>
    /// Remaining units per type and their sum with the squad count. Because these are floats, the
    /// ratios in generateEnemySpawnId are not truncated to 0.
    /// </summary>
    private float mTotalEnemyUnits, mEnemyUnitsT1, mEnemyUnitsT2, mEnemyUnitsT3, mEnemyUnitsT4;
    /// <summary>
    /// Cumulative upper bounds of each type's slice of a 0 to 1000 range, rebuilt on every spawn.
    /// </summary>
    private float mEnemyRangeT1, mEnemyRangeT2, mEnemyRangeT3, mEnemyRangeT4, mEnemySquadRange;
    private float mHealthT1, mHealthT2, mHealthT3, mHealthT4, mHealthBoss;

    /// <summary>
    /// mSquadsT2 and mSquadsT3 are never assigned, so they stay 0 and squad arrays hold only T1 and
    /// T4 entries.
    /// </summary>
    private int mTotalSquads, mSquadSize, mSquadsT1, mSquadsT2, mSquadsT3, mSquadsT4;
    private int[] mSquadArray;

    /// <summary>
    /// Changing this after construction doesn't recompute counts, health or boss status.
    /// </summary>
    public int mCurrentLevel = 1;
    private int mCurrentLevelTotalEnemies;
    private bool mBossStatus;

    /// <summary>
    /// The total counts each squad as mSquadSize units instead of one, then halves the result with
    /// integer division. Level 17 gives 43 - 5 + 5*7 = 73, stored as 36.
    /// </summary>
    public LevelManager() {
        mCurrentLevel = PreferenceManager.getLevelNumber();
        calculateEnemyAttackStrategy();
        mCurrentLevelTotalEnemies = (int)(mTotalEnemyUnits - mTotalSquads + mTotalSquads * mSquadSize)/2;
        if (mCurrentLevel % 10 == 0)
        {
            mBossStatus = true;

        }
        else
        {
            mBossStatus = false;
        }

    }

    /// <summary>
    /// Same as the parameterless constructor for a given level, except the total is not halved:
    /// level 17 stores 73.
    /// </summary>
    public LevelManager(int levelNumber)
    {
        mCurrentLevel = levelNumber;
        calculateEnemyAttackStrategy();
        mCurrentLevelTotalEnemies = (int)(mTotalEnemyUnits - mTotalSquads + mTotalSquads * mSquadSize) ;
        if (mCurrentLevel % 10 == 0)
        {
            mBossStatus = true;

        }
        else
        {
            mBossStatus = false;
        }
        Debug.Log(mCurrentLevelTotalEnemies);
    }

    /// <summary>
    /// Counts are what remains, because generateEnemySpawnId decrements them. Soldier maps to T1,
    /// tank to T2, copter to T3 and commando to T4.
    /// </summary>
    public float getEnemySoldierCount()
    {
        return mEnemyUnitsT1;
    }

    public float getEnemyCommandoCount() {
        return mEnemyUnitsT4;
    }

    public float getEnemyTankCount()
    {
        return mEnemyUnitsT2;
    }

    public float getEnemyCopterCount() {
        return mEnemyUnitsT3;
    }

    private void airshooterEnemyStrategy()
    {
    }

    /// <summary>
    /// Level 17 traced: T1 = (16 % 5) + 26 = 27, with 5 T1 squads; T2 = 6, T3 = 3, T4 = 2, with 2
    /// T4 squads. The squad array is [1,1,1,1,1,4,4], with 5 squads and 43 units in total. Fields
    /// set only under a condition keep 0 below that level.
    /// </summary>
    private void calculateEnemyAttackStrategy()
    {
        // The T2 threshold, the squad numbers and the squad count use levelValue, so they repeat
        // every 100 levels. The unit counts cycle every 5 levels through (level - 1) % 5.
        int levelValue = mCurrentLevel % 100;


        mEnemyUnitsT1 = ((mCurrentLevel - 1) % 5)  + 26;
        // levelValue / 20 is already integer division, so this adds one squad per 20 levels: 5 up
        // to level 19, 6 from level 20, and 9 at 80 to 99.
        mSquadsT1 = (int)(5 + Mathf.Floor(levelValue / 20));

        if (levelValue > 5)
        {
            mEnemyUnitsT2 = ((mCurrentLevel - 1) % 5)+5;
        }

        if(mCurrentLevel>10 )
            mEnemyUnitsT3 = ((mCurrentLevel - 1) % 5) + 2;

        if (mCurrentLevel > 15)
        {
            mEnemyUnitsT4 = ((mCurrentLevel - 1) % 5) + 1;
            mSquadsT4 = (int)(2 + Mathf.Floor(levelValue / 20));
        }
        

        mSquadSize = mSquadsT1 + mSquadsT2 + mSquadsT3 + mSquadsT4;
        mSquadArray = new int[mSquadSize];

        for (int i = 0; i < mSquadsT1; i++)
        {
            mSquadArray[i] = ENEMY_T1;
        }

        for (int i = mSquadsT1; i < mSquadsT1 + mSquadsT2; i++)
        {    
            mSquadArray[i] = ENEMY_T2;
        }

        for (int i = mSquadsT1 + mSquadsT2; i < mSquadsT1 + mSquadsT2 + mSquadsT3; i++)
        {
            mSquadArray[i] = ENEMY_T3;
        }

        for (int i = mSquadsT1 + mSquadsT2 + mSquadsT3; i < mSquadsT1 + mSquadsT2 + mSquadsT3 + mSquadsT4; i++)
        {
            mSquadArray[i] = ENEMY_T4;
        }
        // Gives 2 to 5 squads, rising every 5 levels within each block of 20; level 1 gets one.
        if (mCurrentLevel > 1)
        {
            mTotalSquads = 2 + (levelValue % 20) / 5;
        } 
        else { mTotalSquads = 1 + (levelValue % 20) / 5;}

        mTotalEnemyUnits = mEnemyUnitsT1 + mEnemyUnitsT2 + mEnemyUnitsT3 + mEnemyUnitsT4 + mTotalSquads;
        calculateEnemyHealth();
    }

    /// <summary>
    /// Health grows by 1% per level past each type's first level: T1 = 10 × 1.01^level and T2 = 100
    /// × 1.01^(level-5), and so on. A non-positive exponent leaves the base value. At level 17, T1
    /// is about 11.84 and T2 about 112.68. Boss health rises by 100 per ten levels, so levels 20 to
    /// 29 give 600.
    /// </summary>
    private void calculateEnemyHealth()
    {
        mHealthT1 = 10;
        for (int i =0;i<mCurrentLevel;i++)
        mHealthT1 = mHealthT1 * 1.01f;

        mHealthT2 = 100;
        for (int i = 0; i < mCurrentLevel-5; i++)
        mHealthT2 = mHealthT2 * 1.01f;

        mHealthT3 = 80;
        for (int i = 0; i < mCurrentLevel - 10; i++)
        mHealthT3 = mHealthT3 * 1.01f;

        mHealthT4 = 200;
        for (int i = 0; i < mCurrentLevel - 15; i++)
        mHealthT4 = mHealthT4 * 1.01f;

        mHealthBoss = 400 + ((mCurrentLevel / 10) * 100);

    }


    /// <summary>
    /// The total is rebuilt from the remaining counts first, so 0 means nothing is left. Above
    /// level 1 each type's slice of 1000 is proportional to its remaining count, so a type with
    /// none cannot be picked. At the start of level 17, T1 runs to about 627.9, T2 to 767.4, T3 to
    /// 837.2, T4 to 883.7 and squads to 1000; a roll of 700 gives T2 and leaves 5 of them.
    /// </summary>
    public int generateEnemySpawnId()
    {
        int spawnId =0;
        mTotalEnemyUnits = mEnemyUnitsT1 + mEnemyUnitsT2 + mEnemyUnitsT3 + mEnemyUnitsT4 + mTotalSquads;
        if (mTotalEnemyUnits > 0)
        {
            if (mCurrentLevel > 1)
            {
                int randomInt = Methods.getRandomNumber(1000);
                mEnemyRangeT1 = (mEnemyUnitsT1/mTotalEnemyUnits)*1000;
                mEnemyRangeT2 = mEnemyRangeT1 + (mEnemyUnitsT2 / mTotalEnemyUnits) * 1000;
                mEnemyRangeT3 = mEnemyRangeT2 + (mEnemyUnitsT3 / mTotalEnemyUnits) * 1000;
                mEnemyRangeT4 = mEnemyRangeT3 + (mEnemyUnitsT4 / mTotalEnemyUnits) * 1000;
                mEnemySquadRange = mEnemyRangeT4 + (mTotalSquads/mTotalEnemyUnits)*1000;
                Debug.Log(randomInt);
                Debug.Log("T1 " + mEnemyRangeT1 + " T2 " + mEnemyRangeT2 + " T3 " + mEnemyRangeT3 + " T4 " + mEnemyRangeT4);
                if (randomInt < mEnemyRangeT1)
                {
                    spawnId = ENEMY_T1;
                    mEnemyUnitsT1--;
                }
                else if (randomInt >= mEnemyRangeT1 && randomInt < mEnemyRangeT2)
                {
                    spawnId = ENEMY_T2;
                    mEnemyUnitsT2--;
                }
                else if (randomInt >= mEnemyRangeT2 && randomInt < mEnemyRangeT3)
                {
                    spawnId = ENEMY_T3;
                    mEnemyUnitsT3--;
                }
                else if (randomInt >= mEnemyRangeT3 && randomInt < mEnemyRangeT4)
                {
                    spawnId = ENEMY_T4;
                    mEnemyUnitsT4--;
                }
                else if (randomInt >= mEnemyRangeT4 && randomInt < mEnemySquadRange)
                {
                    // -1 stands for a squad. A roll at or past mEnemySquadRange matches no branch
                    // and returns 0 with no count changed.
                    spawnId = -1;
                    mTotalSquads--;
                }
            }
            else {

                // Level 1 is fixed rather than random: 21 T1 units (26 down to 5), then the single
                // squad, then the last 5 T1 units. After 27 calls the total is 0.
                if (mEnemyUnitsT1 > 5)
                {
                    spawnId = ENEMY_T1;
                    mEnemyUnitsT1--;
                }
                else if (mTotalSquads > 0)
                {
                    spawnId = -1;
                    mTotalSquads --;
                }
                else if (mEnemyUnitsT2 > 0)
                {
                    spawnId = ENEMY_T2;
                    mEnemyUnitsT2--;
                }
                else if (mEnemyUnitsT3 > 0)
                {
                    spawnId = ENEMY_T3;
                    mEnemyUnitsT3--;
                }
                else if (mEnemyUnitsT4 > 0)
                {
                    spawnId = ENEMY_T4;
                    mEnemyUnitsT4--;
                }
                else
                {
                    spawnId = ENEMY_T1;
                    mEnemyUnitsT1--;
                }
            }
        }
        else
        {
            spawnId = 0;
        }

        return spawnId;
    }

    /// <summary>
    /// Any other id, including -1 and 0 from generateEnemySpawnId, returns 0.
    /// </summary>
    public float getEnemyHealth(int pEnemyType)
    {
        switch (pEnemyType)
        {
            case ENEMY_T1:
                return mHealthT1;
            case ENEMY_T2:
                return mHealthT2;
            case ENEMY_T3:
                return mHealthT3;
            case ENEMY_T4:
                return mHealthT4;
            case ENEMY_BOSS:
                return mHealthBoss;
            default:
                return 0;
        }
    }

    /// <summary>
    /// The bonus is 2 gold, plus 2 at 70 percent health or more, plus 4 on boss levels. For
    /// example, 75 on a boss level gives 8.
    /// </summary>
    public int calculateStagebonus(float healthPercent)
    {
        int stageRewardGoldBonus = 2;
        if (healthPercent >= 70)
        {
            stageRewardGoldBonus += 2;
        }

        if (getBossStatus())
        {
            stageRewardGoldBonus += 4;
        }
        return stageRewardGoldBonus;
    }

    /// <summary>
    /// The multiplier is a draw with bounds 500 and 700, divided by 1000. It scales the
    /// health-weighted copter, tank and soldier kills, and boss levels add the T4 health once. At
    /// level 17, with 0.6 and 10 soldier kills, this gives 0.6 × 10 × 11.84 ≈ 71.
    /// </summary>
    public int calculateStageCompletionCash()
    {
        float randomCashMultiplier = Methods.getRandomNumber(500, 700) / 1000f;
        float totalValues = (Constants.kill_count_copter) * getEnemyHealth(ENEMY_T3) + Constants.kill_count_tank*getEnemyHealth(ENEMY_T2)
            + Constants.kill_count_soldier*getEnemyHealth(ENEMY_T1);
        int cashEarned = (int)(randomCashMultiplier * totalValues);

        if (getBossStatus())
        {
            cashEarned += (int)getEnemyHealth(ENEMY_T4);
        }

        return cashEarned;
    }

    /// <summary>
    /// Returns the internal array itself, so changes made by a caller affect this instance.
    /// </summary>
    public int[] getEnemySquad()
    {
        return mSquadArray;
    }

    /// <summary>
    /// Only the level number is advanced and saved; counts, health and boss status stay as they
    /// are.
    /// </summary>
    public void loadNextLevel()
    {
        mCurrentLevel++;
        PreferenceManager.setLevelNumber(mCurrentLevel);
    }

    public int getCurrentLevel()
    {
        return mCurrentLevel;
    }

    public void setCurrentLevel(int mCurrentLevel)
    {
        this.mCurrentLevel = mCurrentLevel;
    }
    public int getCurrentLevelTotalEnemies()
    {
        return mCurrentLevelTotalEnemies;
    }

    public void setCurrentLevelTotalEnemies(int mCurrentLevelTotalEnemies)
    {
        this.mCurrentLevelTotalEnemies = mCurrentLevelTotalEnemies;
    }

    public bool getBossStatus()
    {
        return mBossStatus;
    }

    public void setBossStatus(bool mBossStatus)
    {
        this.mBossStatus = mBossStatus;
    }

    public float getTotalEnemyUnits()
    {
        return mTotalEnemyUnits;
    }

    /// <summary>
    /// generateEnemySpawnId overwrites this from the counts on its next call.
    /// </summary>
    public void setTotalEnemyUnits(float mTotalEnemyUnits)
    {
        this.mTotalEnemyUnits = mTotalEnemyUnits;
    }

}

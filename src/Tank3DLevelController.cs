/*
 * Counts a level's targets, links their deaths to the HUD, and decides success or failure. Start
 * runs once as a coroutine: it retags buildings, gives each target building a free health slider
 * and an arrow marker, counts tanks, SAMs and buildings, and subscribes EnemyDied to each one.
 * EnemyDied and PlayerDied then drive the HUD and log analytics, while Update keeps the player's
 * health bar current.
 */
using UnityEngine;
using System.Collections;

public class Tank3DLevelController : MonoBehaviour
{
    [SerializeField]
    private HudScript hudscript;

    private int enemyCount;
    /// <summary>
    /// The starting number of targets; enemyCount counts down from this value as targets die.
    /// </summary>
    private int totalEnemies;

    private HealthController playerHealthController;

    string target;

    public int TotalEnemies
    {
        get
        {
            return totalEnemies;
        }
    }


    IEnumerator Start()
    {

        // Waits until after the first fixed-update step before scanning the scene.
        yield return new WaitForFixedUpdate();
        GameObject[] TargetBuildings = GameObject.FindGameObjectsWithTag("Building");

        foreach (GameObject go in TargetBuildings)
        {
            // A building stays tagged only if "LevelScene" plus its TargetInLevel matches the
            // loaded scene's name.
            target = "LevelScene" + go.GetComponent<TargetBuilding>().TargetInLevel;
            if (target != Application.loadedLevelName)
            {
                go.tag = "Untagged";
            }
        }

        playerHealthController = GameObject.FindGameObjectWithTag("PlayerTank").GetComponent<HealthController>();
        playerHealthController.onDeath += PlayerDied;

        GameObject[] enemies = GameObject.FindGameObjectsWithTag("EnemyTank");
        GameObject[] sams = GameObject.FindGameObjectsWithTag("SAM");

        UISlider[] healths = FindObjectsOfType<UISlider>();
        var filteredList = new System.Collections.Generic.List<UISlider>();

        HealthController[] healthControllers = FindObjectsOfType<HealthController>();

        // Keeps only the sliders that no HealthController already uses, so buildings never take a
        // bar that is already assigned.
        foreach (var health in healths)
        {
            if (!IsUsed(healthControllers, health))
            {
                filteredList.Add(health);
            }
        }


        int index = 0;
        TargetBuilding[] Buildings = FindObjectsOfType<TargetBuilding>();
        foreach (TargetBuilding building in Buildings)
        {
            // This second pass retags by Constants.Selected_Level, replacing tags from the first
            // pass, and only buildings that match here count as targets.
            if (building.TargetInLevel == Constants.Selected_Level)
            {
                building.gameObject.tag = "Building";
                var arrow = Instantiate(Resources.Load("Prefabs/Arrow"), building.transform.position + Vector3.up * 10.0f, Quaternion.identity) as GameObject;
                // The arrow sits 10 units above the building and bobs a further 10 units up and
                // back, taking 0.5 seconds each way.
                LeanTween.moveY(arrow, arrow.transform.position.y + 10.0f, 0.5f).setLoopPingPong();
                // Matching buildings take free sliders in the order they were found, the first
                // match getting filteredList[0].
                building.gameObject.GetComponent<HealthController>().HealthBarSlider = filteredList[index].gameObject;
                building.gameObject.GetComponent<HealthController>().PositionHealthSlider();
                index++;
            }
            else
            {
                building.gameObject.tag = "Untagged";
            }
        }

        GameObject[] buildings = GameObject.FindGameObjectsWithTag("Building");

        // For example, 2 tanks, 1 SAM and 1 building give a total of 4.
        totalEnemies = enemyCount = enemies.Length + sams.Length + buildings.Length;

        if (totalEnemies == 0)
        {
            // With no targets found, the level falls back to the three tanks of the gameplay
            // tutorial, which must exist in the scene.
            totalEnemies = enemyCount = 3;

            if (enemies == null || enemies.Length == 0)
            {
                var gameplayTutorial = FindObjectOfType<Tank3DGamePlayTutorial>();
                enemies = new GameObject[3];
                enemies[0] = gameplayTutorial.Tank1.gameObject;
                enemies[1] = gameplayTutorial.Tank2.gameObject;
                enemies[2] = gameplayTutorial.Tank3.gameObject;
            }
        }

        for (int i = 0; i < enemies.Length; i++)
        {

            enemies[i].GetComponent<HealthController>().onDeath += EnemyDied;

        }

        for (int i = 0; i < sams.Length; i++)
        {

            sams[i].GetComponent<HealthController>().onDeath += EnemyDied;

        }

        for (int i = 0; i < buildings.Length; i++)
        {

            buildings[i].GetComponent<HealthController>().onDeath += EnemyDied;

        }

        // Shows 0 of the total eliminated at the start.
        hudscript.UpdateEnemyCountAndBar(totalEnemies - enemyCount, totalEnemies);
    }

    /// <summary>
    /// Returns true if any controller's HealthBarSlider is this slider's GameObject; controllers
    /// without a slider are skipped.
    /// </summary>
    bool IsUsed(HealthController[] controllers, UISlider slider)
    {
        foreach (var c in controllers)
        {
            if (c.HealthBarSlider != null)
            {
                if (c.HealthBarSlider == slider.gameObject)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Counts up as EnemyDied lowers enemyCount.
    /// </summary>
    public int EnemiesEliminated
    {
        get
        {
            return totalEnemies - enemyCount;
        }
    }

    /// <summary>
    /// Returns the starting total, the same value as TotalEnemies, not the number still alive.
    /// </summary>
    public int EnemiesCount
    {
        get
        {
            return totalEnemies;
        }
    }

    /// <summary>
    /// Works out to enemyCount, the number of targets still standing.
    /// </summary>
    public int RemainingEnemies()
    {
        return EnemiesCount - EnemiesEliminated;
    }

    void Update()
    {
        if (playerHealthController != null)
        {
            // Sends the player's current health divided by its maximum to the HUD every frame,
            // once Start has found the player.
            hudscript.updateHealthBar(playerHealthController.health / playerHealthController.TotalHealth);
        }
    }

    void PlayerDied()
    {
        SingeltonBase<GAManager>.Instance.LogDesignEvent("Mission" + Tank3DMenuTutorialManager.GetTutorialLevelTrack() + ":Fail");
        hudscript.gameOver();
    }

    /// <summary>
    /// Each subscribed target's death lowers the count by one; with a total of 5, the third death
    /// leaves 2, and the HUD shows 3 of 5.
    /// </summary>
    void EnemyDied()
    {
        enemyCount--;
        hudscript.UpdateEnemyCountAndBar(totalEnemies - enemyCount, totalEnemies);

        // The mission counts as complete once every counted target has died.
        if (enemyCount <= 0)
        {
            SingeltonBase<GAManager>.Instance.LogDesignEvent("Mission" + Tank3DMenuTutorialManager.GetTutorialLevelTrack() + ":Success");
            hudscript.lvlComplete();
        }

        // This is logged after any success event, with the number eliminated appended, e.g.
        // TankDestroyed3 for the third kill.
        SingeltonBase<GAManager>.Instance.LogDesignEvent("Mission" + Tank3DMenuTutorialManager.GetTutorialLevelTrack() + ":TankDestroyed" + (totalEnemies - enemyCount));

    }
}

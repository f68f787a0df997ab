/*
 * Level plan tests build LevelManager for given level numbers. They check enemy counts, squad
 * lists, health by type, boss levels, the order and totals of spawn draws, and stage rewards
 * against fixed numbers. Each test starts with Scene.Fresh, and the test of the no-number
 * LevelManager runs it just after the next level is saved.
 */
using System;
using Xunit;
using Random = UnityEngine.Random;

public class LevelPlanTests {
	[Fact]
	public void ALevelIsPlannedFromItsNumberAndTheNextIsSaved () {
		Scene.Fresh();
		LevelManager plan = new LevelManager(20);
		// At level 20, 30 + 9 + 6 + 5 = 50 units plus a squad list summing to 6 x 1 + 3 x 4 = 18
		// gives the total of 68.
		Assert.Equal(new float[] { 30, 9, 6, 5 }, new[] { plan.getEnemySoldierCount(), plan.getEnemyTankCount(), plan.getEnemyCopterCount(), plan.getEnemyCommandoCount() });
		Assert.Equal(new[] { 1, 1, 1, 1, 1, 1, 4, 4, 4 }, plan.getEnemySquad());
		Assert.Equal(68, plan.getCurrentLevelTotalEnemies());
		Assert.True(plan.getBossStatus());
		Assert.Equal(600, plan.getEnemyHealth(5));
		plan.loadNextLevel();
		Assert.Equal(21, PreferenceManager.getLevelNumber());
		Assert.Equal(52 / 2, new LevelManager().getCurrentLevelTotalEnemies());
	}

	[Fact]
	public void CountsCycleByFiveTypesJoinLaterAndHealthGrows () {
		Scene.Fresh();
		LevelManager l5 = new LevelManager(5), l6 = new LevelManager(6), l16 = new LevelManager(16);
		// Levels 5 and 6 show the cycle: soldiers go from 30 to 26, tanks join at 6 and copters
		// are still 0. Type 2 health grows 1% a level, from 100 to 101.
		Assert.Equal(30, l5.getEnemySoldierCount());
		Assert.Equal(26, l6.getEnemySoldierCount());
		Assert.Equal(0, l5.getEnemyTankCount());
		Assert.Equal(5, l6.getEnemyTankCount());
		Assert.Equal(0, l6.getEnemyCopterCount());
		Assert.Equal(new float[] { 2, 1 }, new[] { l16.getEnemyCopterCount(), l16.getEnemyCommandoCount() });
		Assert.Equal(new[] { 1, 1, 1, 1, 1, 4, 4 }, l16.getEnemySquad());
		Assert.Equal(100, l5.getEnemyHealth(2));
		Assert.Equal(101, l6.getEnemyHealth(2), 3);
		Assert.Equal(10 * Math.Pow(1.01, 16), l16.getEnemyHealth(1), 3);
		Assert.Equal(80 * Math.Pow(1.01, 6), l16.getEnemyHealth(3), 3);
		Assert.Equal(202, l16.getEnemyHealth(4), 3);
		Assert.True(new LevelManager(10).getBossStatus());
		Assert.False(new LevelManager(19).getBossStatus());
		Assert.Equal(500, new LevelManager(19).getEnemyHealth(5));
	}

	[Fact]
	public void LevelOneSpawnsInItsScriptedOrder () {
		Scene.Fresh();
		LevelManager plan = new LevelManager(1);
		string order = "";
		// Ids are drawn until 0. A negative id is written as S, any other as its number.
		for (int id; (id = plan.generateEnemySpawnId()) != 0; )
			order += id < 0 ? "S" : "" + id;
		Assert.Equal(new string('1', 21) + "S" + new string('1', 5), order);
	}

	[Fact]
	public void DrawsHandOutEveryUnitBeforeReportingNoneLeft () {
		Scene.Fresh();
		// A fixed seed repeats the same draws on each run. drawn[0] counts every nonzero id and
		// drawn[k] the ids equal to k, lining up with the order of planned.
		Random.seed = 1;
		for (int level = 2; level <= 40; level++) {
			LevelManager plan = new LevelManager(level);
			float[] planned = { plan.getTotalEnemyUnits(), plan.getEnemySoldierCount(), plan.getEnemyTankCount(), plan.getEnemyCopterCount(), plan.getEnemyCommandoCount() };
			float[] drawn = new float[5];
			for (int id; (id = plan.generateEnemySpawnId()) != 0; drawn[0]++)
				if (id > 0)
					drawn[id]++;
			Assert.Equal(planned, drawn);
		}
	}

	[Fact]
	public void StageRewardsFollowHealthBossAndKillsByType () {
		Scene.Fresh();
		LevelManager l6 = new LevelManager(6), l20 = new LevelManager(20);
		// At level 6, 69 gives a bonus of 2 and 70 gives 4. At boss level 20, 50 gives 6 and 100
		// gives 8.
		Assert.Equal(2, l6.calculateStagebonus(69));
		Assert.Equal(4, l6.calculateStagebonus(70));
		Assert.Equal(6, l20.calculateStagebonus(50));
		Assert.Equal(8, l20.calculateStagebonus(100));
		Constants.kill_count_copter = Constants.kill_count_tank = 0;
		Constants.kill_count_soldier = 10;
		// 10 soldiers of 10 x 1.01^6 health, times 0.5 to 0.7
		Assert.InRange(l6.calculateStageCompletionCash(), 53, 74);
		Constants.kill_count_soldier = 0;
		Constants.kill_count_tank = 10;
		Assert.InRange(l6.calculateStageCompletionCash(), 505, 706);
		Constants.kill_count_tank = 0;
		// a boss level adds a commando's health, 200 x 1.01^5
		Assert.Equal(210, l20.calculateStageCompletionCash());
	}
}

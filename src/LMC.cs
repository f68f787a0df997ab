public static class LMC {
	public static LevelData currentLevelData;

	// A mission's kill points: the enemies LevelManager plans for its level number.
	public static int calculateKp (LevelData data) {
		return new LevelManager(data.levelNumber).getCurrentLevelTotalEnemies();
	}
}

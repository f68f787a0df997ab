// Missions are planned by LevelManager from their number, so there is no data file to load.
public class LevelDataLoader {
	public static LevelDataLoader Instance = new LevelDataLoader();

	// index is 0-based: index 0 is mission 1.
	public LevelData getLevelData (int episode, int index) {
		return new LevelData(index + 1);
	}
}

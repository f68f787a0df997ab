public class LevelData {
	public int episode;
	public int levelNumber;

	public LevelData (int episode, int levelNumber) {
		this.episode = episode;
		this.levelNumber = levelNumber;
	}
}

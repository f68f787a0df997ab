/// <summary>
/// Carries just a mission's level number.
/// </summary>
public class LevelData {
	public int levelNumber;

	public LevelData (int levelNumber) {
		this.levelNumber = levelNumber;
	}
}

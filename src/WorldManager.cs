/// <summary>
/// Holds the current Mode in a static field, Normal until set.
/// </summary>
public class WorldManager
{
	public enum Mode
	{
		Normal,
		Difficult,
		Infinity,
	}

	public static Mode worldMode;
}

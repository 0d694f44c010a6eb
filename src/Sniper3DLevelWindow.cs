/// <summary>
/// Holds only the level type enum.
/// </summary>
public class Sniper3DLevelWindow
{
    public enum LevelType { Campaign, Survival }
}

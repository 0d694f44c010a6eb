/// <summary>
/// State of the level being played.
/// </summary>
public class LMC
{
    public static LevelData currentLevelData;
    public static int g_enemyUnitsRemaining;
    public static int totalEnemyUnitsInScene;
    public static bool gameplayOver;

    /// <summary>
    /// The number of kills the level asks for: the sum of its enemy counts.
    /// </summary>
    public static int calculateKp(LevelData levelData)
    {
        return Methods.calculateSum(levelData.enemyCount);
    }
}

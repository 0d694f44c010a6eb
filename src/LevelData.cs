/// <summary>
/// Holds a level's mission type and its enemy counts, empty by default.
/// </summary>
public class LevelData
{
    public enum MissionType { StandAndDeliver, PointAtoB }

    public MissionType missionType;
    public int[] enemyCount = new int[0];
}

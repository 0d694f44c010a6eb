/// <summary>
/// Spawn data of an enemy.
/// </summary>
public class EnemyDO
{
    /// <summary>
    /// This is the health that Scene.Health reports for an enemy.
    /// </summary>
    public float health;
    public float moveSpeed;
    public float stopDistance;
    public float fireRate;
    public float fireDamage;
    public float recycleDelay;

    /// <summary>
    /// Copies every field from pData, overwriting this object's values. pData must not be null.
    /// </summary>
    public void copyValues(EnemyDO pData)
    {
        health = pData.health;
        moveSpeed = pData.moveSpeed;
        stopDistance = pData.stopDistance;
        fireRate = pData.fireRate;
        fireDamage = pData.fireDamage;
        recycleDelay = pData.recycleDelay;
    }
}

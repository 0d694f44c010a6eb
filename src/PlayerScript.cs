using UnityEngine;

public class PlayerScript : MonoBehaviour
{
    public float health = 100;
    /// <summary>
    /// Screen overlay shown when the player is hit.
    /// </summary>
    public GameObject BloodSplat;
    /// <summary>
    /// HUD arrow turned toward the last attacker.
    /// </summary>
    public Transform hitIndicator;

    public void setDamage(float damage)
    {
        health -= damage;
        BloodSplat.SetActive(true);
    }

    public bool isPlayerDead()
    {
        return health <= 0;
    }

    /// <summary>
    /// Turns the hit indicator by the signed angle, on the ground plane, between where the player
    /// looks and the attacker.
    /// </summary>
    public void CalculateEnemyDirection(Transform enemy)
    {
        Transform view = GetComponentInChildren<Camera>().transform;
        Vector3 toEnemy = enemy.position - view.position;
        float angle = (float)((System.Math.Atan2(toEnemy.x, toEnemy.z) - System.Math.Atan2(view.forward.x, view.forward.z)) * 180 / System.Math.PI);
        if (angle > 180)
            angle -= 360;
        else if (angle < -180)
            angle += 360;
        hitIndicator.localRotation = Quaternion.Euler(0, 0, -angle);
    }
}

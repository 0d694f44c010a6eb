using UnityEngine;

/// <summary>
/// It has no members. As a component it adds no behaviour.
/// </summary>
public class Sniper3DClimberZombie : MonoBehaviour
{
}

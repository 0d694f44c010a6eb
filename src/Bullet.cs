/*
 * Declares a MonoBehaviour whose only field is its explosion prefab.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    /// <summary>
    /// Scene sets this to an object under the inactive prefabs parent.
    /// </summary>
    public GameObject explosionPrefab;
}

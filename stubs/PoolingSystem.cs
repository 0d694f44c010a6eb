// Replacement for the PoolingSystem add-on (object pooling), not the add-on itself: items are
// registered as prefabs by name, and an inactive copy is reused where there is one.
using System.Collections.Generic;
using UnityEngine;

public class PoolingSystem : MonoBehaviour
{
    public static PoolingSystem Instance;
    public GameObject[] items = new GameObject[0];
    private readonly List<GameObject> pooled = new List<GameObject>();

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// An active GameObject of the item registered under that name, or null when there is none.
    /// </summary>
    public GameObject InstantiateAPS(string itemName)
    {
        GameObject copy = pooled.Find(p => p && !p.activeSelf && p.name == itemName);
        if (copy == null)
        {
            GameObject item = System.Array.Find(items, i => i.name == itemName);
            if (item == null)
                return null;
            copy = (GameObject)Instantiate(item, transform.position, Quaternion.identity);
            copy.name = itemName;
            pooled.Add(copy);
        }
        copy.SetActive(true);
        return copy;
    }
}

// Replacement for the object-pool extension (CreatePool on a prefab), not the add-on itself.
using System.Collections.Generic;
using UnityEngine;

public static class ObjectPool
{
    private static readonly Dictionary<Object, List<Object>> pools = new Dictionary<Object, List<Object>>();

    /// <summary>
    /// Sets up an empty pool for the prefab, once.
    /// </summary>
    public static void CreatePool(this Object prefab)
    {
        if (!pools.ContainsKey(prefab))
            pools[prefab] = new List<Object>();
    }
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 预制体实例的缓存池: 回收的实例隐藏起来, 下次取用时重新使用, 池空时才实例化新的
/// </summary>
public class ListPrefabCache
{
    private List<GameObject> _cache = new List<GameObject>();

    /// <summary>
    /// A recycled instance made active again, or a new instance of prefab when none is left.
    /// </summary>
    public GameObject GetFromCacheWithoutIndex(GameObject prefab)
    {
        GameObject go = TakeFromCache();
        if (go == null)
        {
            go = Object.Instantiate(prefab);
        }
        go.SetActive(true);
        return go;
    }

    /// <summary>
    /// As above, and the instance is put under parent (keeping its local values) with the given
    /// active state.
    /// </summary>
    public GameObject GetFromCacheWithoutIndex(GameObject prefab, GameObject parent, bool active)
    {
        GameObject go = TakeFromCache();
        if (go == null)
        {
            go = Object.Instantiate(prefab);
        }
        go.transform.SetParent(parent.transform, false);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Hides go and keeps it for the next request.
    /// </summary>
    public void RecycleToCache(GameObject go)
    {
        if (go == null || _cache.Contains(go))
            return;
        go.SetActive(false);
        _cache.Add(go);
    }

    // Instances destroyed while in the pool are dropped.
    private GameObject TakeFromCache()
    {
        while (_cache.Count > 0)
        {
            GameObject go = _cache[_cache.Count - 1];
            _cache.RemoveAt(_cache.Count - 1);
            if (go != null)
                return go;
        }
        return null;
    }
}

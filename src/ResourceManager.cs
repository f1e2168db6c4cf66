/*
 * Tracks loaded assets by path with a reference count, and caches sprites loaded from Resources by
 * key. AddAsset registers a path or raises its count, and GetAsset returns the asset and also
 * raises the count. RemoveAsset lowers the count and drops the entry once it reaches zero, if the
 * item is flagged for release.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 资源管理器
/// </summary>
public class ResourceManager
{
    public Dictionary<string, ResourceItem> resourceDictionary = new Dictionary<string, ResourceItem>();
    public Dictionary<string, Sprite> spriteDictionary = new Dictionary<string, Sprite>();

    /// <summary>
    /// 获取Asset
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public UnityEngine.Object GetAsset(string path)
  {
    if (resourceDictionary.ContainsKey(path))
    {
      ResourceItem r = resourceDictionary[path];
      // Each lookup counts as a reference, so every GetAsset call needs a matching RemoveAsset
      // before the entry can be dropped.
      r.AddAsset();
      return r.asset;
    }
    return null;
  }

  /// <summary>
  /// 添加Asset
  /// </summary>
  /// <param name="path"></param>
  /// <param name="asset"></param>
  public void AddAsset(string path, UnityEngine.Object asset)
  {
    // On a repeated path the asset argument is ignored; only the count rises.
    if (!resourceDictionary.ContainsKey(path))
    {
      ResourceItem r = new ResourceItem();
      r.asset = asset;

      // 新资源，增加一次引用
      r.AddAsset();
      resourceDictionary.Add(path, r);
    }
    else
    {
      ResourceItem r = resourceDictionary[path];
      // 如果已经包含这个资源了 只增加一次引用
      r.AddAsset();
    }
  }

  /// <summary>
  /// 移除Asset
  /// </summary>
  /// <param name="path"></param>
  public void RemoveAsset(string path)
  {
    if (resourceDictionary.ContainsKey(path))
    {
        if (resourceDictionary[path].RemoveAsset())
        {
            resourceDictionary.Remove(path);
        }
    }
  }

    
    /// <summary>
    /// Entries are never evicted; a missing key is loaded once through Resources.Load and the
    /// result is cached even when it is null.
    /// </summary>
    public Sprite GetSprite(string key)
    {
        if (spriteDictionary.ContainsKey(key))
        {
            return spriteDictionary[key];
        }

        Sprite _sprite = Resources.Load<Sprite>(key);
        spriteDictionary.Add(key, _sprite);
        return _sprite;
    }

/// <summary>
/// Reference-counted holder for one asset, owned by the resourceDictionary entry for its path.
/// </summary>
public class ResourceItem
{
  public int count;
  public UnityEngine.Object asset;
    // 是否需要在资源没有引用的时候就释放掉
  public bool needReleaseWhenNoRef = true;

  /// <summary>
  /// 增加计数
  /// </summary>
  public void AddAsset()
  {
    count++;
  }

  /// <summary>
  /// 减少计数
  /// </summary>
  /// <returns>是否需要释放资源</returns>
  public bool RemoveAsset()
  {
    // Reaching zero with the flag set calls Resources.UnloadUnusedAssets, which sweeps all
    // unreferenced assets, not just this one. It then returns true so the owner removes the entry;
    // for example, two adds followed by two removes return false, then true.
    count--;
    if (count == 0 && needReleaseWhenNoRef)
    {
        // 释放未使用的资源
        Resources.UnloadUnusedAssets();

        return true;
    }

    return false;
  }
}
}

using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// What the asset cache needs from a loader (ResourceAssetMgr for Resources, AssetBundleMgr for
/// bundles). CacheAssets calls back with path/asset pairs once the assets are loaded.
/// </summary>
public interface IAssetMgr
{
    void CacheAssets(string[] pathlist, Action<KeyValuePair<string, Object>[]> loaded, Action<float> progress);

    Object SyncLoadAsset(string path);
}

/// <summary>
/// Cache of loaded assets in front of the loader in AssetLoader, keyed by the path the game asks
/// for ("UI/LoginWindow.prefab"). Cache* calls back once every path is loaded (at once when all are
/// cached already, otherwise when the loader is done, in a later frame); Get* read the cache, and
/// GetInstance clones the cached asset.
/// </summary>
public class AssetCacheMgr : Singleton<AssetCacheMgr>
{
    public IAssetMgr AssetLoader;

    private Dictionary<string, Object> m_assets = new Dictionary<string, Object>();

    public void CacheAsset(string path, Action<bool> loaded)
    {
        CacheAssets(new string[] { path }, loaded, null);
    }

    public void CacheAsset(string path, Action<bool> loaded, Action<float> progress)
    {
        CacheAssets(new string[] { path }, loaded, progress);
    }

    public void CacheAssets(string[] pathlist, Action<bool> loaded)
    {
        CacheAssets(pathlist, loaded, null);
    }

    /// <summary>
    /// loaded gets true when every path was found. Paths already cached are not loaded again.
    /// </summary>
    public void CacheAssets(string[] pathlist, Action<bool> loaded, Action<float> progress)
    {
        List<string> missing = new List<string>();
        for (int i = 0; i < pathlist.Length; i++)
        {
            if (!m_assets.ContainsKey(pathlist[i]))
            {
                missing.Add(pathlist[i]);
            }
        }

        if (missing.Count == 0)
        {
            if (loaded != null)
            {
                loaded(true);
            }
            return;
        }

        if (AssetLoader == null)
        {
            LoggerHelper.Error("AssetCacheMgr: no asset loader for " + string.Join(", ", missing.ToArray()));
            if (loaded != null)
            {
                loaded(false);
            }
            return;
        }

        AssetLoader.CacheAssets(missing.ToArray(), delegate(KeyValuePair<string, Object>[] assets)
        {
            for (int i = 0; i < assets.Length; i++)
            {
                if (assets[i].Value != null)
                {
                    m_assets[assets[i].Key] = assets[i].Value;
                }
            }

            bool success = true;
            for (int i = 0; i < pathlist.Length; i++)
            {
                if (!m_assets.ContainsKey(pathlist[i]))
                {
                    LoggerHelper.Error("AssetCacheMgr: asset not found: " + pathlist[i]);
                    success = false;
                }
            }

            if (loaded != null)
            {
                loaded(success);
            }
        }, progress);
    }

    /// <summary>
    /// The cached asset as T, or null when it is not cached or of another type.
    /// </summary>
    public T GetResource<T>(string path) where T : Object
    {
        Object obj;
        m_assets.TryGetValue(path, out obj);
        return obj as T;
    }

    /// <summary>
    /// A clone of the cached asset. An asset that is not cached yet is loaded synchronously and
    /// cached first. Null when there is no such asset.
    /// </summary>
    public T GetInstance<T>(string path) where T : Object
    {
        Object obj;
        if (!m_assets.TryGetValue(path, out obj) && AssetLoader != null)
        {
            obj = AssetLoader.SyncLoadAsset(path);
            if (obj != null)
            {
                m_assets[path] = obj;
            }
        }

        T asset = obj as T;
        if (asset == null)
        {
            LoggerHelper.Error("AssetCacheMgr: cannot instantiate " + path);
            return null;
        }
        return Object.Instantiate<T>(asset);
    }

    public void LoadResource<T>(string path, Action<T> loaded) where T : Object
    {
        CacheAsset(path, delegate(bool success)
        {
            if (loaded != null)
            {
                loaded(GetResource<T>(path));
            }
        });
    }

    public void LoadInstance(string path, Action<GameObject> loaded)
    {
        LoadInstance<GameObject>(path, loaded);
    }

    public void LoadInstance<T>(string path, Action<T> loaded) where T : Object
    {
        CacheAsset(path, delegate(bool success)
        {
            T instance = success ? GetInstance<T>(path) : null;
            if (loaded != null)
            {
                loaded(instance);
            }
        });
    }
}

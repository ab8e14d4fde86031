/*
 * Loads Unity asset bundles in sequence and returns every asset they contain, grouped by bundle
 * name. Callers register bundles with one of the AddAssetBundle overloads, and each overload sets
 * how that bundle is fetched: from the streaming path with no cache, or from a remote path through
 * the cache keyed by a hash or by a version number. LoadResource runs the Load coroutine on the
 * supplied MonoBehaviour, and the callback receives the loader's own dictionary once all bundles
 * have been handled. isLoading and progress read counters that the coroutine updates, so a caller
 * can poll them while the run is active. Reset empties the dictionary so the same loader can take
 * a new set of bundles.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using R2.Util;

public class AssetBundleLoader
{
    private MonoBehaviour m_mono;
    private bool m_isLoading = false;
    private float m_loadedNum = 0;
    private int m_totalNum = 0;
    private WWW m_www;
    /// <summary>
    /// Keyed by bundle name. Each AddAssetBundle overload ignores a name that is already present,
    /// so the first registration decides how that bundle is fetched.
    /// </summary>
    private Dictionary<string, AssetBundleResource> m_assetbundleDic = new Dictionary<string, AssetBundleResource>();

    public AssetBundleLoader(MonoBehaviour mono)
    {
        m_mono = mono;
    }

    public bool isLoading
    {
        get
        {
            return m_isLoading;
        }
    }

    public float progress
    {
        get
        {
            if (m_isLoading)
                return (m_loadedNum + m_www.progress) / m_totalNum;
            return 1;
        }
    }

    public void AddAssetBundle(string name)
    {
        if (!m_assetbundleDic.ContainsKey(name))
        {
            AssetBundleResource res = new AssetBundleResource();
            res.Name = name;
            res.Type = AssetBundleType.NoCache;
            m_assetbundleDic.Add(name, res);
        }
    }

    public void AddAssetBundle(string name, Hash128 hashCode)
    {
        if (!m_assetbundleDic.ContainsKey(name))
        {
            AssetBundleResource res = new AssetBundleResource();
            res.Name = name;
            res.HashCode = hashCode;
            res.Type = AssetBundleType.RemoteHashCode;
            m_assetbundleDic.Add(name, res);
        }
    }

    public void AddAssetBundle(string name, int version)
    {
        if (!m_assetbundleDic.ContainsKey(name))
        {
            AssetBundleResource res = new AssetBundleResource();
            res.Name = name;
            res.Version = version;
            res.Type = AssetBundleType.RemoteVersion;
            m_assetbundleDic.Add(name, res);
        }
    }

    public void LoadResource(Action<Dictionary<string, AssetBundleResource>> loaded, bool loadFromServer = false)
    {
        m_mono.StartCoroutine(Load(loaded, loadFromServer));
    }

    private IEnumerator Load(Action<Dictionary<string, AssetBundleResource>> loaded, bool loadFromServer = false)
    {
        m_isLoading = true;
        m_loadedNum = 0;
        // The total is fixed when the run starts, so progress always refers to the bundles
        // registered at this point.
        m_totalNum = m_assetbundleDic.Count;
        // Holds the bundles that opened successfully so they can be unloaded after the callback
        // has used their assets.
        List<AssetBundle> list = new List<AssetBundle>();
        foreach (AssetBundleResource res in m_assetbundleDic.Values)
        {
            switch (res.Type)
            {
                case AssetBundleType.NoCache:
                    m_www = new WWW(PathUtil.GetStreamingPath(res.Name));
                    break;
                case AssetBundleType.RemoteHashCode:
                    // LoadFromCacheOrDownload returns the cached copy when the stored hash
                    // matches, and downloads otherwise.
                    m_www = WWW.LoadFromCacheOrDownload(PathUtil.GetRemotePath(res.Name), res.HashCode);
                    break;
                case AssetBundleType.RemoteVersion:
                    // Same as the hash case, but the cache entry is matched by the integer
                    // version.
                    m_www = WWW.LoadFromCacheOrDownload(PathUtil.GetRemotePath(res.Name), res.Version);
                    break;
                default:
                    yield break;
            }
            // Yielding a WWW suspends the coroutine until the request finishes or fails.
            yield return m_www;
            // A failed bundle is logged and disposed. Its entry still reaches the callback, but
            // with no assets added, and it does not count toward m_loadedNum.
            if (!string.IsNullOrEmpty(m_www.error))
            {
                LoggerHelper.Error(m_www.error, true);
                m_www.Dispose();
            }
            else
            {
                AssetBundle ab = m_www.assetBundle;
                string[] assetNames = ab.GetAllAssetNames();
                for (int i = 0; i < assetNames.Length; i++)
                {
                    // Keys are file names without their folders. Two assets in one bundle with the
                    // same file name share one key, and the last one loaded is kept.
                    res.Assets[PathUtil.GetFileName(assetNames[i])] = ab.LoadAsset(assetNames[i]);
                }
                yield return null;
                m_loadedNum++;
                list.Add(ab);
                m_www.Dispose();
            }
        }
        // The callback gets the live dictionary, not a copy, so calling Reset inside the callback
        // also clears what the callback was passed.
        if (loaded != null)
            loaded(m_assetbundleDic);
        m_isLoading = false;
        // Unload(false) frees the bundle data but keeps the assets already stored in each entry's
        // Assets. The two-second wait runs after the callback and after isLoading has turned
        // false.
        yield return new WaitForSeconds(2);
        for (int i = 0; i < list.Count; i++)
        {
            list[i].Unload(false);
        }
    }

    public void Reset()
    {
        // Removes the entries only. Bundles from a run that is still active are unloaded through
        // that run's own list.
        m_assetbundleDic.Clear();
    }
}

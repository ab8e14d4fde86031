/*
 * Loads Unity asset bundles on demand and keeps them with reference counts, so they are freed when
 * the last user releases them. On Awake it registers with the asset cache as its loader and first
 * loads the manifest bundle. Until that load finishes, load requests wait in a queue. Each
 * CacheAssets call becomes one queued batch: it resolves the manifest dependencies of every
 * requested bundle, loads the missing ones through an AssetBundleLoader and stores them in the
 * shared bundle dictionary. Batches run one at a time, and each finished batch starts the next.
 * DeleteAssets releases a bundle and its dependencies, destroying their assets once a count
 * reaches zero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using R2.Util;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// AssetBundle加载管理器
/// </summary>
public class AssetBundleMgr : MonoBehaviour,IAssetMgr
{
    /// <summary>
    /// With a limit of 1, WaitAndDo starts a queued batch only after the running one has finished.
    /// </summary>
    const uint max_assetbundle_loader_count = 1;

    uint m_currentLoaderNum;
    bool m_isPreloaded;
    /// <summary>
    /// Holds loaded bundles by name; an entry stays until its ReferenceCount drops to zero in
    /// DeleteAsset.
    /// </summary>
    Dictionary<string, AssetBundleResource> m_assetbundleDic = new Dictionary<string, AssetBundleResource>();
    Queue<Action> m_waittingQueue = new Queue<Action>();
    /// <summary>
    /// A bundle listed here is loaded with a version or manifest hash instead of by name alone.
    /// </summary>
    Dictionary<string, bool> m_assetBundleRemote;
    AssetBundleManifest m_assetBundleManifest;

    /// <summary>
    /// Invoked once, after the manifest is loaded and any batches queued before then have started.
    /// </summary>
    public Action PreloadCallback;

    void Awake()
    {
        // Registration comes before PreLoad, so the cache can route requests here while the
        // manifest is still loading.
        Singleton<AssetCacheMgr>.Instance.AssetLoader = this;
        PreLoad();
    }

    void PreLoad()
    {
        m_assetBundleRemote = PathUtil.LoadBinaryFile<Dictionary<string, bool>>("assetbundleRecord");
        AssetBundleLoader loader = new AssetBundleLoader(this);
        if (!m_assetBundleRemote.ContainsKey("Assetbundles"))
        {
            loader.AddAssetBundle("Assetbundles");
        }
        else
        {
            loader.AddAssetBundle("Assetbundles", Singleton<VersionMgr>.Instance.LocalVersion.Revision);
        }
        loader.LoadResource((dic) =>
        {
            m_assetBundleManifest = dic["Assetbundles"].Assets["assetbundlemanifest"] as AssetBundleManifest;
            string[] bundles = m_assetBundleManifest.GetAllAssetBundles();

            m_isPreloaded = true;
            // Starts the batches that LoadAssets queued while m_isPreloaded was false.
            WaitAndDo();
            if (PreloadCallback != null) PreloadCallback();
        }, false);
    }
 
    public void CacheAssets(string[] pathlist, Action<KeyValuePair<string, Object>[]> loaded, Action<float> progress)
    {
        LoadAssets(pathlist, () =>
        {
            List<KeyValuePair<string, Object>> objList = new List<KeyValuePair<string, Object>>();
            for (int i = 0; i < pathlist.Length; i++)
            {
                string bundleName = PathUtil.GetAssetBundleName(pathlist[i]);
                string name = PathUtil.GetFileName(pathlist[i]);
                // Asset lookups use the lowercased file name. A path whose asset is missing is
                // left out of the result, so the array can be shorter than pathlist.
                if (m_assetbundleDic[bundleName].Assets.ContainsKey(name.ToLower()))
                {
                    Object obj = m_assetbundleDic[bundleName].Assets[name.ToLower()];
                    obj.name = name;
                    objList.Add(new KeyValuePair<string, Object>(pathlist[i], obj));
                }
            }

            if (loaded != null) loaded(objList.ToArray());
        }, progress);
    }
       

    public void DeleteAssets(string[] pathlist)
    {
        for (int i = 0; i < pathlist.Length; i++)
        {

            string bundleName = PathUtil.GetAssetBundleName(pathlist[i]);
            DeleteAsset(bundleName);

            // Releases the same dependency set that LoadAssets added references for, keeping the
            // counts balanced.
            string[] dependencies = m_assetBundleManifest.GetAllDependencies(bundleName);
            for (int j = 0; j < dependencies.Length; j++)
            {
                DeleteAsset(dependencies[j]);
            }
        }
    }

    public Object SyncLoadAsset(string path)
    {
        string name = PathUtil.GetFileName(path).ToLower();
        // Loads straight from the streaming path and bypasses m_assetbundleDic, so it adds no
        // reference count.
        WWW temp = new WWW(PathUtil.GetStreamingPath(PathUtil.GetAssetBundleName(path)));

        Object obj = temp.assetBundle.LoadAsset(name);
        // Unload(false) frees the bundle but keeps the asset just loaded from it.
        temp.assetBundle.Unload(false);
        temp.Dispose();
        return obj;
    }

    /// <summary>
    /// An unknown name is ignored. At zero references, GameObjects and Components are destroyed and
    /// other assets are unloaded.
    /// </summary>
    void DeleteAsset(string path)
    {
        if (m_assetbundleDic.ContainsKey(path))
        {
            m_assetbundleDic[path].ReferenceCount--;
            if (m_assetbundleDic[path].ReferenceCount <= 0)
            {
                foreach (KeyValuePair<string, Object> kv in m_assetbundleDic[path].Assets)
                {
                    if (kv.Value is GameObject || kv.Value is Component) DestroyImmediate(kv.Value, true);
                    else Resources.UnloadAsset(kv.Value);
                }

                m_assetbundleDic.Remove(path);
            }
        }
    }

    void LoadAsset(string path, AssetBundleLoader loader)
    {
        if (m_assetbundleDic.ContainsKey(path))
        {
            // An already loaded bundle gets another reference and is not passed to the loader
            // again.
            m_assetbundleDic[path].ReferenceCount++;
        }
        else if (!m_assetBundleRemote.ContainsKey(path))
        {
            loader.AddAssetBundle(path);
        }
        else
        {
            loader.AddAssetBundle(path, m_assetBundleManifest.GetAssetBundleHash(path));
        }
    }

    void LoadAssets(string[] pathlist, Action loaded, Action<float> progress)
    {
        m_waittingQueue.Enqueue(() =>
        {
            AssetBundleLoader loader = new AssetBundleLoader(this);
            Dictionary<string, int> requestCounts = new Dictionary<string, int>();
            for (int i = 0; i < pathlist.Length; i++)
            {
                string bundleName = PathUtil.GetAssetBundleName(pathlist[i]);
                // Dependencies are counted and requested before the bundle itself. For example,
                // two paths in bundle B that depends on D give requestCounts D=2 and B=2, so each
                // newly loaded bundle starts with 2 references.
                string[] dependencies = m_assetBundleManifest.GetAllDependencies(bundleName);
                for (int j = 0; j < dependencies.Length; j++)
                {
                    CountRequest(requestCounts, dependencies[j]);
                    LoadAsset(dependencies[j], loader);
                }
                CountRequest(requestCounts, bundleName);
                LoadAsset(bundleName, loader);
            }

            loader.LoadResource((dic) =>
            {
                foreach (KeyValuePair<string, AssetBundleResource> kv in dic)
                {
                    if (m_assetbundleDic.ContainsKey(kv.Key)) LoggerHelper.Warning(string.Format("重复加载：{0}", kv.Key), false);
                    else
                    {
                        m_assetbundleDic.Add(kv.Key, kv.Value);
                        // A bundle requested several times in this batch holds one reference per request.
                        int count;
                        if (requestCounts.TryGetValue(kv.Key, out count)) kv.Value.ReferenceCount = count;
                    }
                }

                if (loaded != null) loaded();
                
                // Frees the loader slot only after the caller's callback, then starts the next
                // queued batch.
                m_currentLoaderNum--;
                WaitAndDo();
            }, false);

            if (progress != null) StartCoroutine(DoProgress(loader, progress));

        });
        WaitAndDo();
    }
    
    static void CountRequest(Dictionary<string, int> counts, string path)
    {
        int count;
        // A missing key leaves count at 0, so the first request stores 1.
        counts.TryGetValue(path, out count);
        counts[path] = count + 1;
    }

    void WaitAndDo()
    {
        if (!m_isPreloaded) return;

        while (m_waittingQueue.Count > 0 && m_currentLoaderNum < max_assetbundle_loader_count)
        {
            // The slot is taken before the action runs, so the batch counts as running for the
            // whole of its load.
            m_currentLoaderNum++;
            Action act = m_waittingQueue.Dequeue();
            act();
        }
    }

    IEnumerator DoProgress(AssetBundleLoader loader, Action<float> progress)
    {
        // Reports progress about every 0.1 seconds and stops once the loader stops loading.
        while (loader.isLoading)
        {
            progress(loader.progress);
            yield return new WaitForSeconds(0.1f);
        }
    }
}

public class AssetBundleResource
{
    public string Name;
    public Hash128 HashCode;
    public int Version;
    public AssetBundleType Type;
    /// <summary>
    /// Starts at 1 for the request that loaded it; LoadAssets replaces it with the batch's request
    /// count.
    /// </summary>
    public int ReferenceCount = 1;

    public Dictionary<string, Object> Assets = new Dictionary<string, Object>();
}

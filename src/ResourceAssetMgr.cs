/*
 * Loads assets from Unity Resources folders on behalf of AssetCacheMgr, and registers itself as
 * AssetCacheMgr's loader in Awake. Batch requests run one at a time. CacheAssets queues a start
 * action, and WaitAndDo starts the next queued batch only while no batch is in flight. A finished
 * batch clears m_isLoading and calls WaitAndDo again, which starts the one after it. Paths carry a
 * file extension, which chooses the asset type and is then removed, because Resources paths are
 * given without extensions. SyncLoadAsset loads a single asset immediately and does not go through
 * the queue.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class ResourceAssetMgr : MonoBehaviour, IAssetMgr
{
    //加载队列
    private bool m_isLoading = false;
    /// <summary>
    /// Each action starts the coroutine for one batch. The queue keeps batches in the order they
    /// were requested.
    /// </summary>
    private Queue<Action>  m_waittingQueue = new Queue<Action>();

    public ResourceAssetMgr()
    {
    }

    #region MonoBehaviour Messages
    //设置资源加载器
    void Awake()
    {
        // AssetCacheMgr can only route loads here after this Awake has run.
        Singleton<AssetCacheMgr>.Instance.AssetLoader = this;
    }
    #endregion 

    private void WaitAndDo()
    {
        if(!m_isLoading && m_waittingQueue.Count > 0)
        {
            // The flag is set before the action runs, so a batch requested while this one is
            // starting waits in the queue.
            m_isLoading = true;
            Action op = m_waittingQueue.Dequeue();
            op();
        }
    }

    /// <summary>
    /// Returns at once. loaded receives one entry per path, in pathlist order, after the whole
    /// batch has loaded.
    /// </summary>
    public void CacheAssets(string[] pathlist, Action<KeyValuePair<string, UnityEngine.Object>[]> loaded, Action<float> progress)
    {
        m_waittingQueue.Enqueue(() => {
            StartCoroutine(CacheAssets(pathlist, loaded));
        });
        WaitAndDo();
    }

    //同步加载
    private void SyncCacheAssets(string[] pathlist, Action<KeyValuePair<string, UnityEngine.Object>[]> loaded)
    {
        List<KeyValuePair<string, UnityEngine.Object>> list = new List<KeyValuePair<string, UnityEngine.Object>>();
        for (int j = 0; j < pathlist.Length; j++)
        {
            list.Add(new KeyValuePair<string, UnityEngine.Object>(pathlist[j], LoadAsset(pathlist[j])));
        }
        if (loaded != null)
            loaded(list.ToArray());

        m_isLoading = false;

        WaitAndDo();
    }

    private IEnumerator CacheAssets(string[] pathlist, Action<KeyValuePair<string, UnityEngine.Object>[]> loaded)
    {
        List<KeyValuePair<string, UnityEngine.Object>> list = new List<KeyValuePair<string, UnityEngine.Object>>();
        for (int j = 0; j < pathlist.Length; j++)
        {
            ResourceRequest request = LoadAssetAsync(pathlist[j]);
            // Each request is awaited before the next one starts, so the assets of a batch load
            // one after another.
            yield return request;
            // For a path that Resources cannot find, request.asset is null, and the entry is still
            // added with that null.
            list.Add(new KeyValuePair<string, UnityEngine.Object>(pathlist[j], request.asset));
        }
        if (loaded != null)
            loaded(list.ToArray());

        // Clearing the flag before WaitAndDo lets the next queued batch start at once.
        m_isLoading = false;

        WaitAndDo();
    }

    private ResourceRequest LoadAssetAsync(string path)
    {
        // The split is at the last dot. "ui/panel.prefab" becomes "ui/panel" and is loaded as a
        // GameObject, while a path without a dot is loaded as given.
        int pos = path.LastIndexOf('.');
        if (pos < 0)
            return Resources.LoadAsync(path);

        string s1 = path.Substring(0, pos);
        string s2 = path.Substring(pos);
        if (s2 == ".prefab")
            return Resources.LoadAsync<GameObject>(s1);
        if (s2 == ".mat")
            return Resources.LoadAsync<Material>(s1);
        if (s2 == ".mp3")
            return Resources.LoadAsync<AudioClip>(s1);
        if (s2 == ".bytes")
            return Resources.LoadAsync<TextAsset>(s1);
        if (s2 == ".png" || s2 == ".jpg")
            return Resources.LoadAsync<Texture>(s1);
        // Any other extension is removed and the asset is loaded without a type.
        return Resources.LoadAsync(s1);
    }

    //同步加载
    private UnityEngine.Object LoadAsset(string path)
    {
        int pos = path.LastIndexOf('.');
        if (pos < 0)
            return Resources.Load(path);

        string s1 = path.Substring(0, pos);
        string s2 = path.Substring(pos);
        UnityEngine.Object obj = null;
        if (s2 == ".prefab")
            obj = Resources.Load<GameObject>(s1);
        else if (s2 == ".mat")
            obj = Resources.Load<Material>(s1);
        else if (s2 == ".mp3")
            obj = Resources.Load<AudioClip>(s1);
        else if (s2 == ".bytes")
            obj = Resources.Load<TextAsset>(s1);
        else if (s2 == ".png" || s2 == ".jpg")
            obj = Resources.Load<Texture>(s1);
        else
            obj = Resources.Load(s1);
        return obj;
    }

    public UnityEngine.Object SyncLoadAsset(string path)
    {
        return LoadAsset(path);
    }

    public void DeleteAssets(string[] pathlist)
    {
        Debug.Log("Assets卸载完成");
    }
}

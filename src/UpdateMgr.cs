/*
 * Brings the locally cached asset bundles up to date with the server when this component wakes. It
 * chains three AssetBundleLoader runs. The first loads the current manifest bundle "Assetbundles",
 * the second loads the manifest for the server revision, and the third downloads each bundle whose
 * hash differs between the two manifests. A record of bundle names that have been fetched remotely
 * is kept in the "assetbundleRecord" file. After the downloads, that record and the server version
 * are saved and loaded is invoked. VersionMgr has to be initialized before Awake runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UpdateMgr : MonoBehaviour
{
    public Action loaded;

    private void Awake()
    {
        preload();
    }

    private void preload()
    {
        // Maps bundle names to true once they have been fetched remotely; only whether a key is
        // present is checked.
        Dictionary<string, bool> locationDic = PathUtil.LoadBinaryFile<Dictionary<string, bool>>("assetbundleRecord");
        AssetBundleLoader loader1 = new AssetBundleLoader(this);
        // If the manifest was fetched before, the cached copy is read through the local revision;
        // otherwise the copy in the streaming path is used.
        if (locationDic.ContainsKey("Assetbundles"))
        {
            loader1.AddAssetBundle("Assetbundles", Singleton<VersionMgr>.Instance.LocalVersion.Revision);
        }
        else
        {
            loader1.AddAssetBundle("Assetbundles");
        }
        loader1.LoadResource(delegate(Dictionary<string, AssetBundleResource> dic1)
        {
            // The old manifest is taken before Reset, because Reset clears the dictionary that
            // dic1 refers to.
            AssetBundleManifest manifest1 = dic1["Assetbundles"].Assets["assetbundlemanifest"] as AssetBundleManifest;
            loader1.Reset();
            // Because the cache is keyed by version, a server revision equal to the local one
            // reuses the cached manifest, and a new revision downloads it.
            loader1.AddAssetBundle("Assetbundles", Singleton<VersionMgr>.Instance.ServerVersion.Revision);
            loader1.LoadResource(delegate(Dictionary<string, AssetBundleResource> dic2)
            {
                AssetBundleManifest manifest = dic2["Assetbundles"].Assets["assetbundlemanifest"] as AssetBundleManifest;
                string[] bundleNames = manifest.GetAllAssetBundles();
                if (bundleNames.Length > 0)
                {
                    if (!locationDic.ContainsKey("Assetbundles"))
                    {
                        locationDic.Add("Assetbundles", true);
                    }
                    AssetBundleLoader loader = new AssetBundleLoader(this);
                    for (int i = 0; i < bundleNames.Length; i++)
                    {
                        Hash128 hashCode = manifest.GetAssetBundleHash(bundleNames[i]);
                        // Only bundles whose hash differs from the old manifest are queued;
                        // unchanged bundles are left to the existing cache.
                        if (!hashCode.Equals(manifest1.GetAssetBundleHash(bundleNames[i])))
                        {
                            loader.AddAssetBundle(bundleNames[i], hashCode);
                            if (!locationDic.ContainsKey(bundleNames[i]))
                            {
                                locationDic.Add(bundleNames[i], true);
                            }
                        }

                    }
                    loader.LoadResource(delegate(Dictionary<string, AssetBundleResource> dic3)
                    {
                        // The record and the version are saved only after the downloads have
                        // completed.
                        PathUtil.SaveBinaryFile(locationDic, "assetbundleRecord");
                        Singleton<VersionMgr>.Instance.SaveVersion();
                        Debug.Log("load end.");
                        if (loaded != null)
                            loaded();
                    }, true);
                    // StartCoroutine runs Load up to its first yield, so isLoading is already true
                    // when DoProgress first checks it.
                    StartCoroutine(DoProgress(loader, delegate(float progress)
                    {
                        Debug.Log(progress);
                    }));
                }
            }, true);
        });
    }

    private IEnumerator DoProgress(AssetBundleLoader loader, Action<float> progress)
    {
        // Reports progress every 0.1 seconds until the loader's run sets isLoading to false.
        while (loader.isLoading)
        {
            progress(loader.progress);
            yield return new WaitForSeconds(0.1f);
        }
    }
}

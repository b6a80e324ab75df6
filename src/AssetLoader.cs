using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Loads named asset files of one kind (effects, models, bones...) from the external resource
/// folder, falling back to the one shipped inside the app, and keeps each loaded main asset until
/// it is released. A kept asset (bKeep) is only dropped by ReleaseAllAsset.
/// </summary>
public class AssetLoader
{
    private class LoadedAsset
    {
        public Object m_MainAsset;
        public AssetBundle m_Bundle;
        public bool m_bKeep;
    }

    private string m_WWWDir = string.Empty;
    private string m_Dir = string.Empty;
    private string m_InWWWDir = string.Empty;
    private string m_InDir = string.Empty;
    private string m_Extension = string.Empty;

    private Dictionary<string, LoadedAsset> m_Assets = new Dictionary<string, LoadedAsset>();

    public void InitLoader(string wwwDir, string dir, string inWWWDir, string inDir, string extension)
    {
        m_WWWDir = wwwDir;
        m_Dir = dir;
        m_InWWWDir = inWWWDir;
        m_InDir = inDir;
        m_Extension = extension;
    }

    public IEnumerator LoadAsset(string assetName, bool bKeep)
    {
        if (string.IsNullOrEmpty(assetName))
        {
            yield break;
        }

        LoadedAsset asset = null;
        if (m_Assets.TryGetValue(assetName, out asset))
        {
            asset.m_bKeep |= bKeep;
            yield break;
        }

        asset = new LoadedAsset();
        asset.m_bKeep = bKeep;
        m_Assets[assetName] = asset;

        // The external folder wins over the app's own copy of the same file.
        string fileName = assetName + m_Extension;
        string url = File.Exists(m_Dir + fileName) ? m_WWWDir + fileName : m_InWWWDir + fileName;
        WWW www = new WWW(url);
        while (!www.isDone)
        {
            yield return null;
        }

        if (string.IsNullOrEmpty(www.error) && www.assetBundle != null)
        {
            asset.m_Bundle = www.assetBundle;
            asset.m_MainAsset = asset.m_Bundle.mainAsset;
        }
        else
        {
            asset.m_MainAsset = Resources.Load(assetName);
        }
        www.Dispose();
    }

    public Object GetMainAsset(string assetName)
    {
        LoadedAsset asset = null;
        if (!string.IsNullOrEmpty(assetName) && m_Assets.TryGetValue(assetName, out asset))
        {
            return asset.m_MainAsset;
        }
        return null;
    }

    public void ReleaseAsset(string assetName)
    {
        LoadedAsset asset = null;
        if (!string.IsNullOrEmpty(assetName) && m_Assets.TryGetValue(assetName, out asset) && !asset.m_bKeep)
        {
            Unload(asset);
            m_Assets.Remove(assetName);
        }
    }

    public void ReleaseAllAsset()
    {
        foreach (LoadedAsset asset in m_Assets.Values)
        {
            Unload(asset);
        }
        m_Assets.Clear();
    }

    private void Unload(LoadedAsset asset)
    {
        if (asset.m_Bundle != null)
        {
            asset.m_Bundle.Unload(true);
        }
        asset.m_Bundle = null;
        asset.m_MainAsset = null;
    }
}

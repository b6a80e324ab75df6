/*
 * Static calls load, fetch and release effect prefabs through one lazily created instance whose
 * AssetLoader holds the assets. Loading coroutines step the loader's enumerator and yield null
 * once per step, so each step costs the caller a frame and the loader's own yielded values are
 * dropped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EffectLoader
{
    private static string DefaultFootEffectName { get { return "foot00"; } }

	private AssetLoader m_EffectLoader = new AssetLoader();

	public EffectLoader()
	{
	}

    private static EffectLoader s_EffectLoader = null;
    /// <summary>
    /// Created on first use; InitLoader runs only then, with the effect directories from
    /// GlobalValue and the ".pre" extension.
    /// </summary>
    private static EffectLoader effectloader
    {
        get
        {
            if (s_EffectLoader == null)
            {
                s_EffectLoader = new EffectLoader();
                s_EffectLoader.m_EffectLoader.InitLoader(GlobalValue.s_EffectWWWDir, GlobalValue.s_EffectDir, GlobalValue.s_InEffectWWWDir, GlobalValue.s_InEffectDir,".pre");
            }
            return s_EffectLoader;
        }
    }

    //加载特效模型、material, texture
    public static IEnumerator LoadEffectAsync(string effectName)
    {
        IEnumerator itor = effectloader.LoadEffectAsset(effectName);
        while (itor.MoveNext())
        {
            yield return null;
        }
    }

    public static IEnumerator LoadDefaultEffectAsysnc()
    {
        // Passes true where other effects pass false.
        IEnumerator itor = effectloader.m_EffectLoader.LoadAsset(DefaultFootEffectName, true);
        while (itor.MoveNext())
        {
            yield return null;
        }
    }

    /// <summary>
    /// Reads the asset under the same name LoadDefaultEffectAsysnc loads.
    /// </summary>
    public static GameObject DefaultFootEffect { get { return GetEffectSource(DefaultFootEffectName); } }

    //释放
    public static void ReleaseEffect(string effectName)
    {
        effectloader.ReleaseEffectAsset(effectName);
    }

    //获取预制
    public static GameObject GetEffectSource(string effectName)
    {
        return effectloader.GetEffectAsset(effectName);
    }

    //执行
    IEnumerator LoadEffectAsset(string effectName)
    {
		IEnumerator itor = m_EffectLoader.LoadAsset(effectName, false);
		while(itor.MoveNext())
		{
			yield return null;
		}
    }

    void ReleaseEffectAsset(string effectName)
    {
		m_EffectLoader.ReleaseAsset(effectName);
    }

    GameObject GetEffectAsset(string effectName)
    {
		// A null result passes the cast; any other non-GameObject asset throws
		// InvalidCastException.
		return (GameObject)m_EffectLoader.GetMainAsset(effectName);
    }
}

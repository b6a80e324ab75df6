using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Loads the window prefabs (".uiw", one a UIFlag, named after it), the UI root they hang under and
/// the loose UI textures (".uit"). Each file is read from the external UI folder when it is there,
/// else from the bundled one, else from the built-in resources. Window prefabs stay loaded;
/// textures are counted and dropped by the last ReleaseTexture.
/// </summary>
public class UIWndLoader
{
	private static Dictionary<string, UnityEngine.Object> s_Wnds = new Dictionary<string, UnityEngine.Object>();
	private static Dictionary<string, UnityEngine.Object> s_Textures = new Dictionary<string, UnityEngine.Object>();
	private static Dictionary<string, int> s_TextureRefs = new Dictionary<string, int>();
	private static GameObject s_UIRoot = null;

	public static GameObject UIRoot
	{
		get { return s_UIRoot; }
	}

	/// <summary>
	/// Loads every window prefab, so UIMgr.ShowUISync can build any window at once.
	/// </summary>
	public static IEnumerator PrepareUI()
	{
		foreach (UIFlag flag in Enum.GetValues(typeof(UIFlag)))
		{
			if (flag != UIFlag.None)
			{
				IEnumerator itor = LoadWndAsync(flag.ToString());
				while (itor.MoveNext())
				{
					yield return null;
				}
			}
		}
	}

	/// <summary>
	/// Builds the UI root, with its camera, that every window is put under; it outlives scene loads.
	/// </summary>
	private static Type[] s_MainWndControls = new Type[]
	{
		typeof(CommonUI), typeof(TipsBoxControl), typeof(SwitchingControl), typeof(MsgWaitControl),
		typeof(MatchWaitControl), typeof(LoadingControl), typeof(Loading_StageCtrl), typeof(GameExitControl),
		typeof(MediaPlayerControl), typeof(PhotoCaptureControl), typeof(BubbleTipsControl),
		typeof(MsgBoxUI_BoxCtrl), typeof(ProcGuideControl), typeof(JoystickControl),
	};

	public static IEnumerator LoadMainWndAsync()
	{
		if (s_UIRoot == null)
		{
			IEnumerator itor = LoadWndAsync("UIRoot");
			while (itor.MoveNext())
			{
				yield return null;
			}

			GameObject prefab = GetWnd("UIRoot");
			if (prefab != null)
			{
				s_UIRoot = (GameObject)UnityEngine.Object.Instantiate(prefab);
				UnityEngine.Object.DontDestroyOnLoad(s_UIRoot);
				// The main window carries the controls every scene shares, each on its own child.
				foreach (Type control in s_MainWndControls)
				{
					s_UIRoot.transform.Find(control.Name).gameObject.GetComponent(control);
				}
			}
		}
	}

	public static IEnumerator LoadWndAsync(string wndName)
	{
		if (!s_Wnds.ContainsKey(wndName))
		{
			IEnumerator itor = LoadAsset(wndName, ".uiw", "UI/Wnd/", GlobalValue.s_UIWndDir, GlobalValue.s_InUIWndDir, s_Wnds);
			while (itor.MoveNext())
			{
				yield return null;
			}
		}
	}

	public static GameObject GetWnd(string wndName)
	{
		UnityEngine.Object wnd = null;
		s_Wnds.TryGetValue(wndName, out wnd);
		return wnd as GameObject;
	}

	public static IEnumerator LoadTexture(string texName)
	{
		int count = 0;
		s_TextureRefs.TryGetValue(texName, out count);
		s_TextureRefs[texName] = count + 1;

		if (!s_Textures.ContainsKey(texName))
		{
			IEnumerator itor = LoadAsset(texName, ".uit", "UI/Texture/", GlobalValue.s_UITextureDir, GlobalValue.s_InUITextureDir, s_Textures);
			while (itor.MoveNext())
			{
				yield return null;
			}
		}
	}

	public static Texture GetTexture(string texName)
	{
		UnityEngine.Object tex = null;
		s_Textures.TryGetValue(texName, out tex);
		return tex as Texture;
	}

	public static void ReleaseTexture(string texName)
	{
		int count = 0;
		if (s_TextureRefs.TryGetValue(texName, out count))
		{
			if (count > 1)
			{
				s_TextureRefs[texName] = count - 1;
			}
			else
			{
				s_TextureRefs.Remove(texName);
				s_Textures.Remove(texName);
			}
		}
	}

	/// <summary>
	/// A file in neither folder is taken from the built-in resources, under resDir.
	/// </summary>
	private static IEnumerator LoadAsset(string assetName, string ext, string resDir, string dir, string inDir, Dictionary<string, UnityEngine.Object> assets)
	{
		string fileName = assetName + ext;
		string path = dir + fileName;
		if (!File.Exists(path))
		{
			path = inDir + fileName;
			if (!File.Exists(path))
			{
				assets[assetName] = Resources.Load(resDir + assetName);
				yield break;
			}
		}

		WWW www = new WWW("file://" + path);
		while (!www.isDone)
		{
			yield return null;
		}

		if (www.error == null)
		{
			AssetBundle bundle = www.assetBundle;
			assets[assetName] = bundle.mainAsset;
			bundle.Unload(false);
		}
		else
		{
			Debug.LogError("asset load error: " + path + " -- " + www.error);
		}
	}
}

using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Loads UI atlases (".uia", a prefab carrying the UIAtlas) from the external atlas folder when the
/// file is there, else from the bundled one, else from the built-in resources. Each load is
/// counted and the last ReleaseUIAtlas drops the atlas; the chat motion atlases stay until
/// ReleaseAllAtlas.
/// </summary>
public class UIAtlasLoader
{
	private static Dictionary<string, UIAtlas> s_Atlases = new Dictionary<string, UIAtlas>();
	private static Dictionary<string, int> s_AtlasRefs = new Dictionary<string, int>();

	public static IEnumerator LoadUIAtlasAsync(string atlasName)
	{
		int count = 0;
		s_AtlasRefs.TryGetValue(atlasName, out count);
		s_AtlasRefs[atlasName] = count + 1;

		if (!s_Atlases.ContainsKey(atlasName))
		{
			string fileName = atlasName + ".uia";
			string path = GlobalValue.s_UIAtlasDir + fileName;
			if (!File.Exists(path))
			{
				path = GlobalValue.s_InUIAtlasDir + fileName;
			}

			GameObject atlasObj = null;
			if (File.Exists(path))
			{
				WWW www = new WWW("file://" + path);
				while (!www.isDone)
				{
					yield return null;
				}

				if (www.error == null)
				{
					AssetBundle bundle = www.assetBundle;
					atlasObj = bundle.mainAsset as GameObject;
					bundle.Unload(false);
				}
				else
				{
					Debug.LogError("atlas load error: " + path + " -- " + www.error);
				}
			}
			else
			{
				atlasObj = Resources.Load("UI/Atlas/" + atlasName) as GameObject;
			}

			if (atlasObj != null)
			{
				s_Atlases[atlasName] = atlasObj.GetComponent<UIAtlas>();
			}
		}
	}

	public static UIAtlas GetUIAtlas(string atlasName)
	{
		UIAtlas atlas = null;
		if (!string.IsNullOrEmpty(atlasName))
		{
			s_Atlases.TryGetValue(atlasName, out atlas);
		}
		return atlas;
	}

	public static void ReleaseUIAtlas(string atlasName)
	{
		int count = 0;
		if (!string.IsNullOrEmpty(atlasName) && s_AtlasRefs.TryGetValue(atlasName, out count))
		{
			if (count > 1)
			{
				s_AtlasRefs[atlasName] = count - 1;
			}
			else
			{
				s_AtlasRefs.Remove(atlasName);
				s_Atlases.Remove(atlasName);
			}
		}
	}

	public static void ReleaseAllAtlas()
	{
		s_AtlasRefs.Clear();
		s_Atlases.Clear();
	}

	/// <summary>
	/// Nobody releases the count taken here, so the motion atlases stay until ReleaseAllAtlas.
	/// </summary>
	public static IEnumerator PrepareMotionAtlas(List<string> atlasNames)
	{
		foreach (string atlasName in atlasNames)
		{
			IEnumerator itor = LoadUIAtlasAsync(atlasName);
			while (itor.MoveNext())
			{
				yield return null;
			}
		}
	}
}

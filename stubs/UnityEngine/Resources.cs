// Stand-in for the Unity engine: asset loading from files; an asset asked for and absent is a blank placeholder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Resources
	{
		private static readonly Dictionary<string, Object> s_loaded = new Dictionary<string, Object>();

		// No asset files exist here: the same blank placeholder GameObject answers for a path every time.
		public static Object Load(string path)
		{
			Object asset;
			if (!s_loaded.TryGetValue(path, out asset) || asset == null)
			{
				asset = GameObject.CreatePlaceholderAsset(Path.GetFileName(path));
				s_loaded[path] = asset;
			}
			return asset;
		}
	}

	public sealed class AssetBundle : Object
	{
		public Object mainAsset { get; internal set; }

		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects && mainAsset != null)
			{
				Object.DestroyImmediate(mainAsset);
			}
			mainAsset = null;
		}
	}

	// Reads file:// URLs at once (isDone from the start); other URLs end with an error.
	public sealed class WWW : IDisposable
	{
		private readonly byte[] m_bytes;
		private AssetBundle m_bundle;

		public string url { get; private set; }
		public string error { get; private set; }

		// Posting goes nowhere here: only file:// URLs are read, so a post to a server ends with an error.
		public WWW(string url, byte[] postData) : this(url)
		{
		}

		public WWW(string url)
		{
			this.url = url;
			if (!url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
			{
				error = "Unsupported URL (the stand-in reads file:// only): " + url;
				return;
			}
			string path = Uri.UnescapeDataString(url.Substring("file://".Length));
			try
			{
				m_bytes = File.ReadAllBytes(path);
			}
			catch (Exception e)
			{
				error = "Couldn't open file " + path + ": " + e.Message;
			}
		}

		public bool isDone
		{
			get { return true; }
		}

		public float progress
		{
			get { return 1f; }
		}

		public float uploadProgress
		{
			get { return 1f; }
		}

		public byte[] bytes
		{
			get { return m_bytes ?? new byte[0]; }
		}

		public string text
		{
			get { return m_bytes == null ? "" : Encoding.UTF8.GetString(m_bytes); }
		}

		public Texture2D texture
		{
			get
			{
				Texture2D tex = new Texture2D(2, 2);
				tex.LoadImage(bytes);
				return tex;
			}
		}

		// The stand-in cannot read the engine's bundle format: a bundle file here is the plain text layout of its main asset.
		public AssetBundle assetBundle
		{
			get
			{
				if (m_bytes == null)
				{
					return null;
				}
				if (m_bundle == null)
				{
					m_bundle = new AssetBundle();
					m_bundle.mainAsset = Layout.Read(Path.GetFileNameWithoutExtension(url), text, url.EndsWith(".unity3d"));
				}
				return m_bundle;
			}
		}

		public void Dispose()
		{
		}
	}
}

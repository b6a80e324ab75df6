// Stand-in for the Unity engine: asset loading from files; an asset asked for and absent is a blank placeholder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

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

	// Reads file:// URLs at once (isDone from the start); fetches http:// URLs with .NET's HttpClient (a GET, or a POST
	// of the bytes given), done once the reply is in; other URLs end with an error.
	public sealed class WWW : IDisposable
	{
		private static readonly HttpClient s_http = new HttpClient();

		private byte[] m_bytes;
		private AssetBundle m_bundle;
		private Task m_request;

		public string url { get; private set; }
		public string error { get; private set; }

		public WWW(string url) : this(url, null)
		{
		}

		public WWW(string url, byte[] postData)
		{
			this.url = url;
			if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase))
			{
				m_request = Fetch(postData);
				return;
			}
			if (!url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
			{
				error = "Unsupported URL (the stand-in reads file:// and http:// only): " + url;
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

		private async Task Fetch(byte[] postData)
		{
			try
			{
				HttpResponseMessage response = postData == null ? await s_http.GetAsync(url) : await s_http.PostAsync(url, new ByteArrayContent(postData));
				m_bytes = await response.Content.ReadAsByteArrayAsync();
				if (!response.IsSuccessStatusCode)
				{
					error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				error = e.Message;
			}
		}

		public bool isDone
		{
			get { return m_request == null || m_request.IsCompleted; }
		}

		public float progress
		{
			get { return isDone ? 1f : 0f; }
		}

		public float uploadProgress
		{
			get { return isDone ? 1f : 0f; }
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

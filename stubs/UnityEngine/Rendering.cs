// Stand-in for the Unity engine: cameras, renderers, materials and textures as plain data (nothing is drawn).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum CameraClearFlags
	{
		Skybox = 1,
		Color = 2,
		SolidColor = 2,
		Depth = 3,
		Nothing = 4
	}

	public enum TextureFormat
	{
		Alpha8 = 1,
		ARGB4444 = 2,
		RGB24 = 3,
		RGBA32 = 4,
		ARGB32 = 5,
		RGB565 = 7
	}

	public enum FilterMode
	{
		Point = 0,
		Bilinear = 1,
		Trilinear = 2
	}

	public enum TextureWrapMode
	{
		Repeat = 0,
		Clamp = 1
	}

	public enum LightType
	{
		Spot = 0,
		Directional = 1,
		Point = 2
	}

	public enum LightRenderMode
	{
		Auto = 0,
		ForcePixel = 1,
		ForceVertex = 2
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float farClipPlane = 1000f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float depth;
		public int cullingMask = -1;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public RenderTexture targetTexture;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in EngineLoop.s_gameObjects)
				{
					if (go.tag == "MainCamera" && go.activeInHierarchy)
					{
						Camera c = go.FindComponent(typeof(Camera)) as Camera;
						if (c != null && c.enabled)
						{
							return c;
						}
					}
				}
				return null;
			}
		}

		public float far
		{
			get { return farClipPlane; }
			set { farClipPlane = value; }
		}

		public float aspect
		{
			get
			{
				Rect r = pixelRect;
				return r.height > 0f ? r.width / r.height : 1f;
			}
		}

		public Rect pixelRect
		{
			get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); }
		}

		// Half the view's extent at the given distance in front of the camera.
		private Vector2 HalfExtent(float distance)
		{
			float h = orthographic ? orthographicSize : distance * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector2(h * aspect, h);
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			Vector2 half = HalfExtent(local.z);
			float vx = half.x != 0f ? 0.5f + local.x / half.x * 0.5f : 0.5f;
			float vy = half.y != 0f ? 0.5f + local.y / half.y * 0.5f : 0.5f;
			return new Vector3(vx, vy, local.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			Rect r = pixelRect;
			return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Rect r = pixelRect;
			Vector2 half = HalfExtent(position.z);
			float vx = r.width != 0f ? (position.x - r.x) / r.width : 0.5f;
			float vy = r.height != 0f ? (position.y - r.y) / r.height : 0.5f;
			Vector3 local = new Vector3((vx - 0.5f) * 2f * half.x, (vy - 0.5f) * 2f * half.y, position.z);
			return transform.position + transform.rotation * local;
		}

		/// <summary>
		/// In this stub Render does nothing and writes nothing to targetTexture, unlike Unity,
		/// which renders the camera's view into its target.
		/// </summary>
		public void Render()
		{
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class MeshRenderer : Renderer
	{
	}

	public class Shader : Object
	{
	}

	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		public Texture mainTexture;

		private readonly Dictionary<string, Color> m_colors = new Dictionary<string, Color>();

		public Color GetColor(string propertyName)
		{
			Color c;
			return m_colors.TryGetValue(propertyName, out c) ? c : (propertyName == "_Color" ? color : new Color(0f, 0f, 0f, 0f));
		}

		public void SetColor(string propertyName, Color color)
		{
			m_colors[propertyName] = color;
			if (propertyName == "_Color")
			{
				this.color = color;
			}
		}

		public void SetTexture(string propertyName, Texture texture)
		{
			if (propertyName == "_MainTex")
			{
				mainTexture = texture;
			}
		}
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
		public FilterMode filterMode = FilterMode.Bilinear;
		public TextureWrapMode wrapMode;
		public int anisoLevel = 1;

		/// <summary>
		/// This stub always returns 0, unlike Unity, which returns the texture's handle in the
		/// graphics API.
		/// </summary>
		public int GetNativeTextureID()
		{
			return 0;
		}
	}

	public sealed class Texture2D : Texture
	{
		private byte[] m_image;

		public TextureFormat format;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
		{
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
			this.format = format;
		}

		/// <summary>
		/// This stub copies nothing, so the texture's pixels never change here, unlike Unity, which
		/// reads them from the active render target.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
		{
		}

		public void Compress(bool highQuality)
		{
		}

		public void Apply()
		{
		}

		// The bytes given to LoadImage come back; a texture filled by drawing has no image bytes here.
		public byte[] EncodeToPNG()
		{
			return m_image ?? new byte[0];
		}

		// Keeps the bytes; a PNG's header gives the size.
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length == 0)
			{
				return false;
			}
			m_image = data;
			// Only a PNG's header sets width and height in this stub; for other data, such as a
			// JPG, the size stays as it was. Unity decodes PNG and JPG data into pixels and sizes
			// the texture to the image.
			if (data.Length >= 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
			{
				width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
				height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
			}
			return true;
		}
	}

	public sealed class RenderTexture : Texture
	{
		public int depth;

		public RenderTexture(int width, int height, int depth)
		{
			this.width = width;
			this.height = height;
			this.depth = depth;
		}

		public static RenderTexture active { get; set; }

		/// <summary>
		/// This stub always makes a new texture and ReleaseTemporary does nothing, so nothing is
		/// ever reused. Unity keeps released temporaries in a pool and hands them out again.
		/// </summary>
		public static RenderTexture GetTemporary(int width, int height, int depthBuffer)
		{
			return new RenderTexture(width, height, depthBuffer);
		}

		public static void ReleaseTemporary(RenderTexture temp)
		{
		}

		public void Release()
		{
		}
	}

	public sealed class Light : Behaviour
	{
		public LightType type = LightType.Point;
		public Color color = Color.white;
		public float intensity = 1f;
		public LightRenderMode renderMode;
		public int cullingMask = -1;
	}

	public sealed class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
	}

	public sealed class MeshFilter : Component
	{
		public Mesh mesh = new Mesh();
	}

	public sealed class ParticleSystem : Component
	{
		public float duration = 5f;
		public bool loop = true;
		public bool playOnAwake = true;

		public bool isPlaying { get; private set; }

		/// <summary>
		/// isPlaying stays true until Stop is called, even when loop is false, unlike Unity, where
		/// a system that does not loop stops playing once its duration and particles run out.
		/// </summary>
		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}

		public void Clear()
		{
		}
	}

	public static class GL
	{
		public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor)
		{
		}
	}

	public static class GUI
	{
		// Nothing is drawn, so no button is ever clicked.
		public static bool Button(Rect position, string text)
		{
			return false;
		}

		public static void Label(Rect position, string text)
		{
		}
	}
}

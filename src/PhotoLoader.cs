using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Role photos: an instance downloads one photo from the download server or uploads one to the
/// upload server, reporting m_Progress from 0 to 100. Photos are kept as "roleId_type.lwp" in the
/// image folder; the statics load those files into textures, kept by the same name until released.
/// </summary>
public class PhotoLoader
{
	private static Dictionary<string, PhotoInfo> s_LocalPhotos = new Dictionary<string, PhotoInfo>();

	public int m_Progress = 0;
	private string m_strErrorDownload = string.Empty;
	private string m_strErrorUpload = string.Empty;

	public string ErrorMsgDownload
	{
		get { return m_strErrorDownload; }
	}

	public string ErrorMsgUpload
	{
		get { return m_strErrorUpload; }
	}

	private static string PhotoName(uint roleId, PhotoType type)
	{
		return roleId + "_" + (byte)type;
	}

	public static bool JudgeHasTextureLocal(uint roleId, PhotoType type)
	{
		return File.Exists(GlobalValue.s_ImageDir + PhotoName(roleId, type) + ".lwp");
	}

	public static IEnumerator LoadTextureLocal(uint roleId, PhotoType type)
	{
		string photoName = PhotoName(roleId, type);
		return LoadTextureLocal(photoName, GlobalValue.s_ImageWWWDir + photoName + ".lwp");
	}

	/// <summary>
	/// Loads the image at wwwPath and keeps it under photoName; a failed load keeps nothing.
	/// </summary>
	public static IEnumerator LoadTextureLocal(string photoName, string wwwPath)
	{
		WWW www = new WWW(wwwPath);
		while (!www.isDone)
		{
			yield return null;
		}

		if (www.error == null)
		{
			PhotoInfo info = new PhotoInfo();
			info.m_Texture = www.texture;
			info.m_Bytes = www.bytes;
			s_LocalPhotos[photoName] = info;
		}
		else
		{
			s_LocalPhotos.Remove(photoName);
			Debug.LogError("photo load error: " + wwwPath + " -- " + www.error);
		}
	}

	public static PhotoInfo GetLocalTexture(uint roleId, PhotoType type)
	{
		PhotoInfo info = null;
		s_LocalPhotos.TryGetValue(PhotoName(roleId, type), out info);
		return info;
	}

	public static void ReleaseLocalTexture(uint roleId, PhotoType type)
	{
		s_LocalPhotos.Remove(PhotoName(roleId, type));
	}

	/// <summary>
	/// Sends the md5 of the copy held here; the server answers with the photo, or with nothing when
	/// that copy is current, which then stays.
	/// </summary>
	public IEnumerator DownloadPhoto(uint roleId, PhotoType type, string md5)
	{
		string photoName = PhotoName(roleId, type);
		string url = "http://" + ServerSetting.DownloadIP + ":" + ServerSetting.DownloadPort + "/" + photoName + "?md5=" + md5;
		WWW www = new WWW(url);
		while (!www.isDone)
		{
			m_Progress = (int)(www.progress * 100f);
			yield return null;
		}

		if (www.error == null)
		{
			byte[] bytes = www.bytes;
			if (bytes != null && bytes.Length > 0)
			{
				SaveAsLocalTexture(bytes, roleId, type);
			}
			m_Progress = 100;
		}
		else
		{
			m_strErrorDownload = www.error;
		}
	}

	public IEnumerator UplaodPhoto(uint roleId, PhotoType type, string md5, byte[] bytes)
	{
		string url = "http://" + ServerSetting.UploadIP + ":" + ServerSetting.UploadPort + "/" + PhotoName(roleId, type) + "?md5=" + md5;
		WWW www = new WWW(url, bytes);
		while (!www.isDone)
		{
			m_Progress = (int)(www.uploadProgress * 100f);
			yield return null;
		}

		if (www.error == null)
		{
			m_Progress = 100;
		}
		else
		{
			m_strErrorUpload = www.error;
		}
	}

	public void SaveAsLocalTexture(byte[] bytes, uint roleId, PhotoType type)
	{
		Directory.CreateDirectory(GlobalValue.s_ImageDir);
		File.WriteAllBytes(GlobalValue.s_ImageDir + PhotoName(roleId, type) + ".lwp", bytes);
	}
}

/*
 * Static helpers for a Unity client, grouped by concern: scene-graph work on GameObjects (inverse
 * ancestor scale, layers, label fonts, sprite sizes), string measurement under one charset,
 * turning seconds counts into DateTime values, small game lookup rules, and calls into Android
 * Java code through AndroidJavaClass and AndroidJavaObject. The class has no fields of its own. It
 * reads GlobalValue statics at call time: the UI font, the selected platform and the storage
 * directories. GetPlatformClassName picks a Java class from GlobalValue.s_Platform, and the
 * message and payment bridges call into that class. HasChinese and GetTextLength both encode with
 * the charset from GetCharsetType.
 */
using System;
using System.Text;
using UnityEngine;

public class GlobalFunc
{
	/// <summary>
	/// Multiplies the localScale of every ancestor, but not of go itself, and returns the per-axis
	/// reciprocal. For example, a parent at (2,2,2) under a root at (5,5,5) gives a product of
	/// (10,10,10) and a result of (0.1,0.1,0.1). A root object returns (1,1,1). A zero ancestor
	/// scale makes that component infinite.
	/// </summary>
	public static Vector3 GetRootScale(GameObject go)
	{
		Vector3 one = Vector3.one;
		Transform transform = go.transform;
		while (transform.parent != null)
		{
			transform = transform.parent;
			one.x *= transform.localScale.x;
			one.y *= transform.localScale.y;
			one.z *= transform.localScale.z;
		}
		Vector3 result = new Vector3(1f / one.x, 1f / one.y, 1f / one.z);
		return result;
	}

	public static bool IsExpGene(ushort geneId)
	{
		return geneId == 1001 || geneId == 7001;
	}

	/// <summary>
	/// True only for ids 7003 through 7005 inclusive.
	/// </summary>
	public static bool IsSpecialGene(ushort geneId)
	{
		return !IsExpGene(geneId) && (geneId >= 7003 && geneId <= 7005);
	}

	/// <summary>
	/// Passing true includes inactive children. Only labels with no font, or with the font named
	/// "ui-font", are changed, so other fonts stay as they are.
	/// </summary>
	public static void SetFont(GameObject go)
	{
		UILabel[] componentsInChildren = go.GetComponentsInChildren<UILabel>(true);
		UILabel[] array = componentsInChildren;
		foreach (UILabel uILabel in array)
		{
			if (uILabel.font == null || uILabel.font.name == "ui-font")
			{
				uILabel.font = GlobalValue.s_UIFont;
			}
		}
	}

	public static Color GetColor(byte nGeneColor)
	{
		if (nGeneColor == 5)
		{
			return GetColorHelp(255f, 254f, 167f, 90f, 91f, 2f);
		}
		if (nGeneColor == 12)
		{
			return GetColorHelp(235f, 235f, 235f, 95f, 88f, 104f);
		}
		if (nGeneColor == 13)
		{
			return GetColorHelp(253f, 192f, 254f, 231f, 98f, 255f);
		}
		if (nGeneColor == 14)
		{
			return GetColorHelp(4f, 102f, 235f, 1f, 21f, 147f);
		}
		if (nGeneColor == 15)
		{
			return GetColorHelp(148f, 255f, 183f, 1f, 76f, 45f);
		}
		return new Color(255f, 255f, 255f);
	}

	public static Color GetColorHelp(float fr, float fg, float fb, float fbr, float fbg, float fbb)
	{
		float num = fr / 255f;
		float num2 = fg / 255f;
		float num3 = fb / 255f;
		return new Color(num, num2, num3, 1f);
	}

	/// <summary>
	/// When SrcLayer is NONE every object is relabelled. Otherwise only objects already on SrcLayer
	/// change. Recursion into children happens even when the parent itself did not match.
	/// </summary>
	public static void SetLayer(GameObject target, GameLayer layer, bool bRecursive, GameLayer SrcLayer = GameLayer.NONE)
	{
		if (target == null)
		{
			return;
		}
		if (SrcLayer == GameLayer.NONE || target.layer == (int)SrcLayer)
		{
			target.layer = (int)layer;
		}
		if (!bRecursive)
		{
			return;
		}
		Transform transform = target.transform;
		// Enumerating a Transform yields only its direct children, and the recursion handles
		// deeper levels.
		foreach (Transform item in transform)
		{
			SetLayer(item.gameObject, layer, bRecursive, SrcLayer);
		}
	}

	/// <summary>
	/// Returns the sprite's outer rect size as (width, height, 1). It falls back to Vector3.one
	/// when the atlas is null, the name is empty, or the sprite is missing; the missing case also
	/// logs an error.
	/// </summary>
	public static Vector3 SpriteScale(UIAtlas uiAtlas, string spriteName)
	{
		Vector3 one = Vector3.one;
		if (uiAtlas != null && spriteName.Length > 0)
		{
			UIAtlas.Sprite sprite = uiAtlas.GetSprite(spriteName);
			if (sprite != null)
			{
				Rect outer = sprite.outer;
				one = new Vector3(outer.width, outer.height, 1f);
			}
			else
			{
				Debug.LogError("Sprite: " + spriteName + " not exist in atlas: " + uiAtlas.name);
			}
		}
		return one;
	}

	/// <summary>
	/// Under UTF-8 any character above U+007F takes more than one byte, so this returns true for
	/// any non-ASCII text, not only Chinese.
	/// </summary>
	public static bool HasChinese(string strContent)
	{
		byte[] bytes = Encoding.GetEncoding(GetCharsetType()).GetBytes(strContent);
		if (bytes.Length > strContent.Length)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Only ASCII letters and digits match. The + needs at least one character, so an empty string
	/// returns false, and null returns false as well.
	/// </summary>
	public static bool IsAlphabetOrNumStr(string strValue)
	{
		if (strValue != null)
		{
			string pattern = "^[A-Za-z0-9]+$";
			System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(pattern);
			bool result = regex.IsMatch(strValue);
			return result;
		}
		return false;
	}

	/// <summary>
	/// Returns the UTF-8 byte count rather than the character count. For example, "a" followed by
	/// one CJK character gives 1 + 3 = 4.
	/// </summary>
	public static int GetTextLength(string strContent)
	{
		byte[] bytes = Encoding.GetEncoding(GetCharsetType()).GetBytes(strContent);
		return bytes.Length;
	}

	/// <summary>
	/// Adds the seconds to a fixed base parsed from the string below. A negative value gives a time
	/// before that base.
	/// </summary>
	public static DateTime GetDateTimeByInt32From1970(int nConvertTime)
	{
		TimeSpan value = new TimeSpan(0, 0, nConvertTime);
		DateTime dateTime = Convert.ToDateTime("1970-1-1 8:00:00");
		DateTime result = dateTime + value;
		return result;
	}

	/// <summary>
	/// The TimeSpan seconds constructor takes an int, so values above int.MaxValue are split into
	/// two additions. For example, 3000000000 becomes 2147483647 plus 852516353 seconds.
	/// </summary>
	public static DateTime GetDateTimeByUnsignedInt32From1970(uint nConvertTime)
	{
		uint num = nConvertTime;
		uint num2 = 0u;
		if (num > int.MaxValue)
		{
			num = int.MaxValue;
			num2 = nConvertTime - num;
		}
		TimeSpan value = new TimeSpan(0, 0, (int)num);
		DateTime dateTime = Convert.ToDateTime("1970-1-1 8:00:00");
		DateTime result = dateTime + value;
		if (num2 > 0u)
		{
			TimeSpan value2 = new TimeSpan(0, 0, (int)num2);
			result += value2;
		}
		return result;
	}

	/// <summary>
	/// True for exactly nine clothing slots; every other type returns false.
	/// </summary>
	public static bool InUnequipType(ItemCloth_Type clothType)
	{
		if (clothType == ItemCloth_Type.ItemCloth_Type_Cap || clothType == ItemCloth_Type.ItemCloth_Type_Facial_Content || clothType == ItemCloth_Type.ItemCloth_Type_Shoulders || clothType == ItemCloth_Type.ItemCloth_Type_Wing || clothType == ItemCloth_Type.ItemCloth_Type_LeftHand || clothType == ItemCloth_Type.ItemCloth_Type_RightHand || clothType == ItemCloth_Type.ItemCloth_Type_Wrist || clothType == ItemCloth_Type.ItemCloth_Type_Hip || clothType == ItemCloth_Type.ItemCloth_Type_Socks)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Thresholds are checked from highest to lowest, so the first one met wins. For example, 4
	/// gives Lv3, anything from 8 up gives Lv5, and 0 or a negative count gives None.
	/// </summary>
	public static ContinuousBeatBonus CalcuPerfectBonus(int perfectCount)
	{
		ContinuousBeatBonus result = ContinuousBeatBonus.None;
		if (perfectCount >= 8)
		{
			result = ContinuousBeatBonus.Lv5;
		}
		else if (perfectCount >= 5)
		{
			result = ContinuousBeatBonus.Lv4;
		}
		else if (perfectCount >= 3)
		{
			result = ContinuousBeatBonus.Lv3;
		}
		else if (perfectCount >= 2)
		{
			result = ContinuousBeatBonus.Lv2;
		}
		else if (perfectCount >= 1)
		{
			result = ContinuousBeatBonus.Lv1;
		}
		return result;
	}

	/// <summary>
	/// Every branch ends with a slash, so callers can append file names directly. Android uses
	/// GlobalValue.StorageDir, which has to hold a path by then. The last branch points at the
	/// parent of the data folder.
	/// </summary>
	public static string GetAppDir()
	{
		string empty = string.Empty;
		if (Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			empty = Application.persistentDataPath + "/";
		}
		else if (Application.platform == RuntimePlatform.Android)
		{
			empty = GlobalValue.StorageDir + "/bridenor/lwts/";
		}
		else
		{
			empty = Application.dataPath + "/../";
		}
		return empty;
	}

	/// <summary>
	/// Always returns Android whatever the running platform.
	/// </summary>
	public static Phone_OS GetPhoneOS()
	{
		Phone_OS result = Phone_OS.Android;
		return result;
	}

	public static string GetStorageDir()
	{
		using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.ixlefen.autoupdate.AutoUpdate"))
		{
			return androidJavaClass.CallStatic<string>("getSDPath");
		}
	}

	/// <summary>
	/// Gets the external storage File object and returns its toString, which is its path.
	/// </summary>
	public static string GetStorageRootDir()
	{
		using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("android.os.Environment"))
		{
			AndroidJavaObject androidJavaObject = androidJavaClass.CallStatic<AndroidJavaObject>("getExternalStorageDirectory");
			return androidJavaObject.Call<string>("toString");
		}
	}

	public static string GetPackageSize()
	{
		using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				return androidJavaObject.Call<string>("getExtraPackageSize");
			}
		}
	}

	public static bool IsNewPackage()
	{
		using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				return androidJavaObject.Call<bool>("isBasePackage");
			}
		}
	}

	public static void ShowDownloadPackage()
	{
		using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				androidJavaObject.Call("showDownloadExtraPackage");
			}
		}
	}

	public static void ShowFeedback(string accountId, string serverId)
	{
		using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				androidJavaObject.Call("showFeedBackDialog", accountId, serverId);
			}
		}
	}

	public static void ShowAccountMgr(string puid)
	{
		using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				androidJavaObject.Call("showUserCenterDialog", puid);
			}
		}
	}

	/// <summary>
	/// Does nothing when GetPlatformClassName returns an empty string. Otherwise it calls the
	/// static m_Instance object of that Java class.
	/// </summary>
	public static void SendPlatformUnityMsg(int nWhat)
	{
		string platformClassName = GetPlatformClassName();
		if (platformClassName.Length > 0)
		{
			using (AndroidJavaClass androidJavaClass = new AndroidJavaClass(platformClassName))
			{
				AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("m_Instance");
				androidJavaObject.Call("SendUnityMessage", nWhat);
			}
		}
	}

	/// <summary>
	/// Each overload is skipped when strPayment is null or empty, or when no platform class
	/// applies. The overloads pass 4, 1 or 7 strings, and the Java side chooses its method by that
	/// argument count.
	/// </summary>
	public static void SetPlatformPaymentString(string strPayment, string roleId, string roleName, string roleLevel)
	{
		if (!string.IsNullOrEmpty(strPayment))
		{
			string platformClassName = GetPlatformClassName();
			if (platformClassName.Length > 0)
			{
				using (AndroidJavaClass androidJavaClass = new AndroidJavaClass(platformClassName))
				{
					AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("m_Instance");
					androidJavaObject.Call("SetPaymentString", strPayment, roleId, roleName, roleLevel);
				}
			}
		}
	}

	public static void SetPlatformPaymentString(string strPayment)
	{
		if (!string.IsNullOrEmpty(strPayment))
		{
			string platformClassName = GetPlatformClassName();
			if (platformClassName.Length > 0)
			{
				using (AndroidJavaClass androidJavaClass = new AndroidJavaClass(platformClassName))
				{
					AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("m_Instance");
					androidJavaObject.Call("SetPaymentString", strPayment);
				}
			}
		}
	}

	public static void SetPlatformPaymentString(string strPayment, string roleId, string roleName, string roleLevel, string money, string viplevel, string group)
	{
		if (!string.IsNullOrEmpty(strPayment))
		{
			string platformClassName = GetPlatformClassName();
			if (platformClassName.Length > 0)
			{
				using (AndroidJavaClass androidJavaClass = new AndroidJavaClass(platformClassName))
				{
					AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("m_Instance");
					androidJavaObject.Call("SetPaymentString", strPayment, roleId, roleName, roleLevel, money, viplevel, group);
				}
			}
		}
	}

	/// <summary>
	/// Maps GlobalValue.s_Platform to a Java class name. Any platform not listed gives an empty
	/// string, and the bridge methods use that to skip the call.
	/// </summary>
	public static string GetPlatformClassName()
	{
		string empty = string.Empty;
		if (GlobalValue.s_Platform == Platform_Type.DownJoy)
		{
			empty = "com.downjoy.InterfaceDownjoy";
		}
		else if (GlobalValue.s_Platform == Platform_Type.UCWeb)
		{
			empty = "com.ucweb.InterfaceUCWeb";
		}
		else if (GlobalValue.s_Platform == Platform_Type.Tencent)
		{
			empty = "ccom.tencent.InterfaceTencent";
		}
		else if (GlobalValue.s_Platform == Platform_Type.WL91)
		{
			empty = "com.netdragon.InterfaceWL";
		}
		else if (GlobalValue.s_Platform == Platform_Type.MIUI)
		{
			empty = "com.miui.InterfaceMIUI";
		}
		else if (GlobalValue.s_Platform == Platform_Type.QH360)
		{
			empty = "com.qihu.InterfaceQiHu360";
		}
		else if (GlobalValue.s_Platform == Platform_Type.BAIDU)
		{
			empty = "com.baidu.InterfaceBaiDu";
		}
		else if (GlobalValue.s_Platform == Platform_Type.KUWO)
		{
			empty = "com.kuwo.InterfaceKuWo";
		}
		else if (GlobalValue.s_Platform == Platform_Type.I4399)
		{
			empty = "com.i4399.Interface4399";
		}
		else if (GlobalValue.s_Platform == Platform_Type.TTDT)
		{
			empty = "com.ttdt.InterfaceTTDT";
		}
		else if (GlobalValue.s_Platform == Platform_Type.KINGSOFT)
		{
			empty = "com.Kingsoft.InterfaceKingsoft";
		}
		else if (GlobalValue.s_Platform == Platform_Type.Efunfun)
		{
			empty = "com.taiwan.InterfaceTaiwan";
		}
		else if (GlobalValue.s_Platform == Platform_Type.DDL)
		{
			empty = "com.iddl.InterfaceDDL";
		}
		else if (GlobalValue.s_Platform == Platform_Type.OPPO)
		{
			empty = "com.oppo.InterfaceOPPO";
		}
		else if (GlobalValue.s_Platform == Platform_Type.WDJ)
		{
			empty = "com.wandoujia.InterfaceWDJ";
		}
		else if (GlobalValue.s_Platform == Platform_Type.ANZHI)
		{
			empty = "com.anzhi.InterfaceAnZhi";
		}
		else if (GlobalValue.s_Platform == Platform_Type.LENOVO)
		{
			empty = "com.lenovo.lsf.InterfaceLenovo";
		}
		else if (GlobalValue.s_Platform == Platform_Type.ALIBABA)
		{
			empty = "com.alibaba.InterfaceAli";
		}
		else if (GlobalValue.s_Platform == Platform_Type.YINGYONGHUI)
		{
			empty = "com.yingyonghui.InterfaceYingYongHui";
		}
		else if (GlobalValue.s_Platform == Platform_Type.VIVO)
		{
			empty = "com.vivo.InterfaceVivo";
		}
		else if (GlobalValue.s_Platform == Platform_Type.XUNLEI)
		{
			empty = "com.xunlei.InterfaceXunLei";
		}
		else if (GlobalValue.s_Platform == Platform_Type.SY37)
		{
			empty = "com.sy37.InterfaceSy37";
		}
		else if (GlobalValue.s_Platform == Platform_Type.HUAWEI)
		{
			empty = "com.huawei.InterfaceHuaWei";
		}
		else if (GlobalValue.s_Platform == Platform_Type.MUMAYI)
		{
			empty = "com.mumayi.InterfaceMMY";
		}
		else if (GlobalValue.s_Platform == Platform_Type.KUGOU)
		{
			empty = "com.kugou.InterfaceKuGou";
		}
		else if (GlobalValue.s_Platform == Platform_Type.AMIGO)
		{
			empty = "com.amigo.InterfaceAmigo";
		}
		else if (GlobalValue.s_Platform == Platform_Type.PPW)
		{
			empty = "com.pipawang.InterfacePPW";
		}
		else if (GlobalValue.s_Platform == Platform_Type.YYGAME)
		{
			empty = "com.yygame.InterfaceYYGame";
		}
		else if (GlobalValue.s_Platform == Platform_Type.YUENAN)
		{
			empty = "com.vn.InterfaceVN";
		}
		return empty;
	}

	public static string GetCaptureRelativeDir()
	{
		string result = "lwscreenshot/";
		return result;
	}

	/// <summary>
	/// Built from GlobalValue.StorageRootDir plus a slash and the relative capture folder, which
	/// keeps its trailing slash.
	/// </summary>
	public static string GetCaptureAbsoluteDir()
	{
		string result = GlobalValue.StorageRootDir + "/" + GetCaptureRelativeDir();
		return result;
	}

	/// <summary>
	/// Returns the clockwise angle from straight up, from 0 up to 360. Vector2.Angle only gives 0
	/// to 180, so a negative x is mirrored to 360 minus the angle. For example, a direction of
	/// (1,0) gives 90, and (-1,0) gives 270. Setting isYfowardDown flips y for coordinates where y
	/// grows downward, so (0,1) then gives 180.
	/// </summary>
	public static float CalcAngle(Vector2 scr, Vector2 des, bool isYfowardDown)
	{
		Vector2 to = des - scr;
		if (isYfowardDown)
		{
			to.y *= -1f;
		}
		float num = Vector2.Angle(Vector2.up, to);
		if (to.x < 0f)
		{
			num = 360f - num;
		}
		return num;
	}

	/// <summary>
	/// The single encoding name used for both the non-ASCII check and the byte-length measure.
	/// </summary>
	public static string GetCharsetType()
	{
		return "utf-8";
	}

	public static void VoiceLogin(string roleName)
	{
	}

	/// <summary>
	/// Like the other activity calls, it gets the current Unity activity and calls a named Java
	/// method on it. The using blocks release the Java references afterwards.
	/// </summary>
	public static void ShowToast(string tips)
	{
		using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				androidJavaObject.Call("showToast", tips);
			}
		}
	}

	/// <summary>
	/// Each call creates a new instance of the Java voice class and releases the C# reference when
	/// done.
	/// </summary>
	public static void PlayVoice(string url)
	{
		using (AndroidJavaObject androidJavaObject = new AndroidJavaObject("ixlefengotyea.Ixlefengotyea"))
		{
			androidJavaObject.Call("startPlay", url);
		}
	}

	public static void StopVoice()
	{
		using (AndroidJavaObject androidJavaObject = new AndroidJavaObject("ixlefengotyea.Ixlefengotyea"))
		{
			androidJavaObject.Call("stopPlay");
		}
	}
}

using UnityEngine;
using System;

#if DUPLICATE_COPY // Platform_Type, Version_Type and Package_Type are built from LitJson/Def.cs
public enum Platform_Type
{
	Internal = 0,
	WanDouJia = 1,
	YUENAN = 2,
	UC = 3,
	QIHU360 = 4,
	ANZHI = 5,
	XIAOÁö = 6,
	YIJIE = 7,
	XIAOMÍ = 8,
	Baidu = 9,
	YINGYONGBAO = 10,
    YINGYONGHUI = 11,
}

// 版本类型
public enum Version_Type
{
	Free = 0,
	VIP = 1,
}

public enum Package_Type
{
    Invalid = 0,
    New = 1,
    Old = 2,
}
#endif

public class GlobalValue
{
	static public System.IntPtr s_DBitmapClazz;

	// 资源路径
	static  public string s_ResDir = AppDir + "res/";
	/// <summary>
	/// Both this folder and s_ResDir point at the same res/ folder, so every In* path below matches
	/// its non-In twin.
	/// </summary>
	static  public string s_InResDir = AppDir + "res/";
	// 配置路径
	static  public string s_ConfDir = AppDir + "config/";
	// 日志路径
	static  public string s_LogDir = AppDir + "Logs/";
	// 静态数据路径
	static  public string s_StaDataDir = s_ResDir + "StaticData/";
	/// <summary>
	/// An example of the path shape: with s_ResDir = AppDir + "res/", this gives AppDir +
	/// "res/StaticData/".
	/// </summary>
	static  public string s_InStaDataDir = s_InResDir + "StaticData/";

	// Music路径
	static  public string s_MusicDir = s_ResDir + "Music/";
	static  public string s_InMusicDir = s_InResDir + "Music/";

	// Shader路径
	static  public string s_ShaderDir = s_ResDir;
	static  public string s_InShaderDir = s_InResDir;

	// Bone路径
	static  public string s_BoneDir = s_ResDir;
	static  public string s_InBoneDir = s_InResDir;

	// Ani路径
	static  public string s_AniDir = s_ResDir + "Animations/";
	static  public string s_InAniDir = s_InResDir + "Animations/";

	// Material路径
	static  public string s_MaterialDir = s_ResDir + "Materials/";
	static  public string s_InMaterialDir = s_InResDir + "Materials/";

	// Effect路径
	static  public string s_EffectDir = s_ResDir + "Effect/";
	static  public string s_InEffectDir = s_InResDir + "Effect/";

	// Stage路径
	static  public string s_StageDir = s_ResDir + "Scenes/";
	static  public string s_InStageDir = s_InResDir + "Scenes/";

	// UI路径
	static  public string s_UIWndDir = s_ResDir + "UI/Wnd/";
	static  public string s_InUIWndDir = s_InResDir + "UI/Wnd/";

	// UITexture路径
	static  public string s_UITextureDir = s_ResDir + "UI/Texture/";
	static  public string s_InUITextureDir = s_InResDir + "UI/Texture/";

	// UIAtlas路径
	static  public string s_UIAtlasDir = s_ResDir + "UI/Atlas/";
	static  public string s_InUIAtlasDir = s_InResDir + "UI/Atlas/";

	// UISound路径
	static  public string s_UISoundDir = s_ResDir + "UI/Sound/";
	static  public string s_InUISoundDir = s_InResDir + "UI/Sound/";

	// Image路径
	static  public string s_ImageDir = AppDir + "picture/";

	// 静态数据WWW路径
	static  public string s_StaDataWWWDir = "file://" + s_StaDataDir;
	static  public string s_InStaDataWWWDir = "file://" + s_InStaDataDir;

	// MusicWWW路径
	static  public string s_MusicWWWDir = "file://" + s_MusicDir;
	static  public string s_InMusicWWWDir = "file://" + s_InMusicDir;

	// ShaderWWW路径
	static  public string s_ShaderWWWDir = "file://" + s_ShaderDir;
	static  public string s_InShaderWWWDir = "file://" + s_InShaderDir;

	// BoneWWW路径
	static  public string s_BoneWWWDir = "file://" + s_BoneDir;
	static  public string s_InBoneWWWDir = "file://" + s_InBoneDir;

	// AniWWW路径
	static  public string s_AniWWWDir = "file://" + s_AniDir;
	static  public string s_InAniWWWDir = "file://" + s_InAniDir;

	// MaterialWWW路径
	static  public string s_MaterialWWWDir = "file://" + s_MaterialDir;
	static  public string s_InMaterialWWWDir = "file://" + s_InMaterialDir;

	// EffectWWW路径
	static  public string s_EffectWWWDir = "file://" + s_EffectDir;
	static  public string s_InEffectWWWDir = "file://" + s_InEffectDir;

	// StageWWW路径
	static  public string s_StageWWWDir = "file://" + s_StageDir;
	static  public string s_InStageWWWDir = "file://" + s_InStageDir;

	// UIWWW路径
	static  public string s_UIWndWWWDir = "file://" + s_UIWndDir;
	static  public string s_InUIWndWWWDir = "file://" + s_InUIWndDir;

	// UITextureWWW路径
	static  public string s_UITextureWWWDir = "file://" + s_UITextureDir;
	static  public string s_InUITextureWWWDir = "file://" + s_InUITextureDir;

	// UIAtlasWWW路径
	static  public string s_UIAtlasWWWDir = "file://" + s_UIAtlasDir;
	static  public string s_InUIAtlasWWWDir = "file://" + s_InUIAtlasDir;

	// UISoundWWW路径
	static  public string s_UISoundWWWDir = "file://" + s_UISoundDir;
	static  public string s_InUISoundWWWDir = "file://" + s_InUISoundDir;

	// ImageWWW路径
	static  public string s_ImageWWWDir = "file://" + s_ImageDir;

	// AppDir
	static private string s_AppDir = null;
	/// <summary>
	/// The app directory is fetched on first read and then cached. Reading it from a static
	/// initialiser above means GetAppDir runs while GlobalValue is still being initialised. A null
	/// result is not cached, so the next read calls GetAppDir again.
	/// </summary>
	static public string AppDir { get { if(null == s_AppDir) { s_AppDir = GlobalFunc.GetAppDir(); } return s_AppDir; } }

	// 存储设备根目录
	static private string s_StorageDir = null;
	/// <summary>
	/// The storage directory is fetched lazily and cached in the same way; a null result is fetched
	/// again on the next read.
	/// </summary>
	static public string StorageDir { get { if(null == s_StorageDir) { s_StorageDir = GlobalFunc.GetStorageDir(); } return s_StorageDir; } }
    // 存储设备根目录
    static private string s_StorageRootDir = null;
    /// <summary>
    /// The storage root is fetched lazily and cached the same way as StorageDir.
    /// </summary>
    static public string StorageRootDir { get { if (null == s_StorageRootDir) { s_StorageRootDir = GlobalFunc.GetStorageRootDir(); } return s_StorageRootDir; } }


	static private string s_PackageSize = null;
	/// <summary>
	/// The package size string is looked up once and cached; null means it has not been fetched
	/// yet.
	/// </summary>
	static public	string PackageSize { get { if (null == s_PackageSize) { s_PackageSize = GlobalFunc.GetPackageSize();} return s_PackageSize; } }

    /// <summary>
    /// Invalid acts as the "not yet known" marker for the lazy getter below.
    /// </summary>
    private static Package_Type sPackageType = Package_Type.Invalid;
    public static Package_Type s_PackageType{
        get{
            // This is resolved only once from IsNewPackage. Setting the value back to Invalid
            // forces a fresh lookup on the next read.
            if(Package_Type.Invalid == sPackageType){
                sPackageType = (GlobalFunc.IsNewPackage())?Package_Type.New:Package_Type.All;
            }

            return sPackageType;
        }
        set{
            sPackageType = value;
        }
    }

    /// <summary>
    /// This always returns YUENAN, because the Internal default is overwritten before the return.
    /// </summary>
    public static Platform_Type s_Platform {
        get {
            Platform_Type target = Platform_Type.Internal;

			target = Platform_Type.YUENAN;

            return target;
        }
    }

    /// <summary>
    /// This always returns Free.
    /// </summary>
    public static Version_Type s_Version{
        get{
            Version_Type version = Version_Type.Free;
            return version;
        }
    }


    // 静态数据名称
	static  public string s_SDItemInfo = "iteminfo.bytes";
	static  public string s_SDMusicInfo = "musicinfo.bytes";
	static  public string s_SDAchieveInfo = "achievement.bytes";
	static  public string s_SDEffectInfo = "EffectInfo.bytes";
	static  public string s_SDLevExpInfo = "LevExp.bytes";
	static  public string s_SDChatMotion = "chatmotion.bytes";
	static  public string s_SDChatDeny = "chatdeny.txt";
	static  public string s_SDLoadingTip = "loadingtip.txt";

	static  public string s_SDSystemTip = "systemtip.txt";
	static  public string s_SDCoupleIntimacyInfo = "CoupleIntumacy.bytes";
	static  public string s_SDWeddingRoomInfo = "WeddingInfo.bytes";
	static  public string s_SDStudioInfo = "PhotoStudioInfo.bytes";
	static  public string s_SDAmusementInfo = "Amusement.bytes";

	static public string s_SDLanternInfo = "MagicLamp.bytes";

	// 字体
	static public UIFont s_UIFont = null;
	static public PlayerTitle s_PlayerTitle = null;
	static public ChatBubble s_ChatBubble = null;

	// IdleVsync
	static public int s_IdleVSync = 2;
	static public int s_PlayVSync = 0;
}

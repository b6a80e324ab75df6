using System.Runtime.InteropServices;
using UnityEngine;

/// <summary>
/// Static bridge to native iOS code linked into the player under "__Internal". Most public wrappers
/// have empty bodies, so calling them does nothing on any platform. Only IOSThirdSharedView and
/// IOSThirdExitGame reach native code.
/// </summary>
public class InterfaceiPhone : MonoBehaviour
{
#region dll

    #region
	/// <summary>
	/// 支付
	/// </summary>
	/// <param name="str"></param>
	[DllImport("__Internal")]
    private static extern void _IOSOffcialRecharge(string str);
    /// <summary>
	/// 支付
	/// </summary>
	/// <param name="str"></param>
    [DllImport("__Internal")]
    private static extern void _IOSOffcialPayment(string str);

	/// <summary>
	/// 获取用户信息
	/// </summary>
	/// <param name="str"></param>
    [DllImport("__Internal")]
    private static extern void _IOSOffcialAcount(string str);
	
	/// <summary>
	/// 初始化91  登录
	/// </summary>
	/// <param name="PlatformName"></param>
    [DllImport("__Internal")]
    private static extern void _IOSThirdLoginControl(string PlatformName);

    /// <summary>
    /// PP ios 论坛
    /// </summary>
    /// <param name="PlatformName"></param>
    [DllImport("__Internal")]
    private static extern void _IOSThirdUserCenter(string PlatformName);

	/// <summary>
	/// pp ios 分享
	/// </summary>
    [DllImport("__Internal")]
    private static extern void _IOSThirdUserDatePicker();

	/// <summary>
	/// pp 分享  reload
	/// </summary>
	/// <param name="what"></param>
	/// <param name="PlatformName"></param>
    [DllImport("__Internal")]
    private static extern void _IOSThirdManagerClass(int what,string PlatformName);

	/// <summary>
	/// 分享
	/// </summary>
    [DllImport("__Internal")]
    private static extern void _IOSThirdSharedView();

	/// <summary>
	/// 退出游戏
	/// </summary>
	/// <param name="exit_flog"></param>
    [DllImport("__Internal")]
    private static extern void _IOSThirdExitGame(string exit_flog);

	/// <summary>
	/// 图片选择器
	/// </summary>
	/// <param name="flog"></param>
	/// <param name="picker"></param>
    [DllImport("__Internal")]
    private static extern void _IOSThirdImagePicker(string flog,string picker);

	/// <summary>
	/// 分享截图
	/// </summary>
    [DllImport("__Internal")]
    private static extern void _IOSThirdShareInfomation(string path,string shareContent);

	/// <summary>
	/// 保存图片
	/// </summary>
	/// <param name="path"></param>
	/// <param name="filename"></param>
    [DllImport("__Internal")]
    private static extern void _IOSThirdSavePhotos(string path, string filename);
	
	/// <summary>
	/// 获取服务器
	/// </summary>
    [DllImport("__Internal")]
    private static extern string _IOSThirdGetServerName();

	/// <summary>
	/// 意见反馈91
	/// </summary>
	/// <param name="accoutId"></param>
	/// <param name="serverId"></param>
    [DllImport("__Internal")]
    private static extern void _IOSThirdShowFeedback(string accoutId, string serverId);

	/// <summary>
	/// 账号管心
	/// </summary>
	/// <param name="c_puid"></param>	
    [DllImport("__Internal")]
    private static extern void _IOSAccountMgr(string c_puid);
	
	/// <summary>
	/// 上传score
	/// </summary>
	/// <param name="param1"></param>	
	/// <param name="param2"></param>	
    [DllImport("__Internal")]
    private static extern void _IOSThirdUploadSrcoeGameCenter(int param1,string param2,string param3,string param4);

	/// <summary>
	/// 角色创建成功
	/// </summary>
    [DllImport("__Internal")]
    private static extern void _AnalysisCreateRoleSuccess(string msg,string roleName);
	
	/// <summary>
	/// 角色升级
	/// </summary>
    [DllImport("__Internal")]
    private static extern void _AnalysisLevelUp(int lvl,string roleName);	
	
	
	/// <summary>
	/// 播放语音
	/// </summary>
    [DllImport("__Internal")]
    private static extern void _StartPlay(string url);
	
	/// <summary>
	/// 停止播放
	/// </summary>
    [DllImport("__Internal")]
    private static extern void _StopPlay();
	
	/// <summary>
	/// 语音转文字
	/// </summary>
    [DllImport("__Internal")]
    private static extern void _StartTalkTo();
	
	/// <summary>
	/// 停止播放
	/// </summary>
    [DllImport("__Internal")]
    private static extern void _StopTalkTo();

	/// <summary>
	/// 取消播放
	/// </summary>
    [DllImport("__Internal")]
    private static extern void _GetQuxiaoluyin();	

	/// <summary>
	/// PP语音toast
	/// </summary>
	[DllImport("__Internal")]
	private static extern void _IOSThridVoiceShowToast(string msg);
	
	/// <summary>
	/// 获取位置信息
	/// </summary>
	[DllImport("__Internal")]
	private static extern string _IOSThirdLBS();
	
#endregion

#endregion

    #region
	/// <summary>
	/// 充值
	/// </summary>
	/// <param name="str"></param>
	public static void IOSOffcialRecharge(string str)
    {
    }

	/// <summary>
	/// 支付
	/// </summary>
	/// <param name="str"></param>
    public static void IOSOffcialPayment(string str)
    {
    }

	/// <summary>
	/// 获取用户信息
	/// </summary>
	/// <param name="str"></param>
    public static void IOSOffcialAcount(string str)
    {
    }
	
	/// <summary>
	/// 初始化91  登录
	/// </summary>
	/// <param name="PlatformName"></param>
    public static void IOSThirdLoginControl(string PlatformName)
    {
    }

    /// <summary>
    /// PP ios 论坛
    /// </summary>
    /// <param name="PlatformName"></param>
    public static void IOSThirdUserCenter(string PlatformName)
    {
    }
	
	/// <summary>
	/// pp ios 分享
	/// </summary>
    public static void IOSThirdUserDatePicker()
    {
    }

	/// <summary>
	/// pp 分享  reload
	/// </summary>
	/// <param name="what"></param>
	/// <param name="PlatformName"></param>
    public static void IOSThirdManagerClass(int what,string PlatformName)
    {
    }

	/// <summary>
	/// 分享
	/// </summary>
    public static void IOSThirdSharedView()
    {
         // The extern symbols exist only in an iOS build, so calling them elsewhere would fail at
         // runtime. This check keeps editor and other platforms off the native call.
         if (Application.platform == RuntimePlatform.IPhonePlayer)
         {
			// Runs only on an iPhone player, where the native library supplies this symbol.
			_IOSThirdSharedView();
         }
    }

	/// <summary>
	/// 退出游戏
	/// </summary>
    public static void IOSThirdExitGame(string exit_flog)
    {
		// Same guard as the share call: on any other platform, exiting through this wrapper does
		// nothing.
		if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
			// The flag string is handed to native code unchanged.
			_IOSThirdExitGame(exit_flog);
		}
    }
	
	/// <summary>
	/// 图片选择器
	/// </summary>
    public static void IOSThirdImagePicker(string flog,string picker)
    {
    }
	
	/// <summary>
	/// 分享截图
	/// </summary>
    public static void IOSThirdShareInfomation(string path,string shareContent)
    {
    }

	/// <summary>
	/// 保存图片
	/// </summary>
    public static void IOSThirdSavePhotos(string path,string filename)
    {
    }
	
	/// <summary>
	/// 获取服务器
	/// </summary>
    public static string IOSThirdGetServerName()
    {
		// Never calls _IOSThirdGetServerName, so every caller gets an empty string on all
		// platforms and must treat empty as "no server name".
		return string.Empty;
    }

	/// <summary>
	/// 意见反馈91
	/// </summary>
    public static void IOSThirdShowFeedback(string accoutId,string serverId)
    {
    }

	/// <summary>
	/// 账号管心
	/// </summary>
	/// <param name="c_puid"></param>	
	public static void IOSAccountMgr(string c_puid)
	{
	}

	/// <summary>
	/// 上传score
	/// </summary>
    public static void IOSThirdUploadSrcoeGameCenter(int param1, string param2, string param3, string param4)
    {
    }
	
	/// <summary>
	/// 角色创建成功
	/// </summary>
    public static void AnalysisCreateRoleSuccess(string msg,string roleName)
    {
    }	
	
	/// <summary>
	/// 角色升级
	/// </summary>
    public static void AnalysisLevelUp(int lvl,string roleName)
    {
    }		
	
	/// <summary>
	/// 播放语音
	/// </summary>
    public static void StartPlay(string url)
    {
    }
	
	/// <summary>
	/// 停止播放
	/// </summary>
    public static void StopPlay()
    {
    }
	
	/// <summary>
	/// 语音转文字
	/// </summary>
    public static void StartTalkTo()
    {
    }
	
	/// <summary>
	/// 停止播放
	/// </summary>
    public static void StopTalkTo()
    {
    }

	/// <summary>
	/// 取消播放
	/// </summary>
    public static void GetQuxiaoluyin()
    {
    }
	
	/// <summary>
	/// PP语音toast
	/// </summary>
	public static void IOSThridVoiceShowToast(string msg)
	{
	}	
	
	/// <summary>
	/// 获取位置信息
	/// </summary>
	public static string IOSThirdLBS()
	{
		// Never calls _IOSThirdLBS, so every caller gets an empty string on all platforms and must
		// treat empty as "no location".
		return string.Empty;
	}	
#endregion	
}

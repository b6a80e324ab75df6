/*
 * Turns login results from many third-party platforms into one GameMsg_C2S_Login for the game
 * server, and reacts to the server's answers. Start registers two network processors and two
 * Messenger events, then calls GetThirdLoginUI, which asks the platform side for a login through
 * GlobalFunc.SendPlatformUnityMsg. Each OnMessage handler splits one delimited string, fills a
 * login message and passes it to _SendLoginMsg. _SendLoginMsg caches the message in m_LoginMsg,
 * sends it, starts a wait for the login result and broadcasts Third_LoginSuc. A failed login
 * result shows an exit box, a require-create-role message starts a coroutine that loads the world
 * scene and opens role creation, and Third_LoginGame resends the cached message.
 */
using System.Collections;
using UnityEngine;
using System.Text.RegularExpressions;

public class ThirdLoginControl : NetMonoBehaviour
{
    /// <summary>
    /// Every platform handler sets this true as its first statement, before the payload is checked.
    /// GetThirdLoginUI clears it again for each new request.
    /// </summary>
    bool m_bHasResponse = false;
    /// <summary>
    /// Holds the last message passed to _SendLoginMsg, for OnLoginGame to resend. It stays null
    /// until some handler has parsed a payload and sent a message.
    /// </summary>
    GameMsg_C2S_Login  m_LoginMsg;
    /// <summary>
    /// Reset to 30 by each GetThirdLoginUI call and raised to 60 each time _SendLoginMsg sends a
    /// message.
    /// </summary>
    float m_fLeftTime = 30.0f;

    //-----------------------------------------------------
    //构造函数
    //-----------------------------------------------------
    private void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_ACCOUNT_LoginResult, this.OnRoleLoginRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequireCreateRole, this.OnRequireRole);

        // The first platform login request goes out from Start itself. Show_ThirdLogin, registered
        // just after, repeats the same request on demand.
        GetThirdLoginUI();
        Messenger.AddListener("Third_LoginGame", this.OnLoginGame);
        Messenger.AddListener("Show_ThirdLogin", this.GetThirdLoginUI);

    }

    private void OnDestroy()
    {
        // Removes the two Messenger listeners added in Start, so later Third_LoginGame or
        // Show_ThirdLogin broadcasts no longer reach this destroyed component.
        Messenger.RemoveListener("Third_LoginGame", this.OnLoginGame);
        Messenger.RemoveListener("Show_ThirdLogin", this.GetThirdLoginUI);
    }

    //重新连接
    private void Reconnect()
    {
        // Reconnecting is simply a fresh platform request, with the response flag and timer reset
        // the same way as on first start.
        GetThirdLoginUI();
    }

    //---------------------------------------------------------
    //共用接口
    //---------------------------------------------------------
    private void GetThirdLoginUI()
    {
        // Both values are reset before the request goes out, so each attempt starts as not yet
        // answered with the 30-second value.
        m_bHasResponse = false;
        m_fLeftTime = 30.0f;

        //请求第三方登录成功消息
        GlobalFunc.SendPlatformUnityMsg((int)(PlatformUnityFlag.Message_ThirdLogin));

        //制作打开标示
        MainLogic.FirstEnterWorld = true;
        // These MainLogic flags, with FirstEnterWorld above, are set true on every request, not
        // only the first one. A reconnect therefore resets them too.
        MainLogic.FirstEnterMall = true;
        MainLogic.FirstOpenPersonalBoard = true;
    }

    //------------------------接入平台的消息-------------------
    //---------------当当汇
    private void OnMessageDownjoy(string strParam)
    {
        // Like most handlers, this one marks a response and clears
        // ThirdPlatformFlag.s_bSwitchPlayer before looking at the payload. That happens even when
        // the payload turns out to be unusable.
        m_bHasResponse = true;
        ThirdPlatformFlag.s_bSwitchPlayer = false;

        // 按&符号拆分字符串（如果Param参数内带有&，C#转java正则时需要用“\\&”，java用“\&”）
        string[] tArrParam = Regex.Split(strParam, "\\&");
        // The split pattern "\\&" is the regex \& and matches a single literal '&'. Unlike the
        // other handlers, this one has no emptiness check before splitting, so a null strParam
        // makes Regex.Split throw. The payload needs four fields: "u&t&a&p" gives uid u, token t,
        // account a and phone p.
        string tUid = tArrParam[0];
        string tToken = tArrParam[1];
        string tAccountName = tArrParam[2];

        string tPhoneNumber = tArrParam[3];

        /////////////////////////////////////////////////////////
        if (string.IsNullOrEmpty(tToken))
        {
            // An empty token stops here, after the flags above have already changed. Nothing is
            // sent, no wait starts and no tips are shown.
            return;
        }

        // 登录游戏服务器
        GameMsg_C2S_Login LoginMsg = new GameMsg_C2S_Login();
        LoginMsg.m_nPID = (int)(LoginPlatform.DANGDANGHUI_Platform);
        LoginMsg.m_nPUID = tUid;
        LoginMsg.m_strToken = tToken;                   //第三方平台token(Java生成独立token，发给Client，Client通过这个token和包名，去服务器验证)
        LoginMsg.m_strAccountName = tAccountName;       //当前登录帐号，一般就是我们用户的userid
        // Every handler fills the password field with the hash of the same fixed string literal,
        // so a platform login never carries a password typed by the user.
        LoginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");
        LoginMsg.m_phoneNumber = tPhoneNumber;

        _SendLoginMsg(LoginMsg);
    }
    /// <summary>
    /// Shared tail of every platform handler. msg must be a GameMsg_C2S_Login: the as-cast returns
    /// null for any other type, and the next line would then throw. The PUID is copied to
    /// ThirdPlatformFlag.s_PUID and the message is cached before it is sent.
    /// </summary>
    private void _SendLoginMsg(GameMsgBase msg)
    {
        //缓存登录消息
        GameMsg_C2S_Login AccountMsg = msg as GameMsg_C2S_Login;

        ThirdPlatformFlag.s_PUID = AccountMsg.m_nPUID;

        // Caching the same object lets OnLoginGame send it again later without parsing any
        // platform string.
        m_LoginMsg = AccountMsg;

        MainLogic.SendMsg(msg);
        // The timer is raised to 60 only after sending. Third_LoginSuc is broadcast as soon as the
        // message is out, before the server has returned any result.
        m_fLeftTime = 60.0f;
        MsgWaitControl.StartWaiting(GameMsgType.MSG_ACCOUNT_LoginResult);
        Messenger.Broadcast("Third_LoginSuc");
    }
    //--------------------UC---------------
    private void OnMessageUCWeb(string strParam)
    {
        m_bHasResponse = true;
        ThirdPlatformFlag.s_bSwitchPlayer = false;

        //按&符号拆分字符串（如果Param参数内带有&，C#转java正则时需要用“\\&”，java用“\&”）
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        // The pattern "&@&" matches those three characters literally, so "tok&@&p1" gives token
        // tok and phone p1. A payload without the separator splits into a single element, and
        // reading index 1 throws IndexOutOfRangeException.
        string[] tArrParam = Regex.Split(strParam, "&@&");
        string tToken = tArrParam[0];                       // token
        string tPhoneNumber = tArrParam[1];                 // phone_num

        /////////////////////////////////////////////////////////
        // 登录游戏服务器
        GameMsg_C2S_Login LoginMsg = new GameMsg_C2S_Login();
        LoginMsg.m_nPID = (int)(LoginPlatform.UCWEB_Platform);
        LoginMsg.m_nPUID = string.Empty;                    //UC 这个平台是没有这个概念的
        LoginMsg.m_strToken = tToken;                       //第三方平台token(Java生成独立token，发给Client，Client通过这个token和包名，去服务器验证)
        LoginMsg.m_strAccountName = string.Empty;           //不需要这个值，以 Sid作为是用户唯一标示，在服务端验证的_Uid
        LoginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");
        LoginMsg.m_phoneNumber = tPhoneNumber;

        _SendLoginMsg(LoginMsg);
    }

    //--------------------wl91---------------
    private void OnMessageWL91(string strParam)
    {
        m_bHasResponse = true;
        ThirdPlatformFlag.s_bSwitchPlayer = false;

        //按&符号拆分字符串（如果Param参数内带有&，C#转java正则时需要用“\\&”，java用“\&”）
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        // Fields arrive as token, uid, account, phone. A payload with fewer than four
        // "&@&"-separated parts throws at the index reads below.
        string[] tArrParam = Regex.Split(strParam, "&@&");
        string tToken = tArrParam[0];                       // token
        string tUid = tArrParam[1];                         // uid
        string tAccountName = tArrParam[2];
        string tPhoneNumber = tArrParam[3];                 // phone_num

        /////////////////////////////////////////////////////////
        // 登录游戏服务器
        GameMsg_C2S_Login LoginMsg = new GameMsg_C2S_Login();
        LoginMsg.m_nPID = (int)(LoginPlatform.WL91_Platform);
        LoginMsg.m_nPUID = tUid;
        LoginMsg.m_strToken = tToken;                       //第三方平台token(Java生成独立token，发给Client，Client通过这个token和包名，去服务器验证)
        LoginMsg.m_strAccountName = tAccountName;
        LoginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");
        LoginMsg.m_phoneNumber = tPhoneNumber;

        _SendLoginMsg(LoginMsg);
    }


    //-----------------小米
    private void OnMessageMIUI(string strParam)
    {
        m_bHasResponse = true;
        ThirdPlatformFlag.s_bSwitchPlayer = false;

        //按&符号拆分字符串（如果Param参数内带有&，C#转java正则时需要用“\\&”，java用“\&”）
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        // Same four-field token, uid, account, phone layout as the handler above; only the
        // platform ID sent differs.
        string[] tArrParam = Regex.Split(strParam, "&@&");
        string tToken = tArrParam[0];                       // token
        string tUid = tArrParam[1];                         // uid
        string tAccountName = tArrParam[2];
        string tPhoneNumber = tArrParam[3];                 // phone_num

        /////////////////////////////////////////////////////////
        // 登录游戏服务器
        GameMsg_C2S_Login LoginMsg = new GameMsg_C2S_Login();
        LoginMsg.m_nPID = (int)(LoginPlatform.MIUI_Platform);
        LoginMsg.m_nPUID = tUid;
        LoginMsg.m_strToken = tToken;                       //第三方平台token(Java生成独立token，发给Client，Client通过这个token和包名，去服务器验证)
        LoginMsg.m_strAccountName = tAccountName;
        LoginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");
        LoginMsg.m_phoneNumber = tPhoneNumber;

        _SendLoginMsg(LoginMsg);
    }
    //---------------腾讯
    private void OnMessageTencent(string strParam)
    {
        m_bHasResponse = true;
        ThirdPlatformFlag.s_bSwitchPlayer = false;

        //按&符号拆分字符串（如果Param参数内带有&，C#转java正则时需要用“\\&”，java用“\&”）
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        // Only three fields are read: token, account, phone. With no uid, the PUID is sent empty,
        // and _SendLoginMsg also sets ThirdPlatformFlag.s_PUID to empty.
        string[] tArrParam = Regex.Split(strParam, "&@&");
        string tToken = tArrParam[0];                       // token
        string tAccountName = tArrParam[1];
        string tPhoneNumber = tArrParam[2];                 // phone_num

        /////////////////////////////////////////////////////////
        // 登录游戏服务器
        GameMsg_C2S_Login LoginMsg = new GameMsg_C2S_Login();
        LoginMsg.m_nPID = (int)(LoginPlatform.TENCENT_Platform);
        LoginMsg.m_nPUID = string.Empty;                     //腾讯 这个平台是没有这个概念的
        LoginMsg.m_strToken = tToken;                       //第三方平台token(Java生成独立token，发给Client，Client通过这个token和包名，去服务器验证)
        LoginMsg.m_strAccountName = tAccountName;
        LoginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");
        LoginMsg.m_phoneNumber = tPhoneNumber;

        _SendLoginMsg(LoginMsg);
    }

    //-----------------360
    private void OnMessageQh360(string strParam)
    {
        m_bHasResponse = true;
        ThirdPlatformFlag.s_bSwitchPlayer = false;

        //按&符号拆分字符串（如果Param参数内带有&，C#转java正则时需要用“\\&”，java用“\&”）
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        // Only two fields, token then phone. Both the PUID and the account name are sent as empty
        // strings.
        string[] tArrParam = Regex.Split(strParam, "&@&");
        string tToken = tArrParam[0];                   // token
        string tPhoneNumber = tArrParam[1];             // phone_num

        /////////////////////////////////////////////////////////
        // 登录游戏服务器
        GameMsg_C2S_Login LoginMsg = new GameMsg_C2S_Login();
        LoginMsg.m_nPID = (int)(LoginPlatform.ANZHUO_Platform);
        LoginMsg.m_nPUID = string.Empty;                //360 这个平台是没有这个概念的
        LoginMsg.m_strToken = tToken;                   //第三方平台token(Java生成独立token，发给Client，Client通过这个token和包名，去服务器验证)
        LoginMsg.m_strAccountName = string.Empty;
        LoginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");
        LoginMsg.m_phoneNumber = tPhoneNumber;

        _SendLoginMsg(LoginMsg);
    }

    //---------------百度
    private void OnMessageBaiDu(string strParam)
    {
        m_bHasResponse = true;
        ThirdPlatformFlag.s_bSwitchPlayer = false;

        //按&符号拆分字符串（如果Param参数内带有&，C#转java正则时需要用“\\&”，java用“\&”）
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        // Same token, uid, account, phone order as the other four-field handlers that put the
        // token first.
        string[] tArrParam = Regex.Split(strParam, "&@&");
        string tToken = tArrParam[0];                       // token
        string tUid = tArrParam[1];                         // uid
        string tAccountName = tArrParam[2];
        string tPhoneNumber = tArrParam[3];                 // phone_num

        /////////////////////////////////////////////////////////
        // 登录游戏服务器
        GameMsg_C2S_Login LoginMsg = new GameMsg_C2S_Login();
        LoginMsg.m_nPID = (int)(LoginPlatform.BAIDU_Platform);
        LoginMsg.m_nPUID = tUid;
        LoginMsg.m_strToken = tToken;                       //第三方平台token(Java生成独立token，发给Client，Client通过这个token和包名，去服务器验证)
        LoginMsg.m_strAccountName = tAccountName;
        LoginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");
        LoginMsg.m_phoneNumber = tPhoneNumber;

        _SendLoginMsg(LoginMsg);
    }

    //---------------酷我
    private void OnMessageKuWo(string strParam)
    {
        m_bHasResponse = true;
        ThirdPlatformFlag.s_bSwitchPlayer = false;

        //按&符号拆分字符串（如果Param参数内带有&，C#转java正则时需要用“\\&”，java用“\&”）
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        // Same four-field layout as the handler above; a missing fourth part throws before any
        // message is built.
        string[] tArrParam = Regex.Split(strParam, "&@&");
        string tToken = tArrParam[0];                       // token
        string tUid = tArrParam[1];                         // uid
        string tAccountName = tArrParam[2];
        string tPhoneNumber = tArrParam[3];                 // phone_num

        /////////////////////////////////////////////////////////
        // 登录游戏服务器
        GameMsg_C2S_Login LoginMsg = new GameMsg_C2S_Login();
        LoginMsg.m_nPID = (int)(LoginPlatform.KUWO_Platform);
        LoginMsg.m_nPUID = tUid;
        LoginMsg.m_strToken = tToken;                       //第三方平台token(Java生成独立token，发给Client，Client通过这个token和包名，去服务器验证)
        LoginMsg.m_strAccountName = tAccountName;
        LoginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");
        LoginMsg.m_phoneNumber = tPhoneNumber;

        _SendLoginMsg(LoginMsg);
    }

	//---------------4399
	private void OnMessage4399(string strParam)
	{
		m_bHasResponse = true;
		ThirdPlatformFlag.s_bSwitchPlayer = false;

		//按&符号拆分字符串（如果Param参数内带有&，C#转java正则时需要用“\\&”，java用“\&”）
		if (string.IsNullOrEmpty(strParam))
		{
			return;
		}
		// Four fields in token, uid, account, phone order; only the platform ID differs from the
		// handlers above.
		string[] tArrParam = Regex.Split(strParam, "&@&");
		string tToken = tArrParam[0];                       // token
		string tUid = tArrParam[1];                         // uid
		string tAccountName = tArrParam[2];
		string tPhoneNumber = tArrParam[3];                 // phone_num

		/////////////////////////////////////////////////////////
		// 登录游戏服务器
		GameMsg_C2S_Login LoginMsg = new GameMsg_C2S_Login ();
		LoginMsg.m_nPID = (int)(LoginPlatform.PARTNER_Platform);
		LoginMsg.m_nPUID = tUid;
		LoginMsg.m_strToken = tToken;                       //第三方平台token(Java生成独立token，发给Client，Client通过这个token和包名，去服务器验证)
		LoginMsg.m_strAccountName = tAccountName;
		LoginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");
		LoginMsg.m_phoneNumber = tPhoneNumber;

		_SendLoginMsg(LoginMsg);
	}

	//金山
	private void OnMessageKingsoft(string strParam)
	{
		m_bHasResponse = true;
		ThirdPlatformFlag.s_bSwitchPlayer = false;

		//按&符号拆分字符串（如果Param参数内带有&，C#转java正则时需要用“\\&”，java用“\&”）
		if (string.IsNullOrEmpty(strParam))
		{
			return;
		}
		string[] tArrParam = Regex.Split(strParam, "&@&");
		string tToken = tArrParam[0];                       // token
		string tUid = tArrParam[1];                         // uid
		string tAccountName = tArrParam[2];
		string tPhoneNumber = tArrParam[3];                 // phone_num
		// This handler needs five fields, so a four-part payload that the neighbouring handlers
		// accept throws here.
		string appAccoun = tArrParam[4];

		/////////////////////////////////////////////////////////
		// 登录游戏服务器
		GameMsg_C2S_Login LoginMsg = new GameMsg_C2S_Login ();
		LoginMsg.m_nPID = (int)(LoginPlatform.KINGSOFT_Platform);
		LoginMsg.m_nPUID = tUid;
		LoginMsg.m_strToken = tToken;                       //第三方平台token(Java生成独立token，发给Client，Client通过这个token和包名，去服务器验证)
		// The account name sent comes from the fifth field, not from the third field that other
		// handlers use.
		LoginMsg.m_strAccountName = appAccoun;
		LoginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");
		LoginMsg.m_phoneNumber = tPhoneNumber;

		_SendLoginMsg(LoginMsg);
	}

	//PP帮
	private void OnMessagePPHelp(string strParam)
	{
		m_bHasResponse = true;
		ThirdPlatformFlag.s_bSwitchPlayer = false;

		//按&符号拆分字符串（如果Param参数内带有&，C#转java正则时需要用“\\&”，java用“\&”）
		if (string.IsNullOrEmpty(strParam))
		{
			return;
		}
		// Splits on a literal "&&" instead of "&@&", in account, sid, token order: "acc&&s1&&tk"
		// gives account acc, PUID s1 and token tk. No phone number is set.
		string[] tArrParam = Regex.Split(strParam, "&&");
		string accountname = tArrParam[0];                       // accountname
		string sId= tArrParam[1];                         // sid
		string sToken = tArrParam[2];

		/////////////////////////////////////////////////////////
		// 登录游戏服务器
		GameMsg_C2S_Login LoginMsg = new GameMsg_C2S_Login ();
		LoginMsg.m_nPID = (int)(LoginPlatform.PPS_PLATFORM);
		LoginMsg.m_nPUID = sId;
		LoginMsg.m_strToken = sToken;                       //第三方平台token(Java生成独立token，发给Client，Client通过这个token和包名，去服务器验证)
		LoginMsg.m_strAccountName = accountname;
		LoginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");
		_SendLoginMsg (LoginMsg);


	}

	//天天动听
	private void OnMessageTTDT(string strParam)
	{
		m_bHasResponse = true;
		ThirdPlatformFlag.s_bSwitchPlayer = false;

		//按&符号拆分字符串（如果Param参数内带有&，C#转java正则时需要用“\\&”，java用“\&”）
		if (string.IsNullOrEmpty(strParam))
		{
			return;
		}
		string[] tArrParam = Regex.Split(strParam, "&@&");
		string tAccountName = tArrParam[1];                 // tAccountName
		// The first field is a sid, and it is sent in the token slot. The account comes from index
		// 1 and the uid from index 2.
		string tSid = tArrParam[0];                         // tSid
		string tUid = tArrParam[2];                         // tUid
		string tPhoneNumber = tArrParam[3];                 // phone_num

		/////////////////////////////////////////////////////////
		// 登录游戏服务器
		GameMsg_C2S_Login LoginMsg = new GameMsg_C2S_Login ();
		LoginMsg.m_nPID = (int)(LoginPlatform.TTDT_Platform);
		LoginMsg.m_nPUID = tUid;
		LoginMsg.m_strToken = tSid;                         //第三方平台token(Java生成独立token，发给Client，Client通过这个token和包名，去服务器验证)
		LoginMsg.m_strAccountName = tAccountName;           //当前登录帐号，一般就是我们用户的userid
		LoginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");
		LoginMsg.m_phoneNumber = tPhoneNumber;

		_SendLoginMsg(LoginMsg);
	}
	//越南模版
	private void OnMessageVietnam(string strParam)
    {
		m_bHasResponse = true;
        //按&符号拆分字符串（如果Param参数内带有&，C#转java正则时需要用“\\&”，java用“\&”）
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        string[] tArrParam = Regex.Split(strParam, "&@&");
        string token = tArrParam[0];
        string username = tArrParam[1];
		// Unlike most handlers, the switch-player flags are cleared only after the empty check and
		// the split, so an empty payload leaves them untouched. This handler also clears
		// s_bSwitchPlayer_VN.
		ThirdPlatformFlag.s_bSwitchPlayer = false;
		ThirdPlatformFlag.s_bSwitchPlayer_VN = false;
		string tPhoneNumber = tArrParam[2];
		GameMsg_C2S_Login  LoginMsg = new GameMsg_C2S_Login();
		// No PUID is assigned here, so the value _SendLoginMsg copies into
		// ThirdPlatformFlag.s_PUID is whatever GameMsg_C2S_Login starts with.
		LoginMsg.m_nPID = (int)(LoginPlatform.VIETNAM_Platform);
		LoginMsg.m_strToken =  token;             //第三方平台token(Java生成独立token，发给Client，Client通过这个token和包名，去服务器验证)
		LoginMsg.m_strAccountName = username;     //当前登录帐号，一般就是我们用户的userid
		LoginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");
		LoginMsg.m_phoneNumber = tPhoneNumber;

		_SendLoginMsg(LoginMsg);
    }

    //宜丰游模版
    private void OnMessageEfunfun(string strParam)
    {
		m_bHasResponse = true;
        //按&符号拆分字符串（如果Param参数内带有&，C#转java正则时需要用“\\&”，java用“\&”）
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        string[] tArrParam = Regex.Split(strParam, "&@&");
        string token = tArrParam[0];
        string uid = tArrParam[1];
        string username = tArrParam[2];
		string tPhoneNumber = tArrParam[3];
		// The switch-player flag is cleared only after a non-empty payload has split into at least
		// four fields. No phone number is set on this message.
		ThirdPlatformFlag.s_bSwitchPlayer = false;

		/////////////////////////////////////////////////////////
		// 登录游戏服务器
		GameMsg_C2S_Login LoginMsg = new GameMsg_C2S_Login ();
		LoginMsg.m_nPID = (int)(LoginPlatform.EFUN_Platform);
		LoginMsg.m_nPUID = uid;
		LoginMsg.m_strToken = token;                       //第三方平台token(Java生成独立token，发给Client，Client通过这个token和包名，去服务器验证)
		LoginMsg.m_strAccountName = username;           //当前登录帐号，一般就是我们用户的userid
		LoginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");
		_SendLoginMsg(LoginMsg);
    }



	//---------------顶点
	private void OnMessageDDL(string strParam)
	{
		m_bHasResponse = true;
		ThirdPlatformFlag.s_bSwitchPlayer = false;

		//按&符号拆分字符串（如果Param参数内带有&，C#转java正则时需要用“\\&”，java用“\&”）
		if (string.IsNullOrEmpty(strParam))
		{
			return;
		}
		string[] tArrParam = Regex.Split(strParam, "&@&");
		string tToken = tArrParam[0];                       // token
		string tAccountName = tArrParam[1];
		// The uid is the third field here, after token and account, not the second as in the
		// token, uid, account handlers.
		string tUid = tArrParam[2];                         // uid
		string tPhoneNumber = tArrParam[3];                 // phone_num

		/////////////////////////////////////////////////////////
		// 登录游戏服务器
		GameMsg_C2S_Login LoginMsg = new GameMsg_C2S_Login();
		LoginMsg.m_nPID = (int)(LoginPlatform.DIANDIANLE_Platform);
		LoginMsg.m_nPUID = tUid;
		LoginMsg.m_strToken = tToken;                       //第三方平台token(Java生成独立token，发给Client，Client通过这个token和包名，去服务器验证)
		LoginMsg.m_strAccountName = tAccountName;           //当前登录帐号，一般就是我们用户的userid
		LoginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");
		LoginMsg.m_phoneNumber = tPhoneNumber;

		_SendLoginMsg(LoginMsg);
	}

	//---------------OPPO
	private void OnMessageOPPO(string strParam)
	{
	    m_bHasResponse = true;
		ThirdPlatformFlag.s_bSwitchPlayer = false;
	    //按&符号拆分字符串（如果Param参数内带有&，C#转java正则时需要用“\\&”，java用“\&”）
	    if (string.IsNullOrEmpty(strParam))
	    {
	        return;
	    }
	    string[] tArrParam = Regex.Split(strParam, "&@&");
	    // The account comes first here, then uid, then token and phone.
	    string tAccountName = tArrParam[0];                 // tAccountName
	    string tUid = tArrParam[1];                         // tUid
	    string tToken = tArrParam[2];                         // tToken
	    string tPhoneNumber = tArrParam[3];                 // phone_num

	    /////////////////////////////////////////////////////////
	    // 登录游戏服务器
	    GameMsg_C2S_Login LoginMsg = new GameMsg_C2S_Login ();
	    LoginMsg.m_nPID = (int)(LoginPlatform.OPPO_Platform);
	    LoginMsg.m_nPUID = tUid;
	    LoginMsg.m_strToken = tToken;                       //第三方平台token(Java生成独立token，发给Client，Client通过这个token和包名，去服务器验证)
	    LoginMsg.m_strAccountName = tAccountName;           //当前登录帐号，一般就是我们用户的userid
	    LoginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");
	    LoginMsg.m_phoneNumber = tPhoneNumber;

	    _SendLoginMsg(LoginMsg);
	}

	//------------------------------iTools侧登录处理-------------------
	private void OnMessageItools(string strParam)
	{

		// The raw payload is logged before any check, so the debug output shows even the strings
		// this handler rejects.
		Debug.Log ("C#-OnMessageItools:" + strParam);

		m_bHasResponse = true;
		ThirdPlatformFlag.s_bSwitchPlayer = false;

		//按__符号拆分字符串（如果Param参数内带有__，C#转java正则时需要用“\\__”，java用“\_”）
		if (string.IsNullOrEmpty(strParam))
		{
			return;
		}

		// Splits on a literal "__" into account, uid, token: "acc__42__tk" gives account acc, PUID
		// 42 and token tk. No phone number is read or set.
		string[] tArrParam = Regex.Split(strParam, "__");
		string tAccountName = tArrParam[0];           //第三方平台的账号如 XX assist
		string tUid = tArrParam[1];                 //第三方平台的userId
		string tToken = tArrParam[2];                 // 密钥token

		/////////////////////////////////////////////////////////
		// 登录游戏服务器
		GameMsg_C2S_Login LoginMsg = new GameMsg_C2S_Login();
		LoginMsg.m_nPID = (int)(LoginPlatform.ITOOLS_PLATFORM);
		LoginMsg.m_nPUID = tUid;
		LoginMsg.m_strToken = tToken;                       //第三方平台token
		LoginMsg.m_strAccountName = tAccountName;
		LoginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");

		_SendLoginMsg(LoginMsg);

	}
	//---------------新顶点
	private void OnMessageWDJ(string strParam)
	{
	    m_bHasResponse = true;
		ThirdPlatformFlag.s_bSwitchPlayer = false;

	    //按&符号拆分字符串（如果Param参数内带有&，C#转java正则时需要用“\\&”，java用“\&”）
	    if (string.IsNullOrEmpty(strParam))
	    {
	        return;
	    }
	    string[] tArrParam = Regex.Split(strParam, "&@&");
	    string token = tArrParam[0];
	    string username = tArrParam[1];
	    // Same token, account, uid, phone order as the handler that reads the uid third.
	    string uid = tArrParam[2];
	    string tPhoneNumber = tArrParam[3];

	    /////////////////////////////////////////////////////////
	    // 登录游戏服务器
	    GameMsg_C2S_Login LoginMsg = new GameMsg_C2S_Login();
	    LoginMsg.m_nPID = (int)(LoginPlatform.WDJ_PLATFORM);
	    LoginMsg.m_nPUID = uid;
	    LoginMsg.m_strToken = token;                       //第三方平台token(Java生成独立token，发给Client，Client通过这个token和包名，去服务器验证)
	    LoginMsg.m_strAccountName = username;           //当前登录帐号，一般就是我们用户的userid
	    LoginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");
	    LoginMsg.m_phoneNumber = tPhoneNumber;

	    _SendLoginMsg(LoginMsg);
	}

	//---------------快用
	private void OnMessageKuaiyong(string strParam)
	{
		m_bHasResponse = true;
		ThirdPlatformFlag.s_bSwitchPlayer = false;

		if (string.IsNullOrEmpty(strParam))
		{
			return;
		}

		/////////////////////////////////////////////////////////
		// 登录游戏服务器
		GameMsg_C2S_Login LoginMsg = new GameMsg_C2S_Login();
		LoginMsg.m_nPID = (int)(LoginPlatform.KUAIYONG_Platform);
		LoginMsg.m_nPUID = string.Empty;                //暂没有这个概念
		// The whole payload, unsplit, becomes the token, so any non-empty string is sent as is.
		LoginMsg.m_strToken = strParam;                   //第三方平台token
		LoginMsg.m_strAccountName = string.Empty;           //当前登录帐号
		LoginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");

		_SendLoginMsg(LoginMsg);

	}

	//-------------------桐步推SDK侧登录处理
	private void OnMessageTongBuTui(string strParam)
	{
		m_bHasResponse = true;
		ThirdPlatformFlag.s_bSwitchPlayer = false;

		//按__符号拆分字符串（如果Param参数内带有__，C#转java正则时需要用“\\__”，java用“\_”）
		if (string.IsNullOrEmpty(strParam))
		{
			return;
		}
		// Same "__" three-field account, uid, token layout as the other "__" handler. A payload
		// with fewer than two "__" separators throws.
		string[] tArrParam = Regex.Split(strParam, "__");
		string tAccountName = tArrParam[0];                 //第三方平台的账号如 XX assist
		string tUid = tArrParam[1];                         //第三方平台的userId
		string tToken = tArrParam[2];                         // 密钥token

		/////////////////////////////////////////////////////////
		// 登录游戏服务器
		GameMsg_C2S_Login LoginMsg = new GameMsg_C2S_Login();
		LoginMsg.m_nPID = (int)(LoginPlatform.TBT_PLATFORM);
		LoginMsg.m_nPUID = tUid;
		LoginMsg.m_strToken = tToken;                       //第三方平台token
		LoginMsg.m_strAccountName = tAccountName;
		LoginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");

		_SendLoginMsg(LoginMsg);

	}
    //-----------暗智
    private void OnMessageAnZhi(string strParam)
    {
		m_bHasResponse = true;
		ThirdPlatformFlag.s_bSwitchPlayer = false;

		//按&符号拆分字符串（如果Param参数内带有&，C#转java正则时需要用“\\&”，java用“\&”）
		if (string.IsNullOrEmpty(strParam))
		{
			return;
		}
		string[] tArrParam = Regex.Split(strParam, "&@&");
		// The uid comes first here, then account, token and phone.
		string tUid = tArrParam[0];                         // tUid
		string tAccountName = tArrParam[1];                 // tAccountName
		string tToken = tArrParam[2];                       // tToken
		string tPhoneNumber = tArrParam[3];                 // phone_num

		/////////////////////////////////////////////////////////
		// 登录游戏服务器
		GameMsg_C2S_Login LoginMsg = new GameMsg_C2S_Login ();
		LoginMsg.m_nPID = (int)(LoginPlatform.ANZHISHENGTANG_PLATFORM);
		LoginMsg.m_nPUID = tUid;
		LoginMsg.m_strToken = tToken;                       //第三方平台token(Java生成独立token，发给Client，Client通过这个token和包名，去服务器验证)
		LoginMsg.m_strAccountName = tAccountName;           //当前登录帐号，一般就是我们用户的userid
		LoginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");
		LoginMsg.m_phoneNumber = tPhoneNumber;

		_SendLoginMsg(LoginMsg);
    }
    //----------lenovo
    private void OnMessageLenovo(string strParam)
    {
		m_bHasResponse = true;
		ThirdPlatformFlag.s_bSwitchPlayer = false;

		//按&符号拆分字符串（如果Param参数内带有&，C#转java正则时需要用“\\&”，java用“\&”）
		if (string.IsNullOrEmpty(strParam))
		{
			return;
		}
		string[] tArrParam = Regex.Split(strParam, "&@&");
		string tToken = tArrParam[0];                       // tToken
		string tPhoneNumber = tArrParam[1];                 // phone_num

		/////////////////////////////////////////////////////////
		// 登录游戏服务器
		GameMsg_C2S_Login LoginMsg = new GameMsg_C2S_Login ();
		// Only the token and phone are parsed. The PUID and account name are never assigned, so
		// they keep the values GameMsg_C2S_Login starts with, and that PUID is what reaches
		// ThirdPlatformFlag.s_PUID.
		LoginMsg.m_nPID = (int)(LoginPlatform.PP_LENOVO_PLATFORM);
		LoginMsg.m_strToken = tToken;                       //第三方平台token(Java生成独立token，发给Client，Client通过这个token和包名，去服务器验证)
		LoginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");
		LoginMsg.m_phoneNumber = tPhoneNumber;

		_SendLoginMsg(LoginMsg);
    }
    //-------阿里巴巴
    private void OnMessageAliBaBa(string strParam)
    {
		m_bHasResponse = true;
		ThirdPlatformFlag.s_bSwitchPlayer = false;

		//按&符号拆分字符串（如果Param参数内带有&，C#转java正则时需要用“\\&”，java用“\&”）
		if (string.IsNullOrEmpty(strParam))
		{
			return;
		}
		string[] tArrParam = Regex.Split(strParam, "&@&");
		// Same uid, account, token, phone order as the handler two above.
		string tUid = tArrParam[0];                         // tUid
		string tAccountName = tArrParam[1];                 // tAccountName
		string tToken = tArrParam[2];                       // tToken
		string tPhoneNumber = tArrParam[3];                 // phone_num

		/////////////////////////////////////////////////////////
		// 登录游戏服务器
		GameMsg_C2S_Login LoginMsg = new GameMsg_C2S_Login ();
		LoginMsg.m_nPID = (int)(LoginPlatform.ALIBABA_OCEAN_PLATFORM);
		LoginMsg.m_nPUID = tUid;
		LoginMsg.m_strToken = tToken;                       //第三方平台token(Java生成独立token，发给Client，Client通过这个token和包名，去服务器验证)
		LoginMsg.m_strAccountName = tAccountName;           //当前登录帐号，一般就是我们用户的userid
		LoginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");
		LoginMsg.m_phoneNumber = tPhoneNumber;

		_SendLoginMsg(LoginMsg);
	}
	//--------应用汇
	private void OnMessageYingYongHui (string strParam)
	{
		m_bHasResponse = true;
		ThirdPlatformFlag.s_bSwitchPlayer = false;

		//按&符号拆分字符串（如果Param参数内带有&，C#转java正则时需要用“\\&”，java用“\&”）
		if (string.IsNullOrEmpty(strParam))
		{
			return;
		}
		string[] tArrParam = Regex.Split(strParam, "&@&");
		// Uid first, then account, token and phone, matching the handler above.
		string tUid = tArrParam[0];                         // tUid
		string tAccountName = tArrParam[1];                 // tAccountName
		string tToken = tArrParam[2];                       // tToken
		string tPhoneNumber = tArrParam[3];                 // phone_num

		/////////////////////////////////////////////////////////
		// 登录游戏服务器
		GameMsg_C2S_Login LoginMsg = new GameMsg_C2S_Login ();
		LoginMsg.m_nPID = (int)(LoginPlatform.YINGYONGHUI_PLATFORM);
		LoginMsg.m_nPUID = tUid;
		LoginMsg.m_strToken = tToken;                       //第三方平台token(Java生成独立token，发给Client，Client通过这个token和包名，去服务器验证)
		LoginMsg.m_strAccountName = tAccountName;           //当前登录帐号，一般就是我们用户的userid
		LoginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");
		LoginMsg.m_phoneNumber = tPhoneNumber;

		_SendLoginMsg(LoginMsg);
	}
	//------------vivo
	private void OnMessageVivo(string strParam)
	{
		m_bHasResponse = true;
		ThirdPlatformFlag.s_bSwitchPlayer = false;

		//按&符号拆分字符串（如果Param参数内带有&，C#转java正则时需要用“\\&”，java用“\&”）
		if (string.IsNullOrEmpty(strParam))
		{
			return;
		}
		string[] tArrParam = Regex.Split(strParam, "&@&");
		// Fields are read out of order: the token is the third field, the uid the second and the
		// account the first.
		string tToken = tArrParam[2];                       // token
		string tUid = tArrParam[1];                         // uid
		string tAccountName = tArrParam[0];
		string tPhoneNumber = tArrParam[3];                 // phone_num

		/////////////////////////////////////////////////////////
		// 登录游戏服务器
		GameMsg_C2S_Login LoginMsg = new GameMsg_C2S_Login ();
		LoginMsg.m_nPID = (int)(LoginPlatform.VIVO_PLATFORM);
		LoginMsg.m_nPUID = tUid;
		LoginMsg.m_strToken = tToken;                       //第三方平台token(Java生成独立token，发给Client，Client通过这个token和包名，去服务器验证)
		LoginMsg.m_strAccountName = tAccountName;
		LoginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");
		LoginMsg.m_phoneNumber = tPhoneNumber;

		_SendLoginMsg(LoginMsg);
	}
	//---------------迅雷
	private void OnMessageXunLei(string strParam)
	{
		m_bHasResponse = true;
		ThirdPlatformFlag.s_bSwitchPlayer = false;

		//按&符号拆分字符串（如果Param参数内带有&，C#转java正则时需要用“\\&”，java用“\&”）
		if (string.IsNullOrEmpty(strParam))
		{
			return;
		}
		string[] tArrParam = Regex.Split(strParam, "&@&");
		string tAccountName = tArrParam[1];                     // tAccountName
		string tUid = tArrParam[2];                           // tUid
		// The token is the first field, followed by account, uid and phone; the reads are written
		// out of index order.
		string tToken = tArrParam[0];                           // token
		string tPhoneNumber = tArrParam[3];                     // phone_num

		/////////////////////////////////////////////////////////
		// 登录游戏服务器
		GameMsg_C2S_Login LoginMsg = new GameMsg_C2S_Login();
		LoginMsg.m_nPID = (int)(LoginPlatform.XUNLEI_Platform);
		LoginMsg.m_nPUID = tUid;
		LoginMsg.m_strToken = tToken;                       //第三方平台token(Java生成独立token，发给Client，Client通过这个token和包名，去服务器验证)
		LoginMsg.m_strAccountName = tAccountName;           //当前登录帐号，一般就是我们用户的userid
		LoginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");
		LoginMsg.m_phoneNumber = tPhoneNumber;

		_SendLoginMsg(LoginMsg);
	}
	//----------37wan
	private void OnMessageSy37(string strParam)
	{
		m_bHasResponse = true;
		ThirdPlatformFlag.s_bSwitchPlayer = false;

		//按&符号拆分字符串（如果Param参数内带有&，C#转java正则时需要用“\\&”，java用“\&”）
		if (string.IsNullOrEmpty(strParam))
		{
			return;
		}
		string[] tArrParam = Regex.Split(strParam, "&@&");
		string tAccountName = tArrParam[1];           //第三方平台的账号如 XX assist
		string tUid = tArrParam[2];                         //第三方平台的userId
		// Same token, account, uid, phone order as the handler above, even though the reads appear
		// in a different order.
		string tToken = tArrParam[0];                         // 密钥token
		string tPhoneNumber = tArrParam[3];                 // phone_num

		/////////////////////////////////////////////////////////
		// 登录游戏服务器
		GameMsg_C2S_Login LoginMsg = new GameMsg_C2S_Login();
		LoginMsg.m_nPID = (int)(LoginPlatform.SY37_Platform);
		LoginMsg.m_nPUID = tUid;
		LoginMsg.m_strToken = tToken;                       //第三方平台token
		LoginMsg.m_strAccountName = tAccountName;
		LoginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");
		LoginMsg.m_phoneNumber = tPhoneNumber;

		_SendLoginMsg(LoginMsg);
	}
	//-------华为
	private void OnMessageHuaWei(string strParam)
	{
		m_bHasResponse = true;
		ThirdPlatformFlag.s_bSwitchPlayer = false;

		//按&符号拆分字符串（如果Param参数内带有&，C#转java正则时需要用“\\&”，java用“\&”）
		if (string.IsNullOrEmpty(strParam))
		{
			return;
		}
		string[] tArrParam = Regex.Split(strParam, "&@&");
		string tAccountName = tArrParam[1];           //第三方平台的账号如 XX assist
		string tUid = tArrParam[2];                         //第三方平台的userId
		// Token at index 0, account at 1, uid at 2 and phone at 3, as in the two handlers above.
		string tToken = tArrParam[0];                         // 密钥token
		string tPhoneNumber = tArrParam[3];                 // phone_num

		/////////////////////////////////////////////////////////
		// 登录游戏服务器
		GameMsg_C2S_Login LoginMsg = new GameMsg_C2S_Login();
		LoginMsg.m_nPID = (int)(LoginPlatform.HUAWEI_Platform);
		LoginMsg.m_nPUID = tUid;
		LoginMsg.m_strToken = tToken;                       //第三方平台token
		LoginMsg.m_strAccountName = tAccountName;
		LoginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");
		LoginMsg.m_phoneNumber = tPhoneNumber;

		_SendLoginMsg(LoginMsg);
	}
	//---------MMY
	private void OnMessageMMY(string strParam)
	{
		m_bHasResponse = true;
		ThirdPlatformFlag.s_bSwitchPlayer = false;

		//按&符号拆分字符串（如果Param参数内带有&，C#转java正则时需要用“\\&”，java用“\&”）
		if (string.IsNullOrEmpty(strParam))
		{
			return;
		}
		string[] tArrParam = Regex.Split(strParam, "&@&");
		string tToken = tArrParam[0];                       // token
		string tAccountName = tArrParam[1];
		// The uid is the third field, after token and account.
		string tUid = tArrParam[2];                         // uid
		string tPhoneNumber = tArrParam[3];                 // phone_num

		/////////////////////////////////////////////////////////
		// 登录游戏服务器
		GameMsg_C2S_Login LoginMsg = new GameMsg_C2S_Login ();
		LoginMsg.m_nPID = (int)(LoginPlatform.MMY_Platform);
		LoginMsg.m_nPUID = tUid;
		LoginMsg.m_strToken = tToken;                       //第三方平台token(Java生成独立token，发给Client，Client通过这个token和包名，去服务器验证)
		LoginMsg.m_strAccountName = tAccountName;
		LoginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");
		LoginMsg.m_phoneNumber = tPhoneNumber;

		_SendLoginMsg(LoginMsg);
	}

	//-----------酷狗
	private void OnMessageKuGou(string strParam)
	{
		m_bHasResponse = true;
		ThirdPlatformFlag.s_bSwitchPlayer = false;

		//按&符号拆分字符串（如果Param参数内带有&，C#转java正则时需要用“\\&”，java用“\&”）
		if (string.IsNullOrEmpty(strParam))
		{
			return;
		}
		string[] tArrParam = Regex.Split(strParam, "&@&");
		string tToken = tArrParam[0];                       // token
		string tAccountName = tArrParam[1];
		// Same token, account, uid, phone layout as the handler above.
		string tUid = tArrParam[2];                         // uid
		string tPhoneNumber = tArrParam[3];                 // phone_num

		/////////////////////////////////////////////////////////
		// 登录游戏服务器
		GameMsg_C2S_Login LoginMsg = new GameMsg_C2S_Login ();
		LoginMsg.m_nPID = (int)(LoginPlatform.KUGOU_Platform);
		LoginMsg.m_nPUID = tUid;
		LoginMsg.m_strToken = tToken;                       //第三方平台token(Java生成独立token，发给Client，Client通过这个token和包名，去服务器验证)
		LoginMsg.m_strAccountName = tAccountName;
		LoginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");
		LoginMsg.m_phoneNumber = tPhoneNumber;

		_SendLoginMsg(LoginMsg);
	}

	//---------Amigo
	private void OnMessageAmigo(string strParam)
	{
		m_bHasResponse = true;
		ThirdPlatformFlag.s_bSwitchPlayer = false;

		//按&符号拆分字符串（如果Param参数内带有&，C#转java正则时需要用“\\&”，java用“\&”）
		if (string.IsNullOrEmpty(strParam))
		{
			return;
		}
		string[] tArrParam = Regex.Split(strParam, "&@&");
		// Account first, then uid, token and phone, matching the layout read by the handler that
		// takes the token from index 2.
		string tToken = tArrParam[2];                       // token
		string tAccountName = tArrParam[0];
		string tUid = tArrParam[1];                         // uid
		string tPhoneNumber = tArrParam[3];                 // phone_num

		/////////////////////////////////////////////////////////
		// 登录游戏服务器
		GameMsg_C2S_Login LoginMsg = new GameMsg_C2S_Login ();
		LoginMsg.m_nPID = (int)(LoginPlatform.TONGBUTUI_Platform);
		LoginMsg.m_nPUID = tUid;
		LoginMsg.m_strToken = tToken;                       //第三方平台token(Java生成独立token，发给Client，Client通过这个token和包名，去服务器验证)
		LoginMsg.m_strAccountName = tAccountName;
		LoginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");
		LoginMsg.m_phoneNumber = tPhoneNumber;

		_SendLoginMsg(LoginMsg);
	}

	//-----------PPW极限竞速
	private void OnMessagePPW(string strParam)
	{
		m_bHasResponse = true;
		ThirdPlatformFlag.s_bSwitchPlayer = false;

		//按&符号拆分字符串（如果Param参数内带有&，C#转java正则时需要用“\\&”，java用“\&”）
		if (string.IsNullOrEmpty(strParam))
		{
			return;
		}
		string[] tArrParam = Regex.Split(strParam, "&@&");
		// Three fields in account, token, phone order. No PUID is assigned, so the message's
		// initial value goes to ThirdPlatformFlag.s_PUID.
		string tToken = tArrParam[1];                       // token
		string tAccountName = tArrParam[0];
		string tPhoneNumber = tArrParam[2];                 // phone_num

		/////////////////////////////////////////////////////////
		// 登录游戏服务器
		GameMsg_C2S_Login LoginMsg = new GameMsg_C2S_Login ();
		LoginMsg.m_nPID = (int)(LoginPlatform.PPW_Platform);
		LoginMsg.m_strToken = tToken;                       //第三方平台token(Java生成独立token，发给Client，Client通过这个token和包名，去服务器验证)
		LoginMsg.m_strAccountName = tAccountName;
		LoginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");
		LoginMsg.m_phoneNumber = tPhoneNumber;

		_SendLoginMsg(LoginMsg);
	}

	//--------------------爱思---------------
	private void OnMessageAisi(string strParam)
	{
		m_bHasResponse = true;
		ThirdPlatformFlag.s_bSwitchPlayer = false;

		if (string.IsNullOrEmpty(strParam))
		{
			return;
		}
		// As in the other unsplit handler, the whole non-empty payload is sent as the token, with
		// the PUID and account left empty.
		string tToken = strParam;                       // token

		/////////////////////////////////////////////////////////
		// 登录游戏服务器
		GameMsg_C2S_Login LoginMsg = new GameMsg_C2S_Login ();
		LoginMsg.m_nPID = (int)(LoginPlatform.AISI_Platform);
		LoginMsg.m_nPUID = string.Empty;
		LoginMsg.m_strToken = tToken;                       //第三方平台token(Java生成独立token，发给Client，Client通过这个token和包名，去服务器验证)
		LoginMsg.m_strAccountName = string.Empty;
		LoginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");

		_SendLoginMsg(LoginMsg);
	}

	//---------YY游戏
	private void OnMessageYYGame(string strParam)
	{
		m_bHasResponse = true;
		ThirdPlatformFlag.s_bSwitchPlayer = false;

		//按&符号拆分字符串（如果Param参数内带有&，C#转java正则时需要用“\\&”，java用“\&”）
		if (string.IsNullOrEmpty(strParam))
		{
			return;
		}
		// Three fields: uid, account, phone. No token is assigned, so m_strToken keeps the value
		// GameMsg_C2S_Login starts with.
		string[] tArrParam = Regex.Split(strParam, "&@&");
		string tUid = tArrParam[0];
		string tAccountName = tArrParam[1];                 // tAccountName
		string tPhoneNumber = tArrParam[2];                 // phone_num

		/////////////////////////////////////////////////////////
		// 登录游戏服务器
		GameMsg_C2S_Login LoginMsg = new GameMsg_C2S_Login ();
		LoginMsg.m_nPID = (int)(LoginPlatform.YYGAME_Platform);
		LoginMsg.m_nPUID = tUid;
		LoginMsg.m_strAccountName = tAccountName;           //当前登录帐号，一般就是我们用户的userid
		LoginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");
		LoginMsg.m_phoneNumber = tPhoneNumber;

		_SendLoginMsg(LoginMsg);
	}

	//-----------------------------------------------------
	//消息回应
	//-----------------------------------------------------
	private void OnRoleLoginRes(GameMsgBase msg)
    {
        // The cast is direct because this processor is registered only for
        // MSG_ACCOUNT_LoginResult; any other message type would throw InvalidCastException here.
        GameMsg_LoginResult pMsg = (GameMsg_LoginResult)msg;

        // Any non-zero nResult counts as failure, and a zero result does nothing in this handler.
        // m_strError is used as a SystemTips key, not as the text shown.
        if (pMsg.nResult != 0)
        {
            //服务器验证账户失败，退出程序
			string strParamContent = SystemTips.GetTipsContent(pMsg.m_strError);
            GameExitControl.ShowYesBox(strParamContent, null);

			// Game_LoadResEnd is broadcast with true only on this failure path, right after the
			// exit box is shown.
			Messenger<bool>.Broadcast ("Game_LoadResEnd", true);
        }
    }

    private void OnRequireRole(GameMsgBase msg)
    {
        // The coroutine runs on MainGame.maingame, not on this component. Unity ties a coroutine's
        // life to the behaviour that started it, so this one keeps running even if this object is
        // disabled or destroyed during the scene change.
        MainGame.maingame.StartCoroutine(OnShowCreateRoleUI());
    }

    /// <summary>
    /// Drives each step's IEnumerator by hand: every MoveNext advances the inner routine once, then
    /// this routine waits one frame. Values the inner routines yield are dropped, not waited on.
    /// The steps run strictly in order: switching screen, client resources, UI teardown, world
    /// scene, create-role UI, then hiding the switching screen.
    /// </summary>
    IEnumerator OnShowCreateRoleUI()
    {
        //切换界面
        IEnumerator itor = SwitchingControl.ShowSwitching();

        while (itor.MoveNext())
        {
            yield return null;
        }
        itor = null;

        //重新添加公共资源库
        itor = MainGame.LoadClientResource();
        // Client resources are loaded only after the switching screen's routine has finished, so
        // the reload happens behind it.
        while (itor.MoveNext())
        {
            yield return null;
        }
        itor = null;


        //销毁其它界面
        UIMgr.DestoryAllUI();

        //加载场景
        itor = SceneLoader.LoadStageScene("world_2015");
        // The scene load starts only after the existing UI has been destroyed and the client
        // resources have been reloaded.
        while (itor.MoveNext())
        {
            yield return null;
        }
        itor = null;

        //创建角色
        itor = UIMgr.ShowUIAsync(UIFlag.UI_CreateRole, null);
        // The switching screen stays up until the create-role UI's ShowUIAsync routine has run to
        // its end.
        while (itor.MoveNext())
        {
            yield return null;
        }
        itor = null;


        //隐藏切换界面
        SwitchingControl.HideSwitching();
        yield break;
    }

    //由第三方平台推送来进行登录
    void OnLoginGame()
    {
        // Does nothing until some handler has cached a message. Otherwise the same object, with
        // its original token, is sent again, and s_PUID is restored from it first. Unlike
        // _SendLoginMsg, this path leaves m_fLeftTime unchanged and does not broadcast
        // Third_LoginSuc.
        if (m_LoginMsg != null)
        {
            ThirdPlatformFlag.s_PUID = m_LoginMsg.m_nPUID;
            MainLogic.SendMsg(m_LoginMsg);
            MsgWaitControl.StartWaiting(GameMsgType.MSG_ACCOUNT_LoginResult);

        }
    }

}

/*
 * MainLogic is a single persistent behaviour that owns the server connection. Every frame it
 * handles Escape, processes all queued incoming messages, flushes outgoing ones, and then advances
 * many countdown and elapsed-time values held in static data classes. Other code sends through the
 * static SendMsg, which reaches the connection through the s_MainLogic instance set in Awake.
 * BackToWorld and PrepareLogin are coroutines that swap scenes and UI behind the switching screen
 * by stepping nested enumerators one frame at a time.
 */
using System.Collections;

using UnityEngine;

public partial class MainLogic : NetMonoBehaviour
{
	public static ProcGuide ProcGuideStep { get; set; }
	public static bool FirstEnterWorld { get; set; }
	public static bool FirstEnterMall { get; set; }
	public static bool FirstOpenPersonalBoard { get; set; }
	public static bool UnCreateRoleFlag { get; set; }

	#region
	#region staticfield
	/// <summary>
	/// Assigned only in Awake. IsConnected, SendMsg and ReconnectLogin dereference it without a
	/// null check, so they must not run before Awake.
	/// </summary>
	private static MainLogic s_MainLogic = null;

	#endregion

	#region internalfield
    [SerializeField]
    private GameObject m_LoginUIObject;
	/// <summary>
	/// Created at field initialisation, so it exists before Awake calls InitServerConnect on it.
	/// </summary>
	ServerConnect m_NetConn = new ServerConnect();
	/// <summary>
	/// Holds the most recent login or enter-world message that SendMsg set aside while it started a
	/// connection; a later call while still disconnected overwrites it.
	/// </summary>
	GameMsgBase m_LoginMsg;
	bool hasRecMallData = false;
    bool hasRecBlackData = false;
    bool hasRecMyDanceGroupData = false;

    /// <summary>
    /// Seconds accumulated since the last location report; reset to zero each time it passes
    /// StaticData.SysMgr.m_nUpdateLBSPosInterval.
    /// </summary>
    private float mUpdateLBSPosInterval = 0f;
	#endregion

	#region publicmethod
	public MainLogic()
	{
		return;
	}

	public static bool IsConnected
	{
		get
		{
			if (s_MainLogic.m_NetConn != null)
			{
				return s_MainLogic.m_NetConn.IsConnected;
			}
			return false;
		}
	}
	#endregion

	#region internalmethod
	/// <summary>
	/// DontDestroyOnLoad keeps the connection and the singleton alive across the scene loads that
	/// BackToWorld performs.
	/// </summary>
	void Awake()
	{
		s_MainLogic = this;

		DontDestroyOnLoad(this.gameObject);
		//-- init networkconnect
		m_NetConn.InitServerConnect();

		//-- register net message procedure
		_RegNetMsg();
	}

	void Update()
	{
		// Escape is ignored until MainGame reports the required resources are initialised.
		if( ( Input.GetKeyDown(KeyCode.Escape) ) && ( MainGame.maingame.AlreadyInitRequiredRes ) )
		{
			OnPressEsc();
		}

        if (m_NetConn != null)
        {
            GameMsgBase tmpMsg = null;
            // Loops until GetMessage returns null, so every message queued so far is handled in
            // this single frame.
            while ((tmpMsg = m_NetConn.GetMessage()) != null)
            {
                OnProcessMsg(tmpMsg);
            }
        }

		m_NetConn.TrySendMsg();

        #region update time eggs data
        // Stops at zero or below but is not clamped, so it can end slightly negative: 0.01 left
        // minus a 0.016 frame gives -0.006.
        if (AllActivityData.m_OnLineTimeInfo.m_CurTimeRemain > 0f)
        {
            AllActivityData.m_OnLineTimeInfo.m_CurTimeRemain -= Time.deltaTime;
        }
        #endregion

        #region update my group database
        {
            // Only one value advances per frame. If the last dismiss time is not greater than the
            // last cancel time, the dismiss time grows while under 604800 seconds; otherwise the
            // cancel time grows while under 86400 seconds. The check comes before the add, so
            // either value can pass its cap by one frame's delta.
            if ((MyDanceGroupData.m_MyGroupInfo.m_nLastDismissTime <= MyDanceGroupData.m_MyGroupInfo.m_nLastCancelDismissTime))
            {
                if (MyDanceGroupData.m_MyGroupInfo.m_nLastDismissTime < 604800f)
                {
                    MyDanceGroupData.m_MyGroupInfo.m_nLastDismissTime += Time.deltaTime;
                }
            }
            else
            {
                if (MyDanceGroupData.m_MyGroupInfo.m_nLastCancelDismissTime < 86400f)
                {
                    MyDanceGroupData.m_MyGroupInfo.m_nLastCancelDismissTime += Time.deltaTime;
                }
            }
        }
        #endregion

        #region my wedding
        if (MyWeddingRoomData.m_WeddingRoomId > 0)
        {
            if (MyWeddingRoomData.m_WeddingTimeRemain > 0f)
            {
                MyWeddingRoomData.m_WeddingTimeRemain -= Time.deltaTime;
            }
        }
        #endregion

        #region my studio
        {
            if ((StudioData.m_StudioTimeRemain > 0f) &&
                (StudioData.m_StudioId > 0))
            {
                StudioData.m_StudioTimeRemain -= Time.deltaTime;
            }
        }
        #endregion

        if (FestivalData.m_XmasActivityTime > 0.0f)
        {
            FestivalData.m_XmasActivityTime -= Time.deltaTime;
            if (FestivalData.m_XmasActivityTime < 0.0f)
            {
                FestivalData.m_XmasActivityTime = 0.0f;
            }
        }

        #region 乐园背包新年祈福持续时间
        {
            // Keys 1, 3 and 4 each assume a specific parameter type. A different object stored
            // under one of these keys makes the cast throw InvalidCastException.
            if (AmusementData.m_EventDic.ContainsKey(1))
            {
                AmusementEventParam_MerryGoRound tmpParam = (AmusementEventParam_MerryGoRound)AmusementData.m_EventDic[1];
                tmpParam.m_Duration += Time.deltaTime;
            }
        }
        #endregion

        #region 乐园背包推波斯秋持续时间
        {
            if (AmusementData.m_EventDic.ContainsKey(3))
            {
                AmusementEventParam_PushSwing tmpParam = (AmusementEventParam_PushSwing)AmusementData.m_EventDic[3];
                tmpParam.m_Duration += Time.deltaTime;
            }
        }
        #endregion

        #region 海底大冒险持续时间
        {
            if (AmusementData.m_EventDic.ContainsKey(4))
            {
                AmusementEventParam_UnderseaBoat tmpParam = (AmusementEventParam_UnderseaBoat)AmusementData.m_EventDic[4];
                tmpParam.m_Duration += Time.deltaTime;
            }
        }
        #endregion

        TimeEggData.Update(Time.deltaTime);

        #region LobbyInfo
        {
            // On the frame the countdown drops below zero, it is clamped, the lobby is closed, and
            // the world scene's constellation building effect is refreshed once. ShowTime still
            // runs on that closing frame.
            if (ConstellationLobbyData.IsOpen &&
                ConstellationLobbyData.LeftOpenTime > 0f)
            {
                ConstellationLobbyData.LeftOpenTime -= Time.deltaTime;

                if (ConstellationLobbyData.LeftOpenTime < 0f)
                {
                    ConstellationLobbyData.LeftOpenTime = 0f;
                    ConstellationLobbyData.IsOpen = false;

                    if (CSceneBehaviour.Current != null)
                    {
                        WorldScene worldScenecomponent = CSceneBehaviour.Current.gameObject.GetComponent<WorldScene>();
                        if (worldScenecomponent != null)
                        {
                            worldScenecomponent.SetConstellationBuildEffect();
                        }
                    }
                }

                if (ConstellationUI_Control.ConstellationControl != null)
                {
                    ConstellationUI_Control.ConstellationControl.ShowTime();
                }
            }
        }
        #endregion

        #region LBS
        // Runs only when the LBS function switch exists and is on, and player setting 2 is present
        // and nonzero. With an interval of 30, a report is sent on the first frame the accumulator
        // exceeds 30.
        if (StaticData.SysMgr.m_functionSwitchDic.ContainsKey(FunctionType.EFT_LBS)
            && StaticData.SysMgr.m_functionSwitchDic[FunctionType.EFT_LBS]
            && PlayerSetting.m_SomePlayerSetting.ContainsKey(2)
            && PlayerSetting.m_SomePlayerSetting[2] != 0)
        {
            mUpdateLBSPosInterval += Time.deltaTime;

            if (mUpdateLBSPosInterval > StaticData.SysMgr.m_nUpdateLBSPosInterval)
            {
                mUpdateLBSPosInterval = 0f;

                string tmpPosition = GetMainPlayerPosition();
                OnUpdateLocation(tmpPosition);
            }
        }

        if(LanternData.m_CrystalCountdown > 0)
        {
            LanternData.m_CrystalCountdown -= Time.deltaTime;
            if (LanternData.m_CrystalCountdown < 0f)
            {
                LanternData.m_CrystalCountdown = 0f;
            }
        }
        #endregion

        #region 星座席位
        // In room type 2, once preparation is ready: with more than one player it waits until
        // every non-null player has a created body, then plays the scene animation once. With one
        // or fewer players the wait timer counts down instead. When it expires, the timer is reset
        // to 60 for the next entry and the switching screen is hidden without the animation.
        if(AmusementData.m_RoomType == 2
            && AmusementData.m_ReadyPrepareRoom
            && AmusementData.m_ConstellationFirstEnter)
        {
            if(AmusementData.m_PlayerList.Count > 1)
            {
                bool tmpReadyDress = true;
                foreach(NewPlayer tmpPlayer in AmusementData.m_PlayerList)
                {
                    if (tmpPlayer != null
                        && tmpPlayer.BodyCreated == false)
                    {
                        tmpReadyDress = false;
                        break;
                    }
                }

                if(tmpReadyDress)
                {
                    AmusementData.PlaySceneAni();
                    AmusementData.m_ConstellationFirstEnter = false;
                }
            }
            else
            {
                AmusementData.m_ConstellationWaitPlayerTime -= Time.deltaTime;
                if (AmusementData.m_ConstellationWaitPlayerTime < 0f)
                {
                    AmusementData.m_ConstellationWaitPlayerTime = 60f;
                    AmusementData.m_ConstellationFirstEnter = false;
                    SwitchingControl.HideSwitching();
                }
            }
        }
        #endregion

        CoolDownData.Update(Time.deltaTime);
    }

	/// <summary>
	/// While connected the message is handed straight to the connection. While disconnected, only
	/// login and enter-world messages start a connection and are kept in m_LoginMsg; any other type
	/// is dropped.
	/// </summary>
	public static void SendMsg(GameMsgBase msg)
	{
		if (s_MainLogic.m_NetConn != null)
		{
			if (s_MainLogic.m_NetConn.IsConnected) {
				s_MainLogic.m_NetConn.SendMessage(msg);
			} else {
				if (msg.getMsgType () == (short)GameMsgType.EMSG_LOGIN
                    || msg.getMsgType() == (short)GameMsgType.EMSG_ENTER_WORLD)
					{
					s_MainLogic.m_NetConn.Connect(ServerSetting.ServerIP, ServerSetting.ServerPort);
					s_MainLogic.m_LoginMsg = msg;
				}
			}
		}
	}

	/// <summary>
	/// Each nested enumerator is advanced with MoveNext, and the coroutine yields null after each
	/// step. A nested yield value such as a wait object is therefore ignored, and every nested step
	/// takes exactly one frame.
	/// </summary>
	public static IEnumerator BackToWorld(UIFlag flag,BackToWorldData data)
	{
		// data must be non-null, and its tips string must be non-null because its Length is read
		// later.
		string backTips = data.m_strTips;

		{
			IEnumerator itor = SwitchingControl.ShowSwitching();
			while (itor.MoveNext())
			{
				yield return null;
			}
		}

		UIMgr.DestoryAllUI();

        #region clear resources
        {
            AnimationLoader.ClearRoomSceneAnimation();
            AnimationLoader.ClearStageSceneAnimation();
            AnimationLoader.ClearGuideSceneAnimation();
            AnimationLoader.ClearWeddingOutSceneAnimation();
			AnimationLoader.ClearStudioSceneAnimation();
        }
        #endregion

		IEnumerator itor2 = SceneLoader.LoadStageScene("world_2015");
		while (itor2.MoveNext()) {
			yield return null;
		}

		// If no scene is current after loading, the WorldScene setup is skipped, but the tips and
		// HideSwitching still run. SendMessage with RequireReceiver reports an error if nothing
		// handles PlayerEnterScene.
		if (CSceneBehaviour.Current != null) {
			WorldScene tmpScene = CSceneBehaviour.Current.gameObject.AddComponent<WorldScene>();
			tmpScene.gameObject.SendMessage("PlayerEnterScene", true, SendMessageOptions.RequireReceiver);
			itor2 = tmpScene.InBuilding (flag);
			while (itor2.MoveNext()) {
				yield return null;
			}
		}

		#region if found player tips
		// Non-empty tips with a positive role id open the room-kick UI, filled with that role's
		// details. Otherwise the tips string is resolved through SystemTips and shown in an OK
		// box.
		if( backTips.Length>0 )
		{
            if (data.m_nRoleID > 0)
            {
                RoomKickData tmpData = new RoomKickData();
                tmpData.m_nRoleID = data.m_nRoleID;
                tmpData.m_strRoleName = data.m_strRoleName;
                tmpData.m_bIsVIP = data.m_bIsVIP;
                tmpData.m_nVIPLevel = data.m_nVIPLevel;

                itor2 = UIMgr.ShowUIAsync(UIFlag.UI_RoomKick, tmpData);

                while (itor2.MoveNext())
                {
                    yield return null;
                }
            }
			else
			{
			    TipsBoxControl.ShowOKTipsBox( SystemTips.GetTipsContent( backTips ), null ); 
            }
		}
		#endregion
		SwitchingControl.HideSwitching();
	}

	/// <summary>
	/// Clones the serialized login UI prefab and applies the game font to it. Nothing happens when
	/// no prefab is assigned.
	/// </summary>
	private void ReconnectLogin()
	{
		if (s_MainLogic.m_LoginUIObject != null)
		{
			GameObject _login = (GameObject)Instantiate(s_MainLogic.m_LoginUIObject);
			GlobalFunc.SetFont(_login);
		}
	}

	public static IEnumerator PrepareLogin()
	{
		{
			IEnumerator itor = SwitchingControl.ShowSwitching();
			while (itor.MoveNext())
			{
				yield return null;
			}
		}

		UIMgr.DestoryAllUI();

		// The Internal platform loads UI resources and common UI, then shows the built-in login.
		// Every other platform instead creates a GameObject that hosts ThirdLoginControl.
		if (GlobalValue.s_Platform == Platform_Type.Internal)
		{
			{
				IEnumerator itor = MainGame.LoadUIResource();
				while (itor.MoveNext())
				{
					yield return null;
				}
			}

			{
				IEnumerator itor = MainGame.LoadCommonUI();
				while (itor.MoveNext())
				{
					yield return null;
				}
			}

			{
				IEnumerator itor = UIMgr.ShowUIAsync(UIFlag.UI_OwnLogin, null);
				while (itor.MoveNext())
				{
					yield return null;
				}
			}
		}
		else
		{
			new GameObject("UI_ThirdLogin").AddComponent<ThirdLoginControl>();
        }

		#region 如果是越南平台,并且是切换账号
		if( ThirdPlatformFlag.s_bSwitchPlayer_VN ){
			GlobalFunc.SendPlatformUnityMsg(6);
		}
		#endregion

		SwitchingControl.HideSwitching();
	}

	public static void AddChatHint(ChatChannel nChannelID, string strContent)
	{
		AddChatHint(nChannelID, strContent, 0);
	}

	/// <summary>
	/// Builds a server-to-client chat message locally and adds it to ChatData as if it had been
	/// received. It then refreshes the main and small chat windows, but only those that currently
	/// exist.
	/// </summary>
	public static void AddChatHint(ChatChannel nChannelID, string strContent, byte nExtraType)
	{
		GameMsg_S2C_Chat tmpChat = new GameMsg_S2C_Chat();
		tmpChat.m_nChannel = (byte)nChannelID;
		tmpChat.m_strText = strContent;
		tmpChat.m_nExtraType = nExtraType;

		ChatData.AddChat( tmpChat );
		
		
		if( ChatUI_Ctrl.Singletion!=null )
		{
			ChatUI_Ctrl.Singletion.ShowChatContent();
		}
		
		if(ChatUI_HSCtrl.m_Singletion!=null)
		{
			ChatUI_HSCtrl.m_Singletion.smallChatRecord.RefreshSmallWindowList();
		}
	}

    public static void ReportProcGuideStep()
    {
        GameMsg_C2S_CompleteProcGuide tmpReportMsg = new GameMsg_C2S_CompleteProcGuide();
        // The step value is narrowed to a byte for the wire message.
        tmpReportMsg.m_nProcGuideStep = (byte)ProcGuideStep;
        SendMsg(tmpReportMsg);
    }

    #region shareal
    /// <summary>
    /// An empty or null path logs a warning and returns. Otherwise a Java object of the named class
    /// is created and its sharePhoto method is called with all four strings. The using block
    /// disposes the Java reference afterwards.
    /// </summary>
    public static void SharePhoto(string filePath, string shareContent, string platform, string shareuiFlag = "0")
    {
        if (string.IsNullOrEmpty(filePath))
        {
            Debug.LogWarning("Share other photo path is null.Please check it.");
            return;
        }

        using (AndroidJavaObject obj = new AndroidJavaObject("com.ixlefen.share.IxlefenShareWeiBoInterface"))
        {
            obj.Call("sharePhoto", filePath, shareContent, platform, shareuiFlag);
        }
    }

    /// <summary>
    /// Same guard and Java call pattern as SharePhoto, but a different Java class is used and only
    /// the file path is passed.
    /// </summary>
    public static void SharePhotoToWeixin(string filePath)
    {
        if (string.IsNullOrEmpty(filePath))
        {
            Debug.LogWarning("Share weixin photo path is null.Please check it.");
            return;
        }

        using (AndroidJavaObject obj = new AndroidJavaObject("com.ixlefen.share.IxlefenShareInterface"))
        {
            obj.Call("sharePhoto", filePath);
        }
    }
    #endregion
	#endregion
	#endregion
}

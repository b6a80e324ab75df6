/*
 * Runs the constellation matching lobby window. It shows the remaining use count, a first-entry
 * block, the open-time countdown and, after a match, the question and match-success panels. Start
 * registers server message handlers for match failure, room creation failure, room entry failure
 * and match success. A static instance is set in OnAwake and cleared in OnDestroyEx so other code
 * can reach the window while it exists. Leaving sends a quit message, destroys the lobby data and
 * returns to the world.
 */
using UnityEngine;
/// <summary>
/// 功能名称：星座
/// </summary>

public class ConstellationUI_Control : UIWnd
{
	[SerializeField]
	private UILabel m_CountLabel;
    [SerializeField]
    private ConstellationUI_MatchSucUI m_MatchUI;
    [SerializeField]
    private UILabel m_MinuteLabel;
    [SerializeField]
    private UILabel m_SecondLabel;

    [SerializeField]
    private GameObject block;
    [SerializeField]
    private UILabel m_communicationLabel;
    [SerializeField]
    private QuestionController question;

    private static ConstellationUI_Control mInstance = null;

    /// <summary>
    /// Null when no window is awake.
    /// </summary>
    public static ConstellationUI_Control ConstellationControl
    {
        get
        {
            return mInstance;
        }
    }
    /// <summary>
    /// 窗口是否被初始化
    /// </summary>		
    private bool isInited = false;

    public override void OnShowWnd(WndData wndData)
    {
        // Each show starts with the match and question panels hidden and the waiting text; the
        // block appears only on first entry.
        m_MatchUI.gameObject.SetActive(false);
        question.gameObject.SetActive(false);
        m_communicationLabel.text = SystemTips.GetTipsContent("ConstellationMatch_Waiting");
        if (ConstellationLobbyData.FirstEnter)
        {
            block.SetActive(true);
        }
        else
            block.SetActive(false);

        // Shown as left/max, for example 3/5.
        m_CountLabel.text = ConstellationLobbyData.NLeftUseCount + "/" + ConstellationLobbyData.NMaxUseCount;
        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        m_MatchUI.ReleaseTexture();
        base.OnHideWnd();
    }

    public override void OnAwake()
    {
        mInstance = this;
        base.OnAwake();
    }

    public override void OnDestroyEx()
    {
        mInstance = null;
        base.OnDestroyEx();
    }

    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ConstellationMatchFail, OnMatchFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.SC_CREATE_ROOM_FAIL, OnCreateRoomFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.S2C_EnterAmusementRoomFail, OnEnterRoomFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ConstellationMatchSuc, OnConstellationMatchSuc);
	}

    public void ShowMatchSucUI()
    {
        m_MatchUI.gameObject.SetActive(true);
        // InitMatchData runs as a coroutine on this window, so it stops if the window's object is
        // deactivated.
        StartCoroutine(m_MatchUI.InitMatchData(ConstellationLobbyData.CMatchSucInfo));
    }

    public void HideBlockUI()
    {
        block.SetActive(false);
    }

    void OnMatchFail(GameMsgBase msg)
    {
        GameMsg_S2C_ConstellationMatchFail m = msg as GameMsg_S2C_ConstellationMatchFail;
        string content = string.Empty;
        // Closed and exceed-limit errors use the key with an _InLobby suffix, level-too-low fills
        // in ConstellationLobbyData.MinRoleLevel, and any other key is looked up as sent.
        if (m.m_strError == "ConstellationMatch_Closed")
        {
            content = SystemTips.GetTipsContent(m.m_strError + "_InLobby");
        }
        else if (m.m_strError == "ConstellationMatch_Level_Too_Low")
        {
            content = SystemTips.GetTipsContent(m.m_strError, new string[] { "", ConstellationLobbyData.MinRoleLevel.ToString() });
        }
        else if (m.m_strError == "ConstellationMatch_Exceed_Limit")
        {
            content = SystemTips.GetTipsContent(m.m_strError + "_InLobby");
        }
        else
            content = SystemTips.GetTipsContent(m.m_strError);
        // The message is shown only when a current scene exists.
        if (CSceneBehaviour.Current != null)
            CSceneBehaviour.Current.GetComponent<ConstellationScene>().ShowErrorTips(content);
    }

    void OnCreateRoomFail(GameMsgBase msg)
    {
        GameMsg_S2C_CreateRoomFail m = (GameMsg_S2C_CreateRoomFail)msg;
        TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(m.m_strError), null);
    }

    void OnConstellationMatchSuc(GameMsgBase msg)
    {
        question.gameObject.SetActive(true);
        // Opens the first question; questionInfos must hold at least one entry by this point.
        question.UpdatePanel(ConstellationLobbyData.questionInfos[0]);
    }

    void OnEnterChattingRoom()
    {
        GameMsg_C2S_EnterConstellationRoom msg = new GameMsg_C2S_EnterConstellationRoom();
        MainLogic.SendMsg(msg);
    }
    void OnClickBackBtn()
    {
        GameMsg_C2S_QuitConstellationLobby msg = new GameMsg_C2S_QuitConstellationLobby();
        MainLogic.SendMsg(msg);
        // Lobby data is destroyed after the quit message is sent. The return coroutine is hosted
        // on MainGame.maingame, so its lifetime does not depend on this window.
        ConstellationLobbyData.DestroyConstellationLobby();
        BackToWorldData toWorldData = new BackToWorldData();
        MainGame.maingame.StartCoroutine(MainLogic.BackToWorld(UIFlag.UI_World, toWorldData));
    }

    void OnEnterRoomFail(GameMsgBase msg)
    {
        GameMsg_S2C_EnterAmusementRoomFail m = (GameMsg_S2C_EnterAmusementRoomFail)msg;
        string content = SystemTips.GetTipsContent(m.m_strError);
        // Returning to the world happens only after the player confirms the box.
        TipsBoxControl.ShowOKTipsBox(content, BackToWorld);
    }

    /// <summary> 回到主世界 </summary>
    void BackToWorld()
    {
        // Acts only when a match had succeeded; the flag is cleared first so the exit runs once.
        if(ConstellationLobbyData.m_isMatchSuc)
        {
            ConstellationLobbyData.m_isMatchSuc = false;
            OnClickBackBtn();
        }
    }

    /// <summary>
    /// 显示剩余的时间
    /// </summary>
    public void ShowTime()
    {
        // The fraction is truncated before splitting. Example: 125.7 seconds shows 02 and 05.
        int time = (int)ConstellationLobbyData.LeftOpenTime;
        int minute = time / 60;
        int second = time % 60;
        m_MinuteLabel.text = minute.ToString("D2");
        m_SecondLabel.text = second.ToString("D2");
    }

    #region
    /// <summary> 首次进入匹配UI界面点击 </summary>
    void OnBlockClickEvent()
    {
        // Forwards the first-entry click to the current scene's ConstellationScene when both
        // exist.
        if (CSceneBehaviour.Current != null)
        {
            ConstellationScene constellationScene = CSceneBehaviour.Current.GetComponent<ConstellationScene>();

            if (constellationScene != null)
            {
                constellationScene.OnClickFirstEnterTip();
            }
        }
    }
    #endregion
}

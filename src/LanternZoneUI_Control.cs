/*
 * Runs the lantern zone window. On show it hides the stage detail panel and resets the lantern
 * info. When a LanternZoneWndParam is passed, it fills the zone name and stage pages, then picks a
 * follow-up from the entry type. RequestStageInfo asks the server either for the stage-end story
 * or for stage details, and starts a wait on the matching success and fail message types. The
 * replies arrive through the handlers registered in Start. Stage details open the
 * LanternZone_StageInfo panel, a story reply opens the story window, and a story failure falls
 * back to the detail request or to the star dust panel. State shared with the other stage classes
 * lives in static LanternData fields such as m_ChoosedStage and m_CurZoneInfo.
 */
using UnityEngine;

public class LanternZoneUI_Control : UIWnd
{
    [SerializeField] UILabel m_ZoneName;
    [SerializeField] LanternInfoUI_Control m_LanternInfo;
    [SerializeField] LanternZone_StageInfo m_StageInfo;
    [SerializeField] LanternZone_StagePageList m_StagePageList;

    private LanternZoneWndParam m_WndParam = null;
    public override void OnShowWnd(WndData wndData)
    {
        // The detail panel stays hidden until OnGetZoneStageInfo receives stage details from the
        // server.
        m_StageInfo.gameObject.SetActive(false);
        m_LanternInfo.InitLanternInfo();

        // With no extra data, the zone is not rebuilt and m_WndParam keeps whatever it held
        // before. Extra data of any other type makes the cast below throw InvalidCastException.
        if (wndData!=null && wndData.ExData!=null)
        {
            m_WndParam = (LanternZoneWndParam)wndData.ExData;
            InitZoneInfo();
        }
        
        base.OnShowWnd(wndData);
    }
    public override void OnHideWnd()
    {
        base.OnHideWnd();
    }
    void Start()
    {
        // Each success/fail pair registered here matches a StartWaiting call made in this file or
        // in LanternZone_StageInfo.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SendZoneStageInfo, OnGetZoneStageInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SendZoneStageInfoFail, OnGetZoneStageInfoFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestLanternStoryRes, OnGetLanternStory);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestLanternStoryFail, OnGetLanternStoryFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EnterStageFail, OnEnterStageFail);
    }
    public void OpenStarDust()
    {
        // DontRequireReceiver means nothing is raised if the lantern info object has no
        // OnClickDustBtn method.
        m_LanternInfo.SendMessage("OnClickDustBtn", SendMessageOptions.DontRequireReceiver);
    }
    public void RequestStageInfo()
    {
        // If the chosen stage has no brief info, nothing is sent. A stage with a story asks for
        // its StageEnd story first. Its details are requested later, either when the story window
        // reopens this one with the AfterStory entry type or from OnGetLanternStoryFail.
        LanternZoneStageBriefInfo info = LanternData.GetStageBriefInfoByIndex(LanternData.m_ChoosedStage);
        if (info != null)
        {
            if (info.m_HasStory)
            {
                GameMsg_C2S_RequestLanternStory msg = new GameMsg_C2S_RequestLanternStory();
                msg.m_StoryType = (byte)LanternStroyType.StageEnd;
                msg.m_ZoneID = LanternData.m_CurZoneInfo.m_ZoneIndex;
                msg.m_StageID = LanternData.m_ChoosedStage;
                MainLogic.SendMsg(msg);
                MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_RequestLanternStoryRes, GameMsgType.MSG_S2C_RequestLanternStoryFail);
            }
            else
            {
                GameMsg_C2S_RequestZoneStageInfo msg = new GameMsg_C2S_RequestZoneStageInfo();
                msg.m_StageIndex = LanternData.m_ChoosedStage;
                MainLogic.SendMsg(msg);
                MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_SendZoneStageInfo, GameMsgType.MSG_S2C_SendZoneStageInfoFail);
            }
        }
    }

    void InitZoneInfo()
    {
        m_ZoneName.text = LanternData.m_CurZoneInfo.m_ZoneName;
        // The pages must be built first, because ShowStageEffect reads the current page that
        // InitStagePageList sets.
        m_StagePageList.InitStagePageList(m_WndParam.m_CurStage, m_WndParam);
        // Win or lose replays the star effect and then moves on to m_NextStage. AfterStory selects
        // m_CurStage and requests its details. Normal opens star dust only when m_OpenDust is set.
        // Any other combination does nothing more.
        if (m_WndParam.m_EnterZoneType == (int)LanternEnterZoneType.StageWin
            || m_WndParam.m_EnterZoneType == (int)LanternEnterZoneType.StageLose)
        {
            m_StagePageList.ShowStageEffect(m_WndParam.m_StarCount, m_WndParam.m_CurStage, m_WndParam.m_NextStage, m_WndParam.m_AutoStart);
        }
        else if (m_WndParam.m_EnterZoneType == (int)LanternEnterZoneType.AfterStory)
        {
            LanternData.m_ChoosedStage = m_WndParam.m_CurStage;
            this.RequestStageInfo();
        }
        else if (m_WndParam.m_EnterZoneType == (int)LanternEnterZoneType.Normal
                && m_WndParam.m_OpenDust)
        {
            this.OpenStarDust();
        }
    }

    void OnClickReturnBtn()
    {
        // The building is left only when both a current scene and its LanternScene component
        // exist. The zone and stage data below are cleared in every case.
        if (CSceneBehaviour.Current != null)
        {
            LanternScene scene = CSceneBehaviour.Current.gameObject.GetComponent<LanternScene>();
            if (scene != null)
                scene.LeaveBuilding(this.UIID);
        }
        LanternData.m_CurStageInfo = null;
        LanternData.m_CurZoneInfo = null;
    }

    void OnGetZoneStageInfo(GameMsgBase msg)
    {
        // InitStageInfo reads LanternData.m_CurStageInfo, so that field must already hold the
        // stage when this reply is handled.
        m_StageInfo.gameObject.SetActive(true);
        m_StageInfo.InitStageInfo();
    }
    void OnGetZoneStageInfoFail(GameMsgBase msg)
    {
        GameMsg_S2C_SendZoneStageInfoFail errorMsg = (GameMsg_S2C_SendZoneStageInfoFail)msg;
        string text = SystemTips.GetTipsContent(errorMsg.m_strError);
        TipsBoxControl.ShowOKTipsBox(text, null);
    }
    void OnGetLanternStory(GameMsgBase msg)
    {
        // The nested LanternZoneWndParam tells this window how to reopen after the story. Current
        // and next stage are both the story's stage, so no star effect moves to another stage.
        GameMsg_S2C_RequestLanternStoryRes Msg = (GameMsg_S2C_RequestLanternStoryRes)msg;

        LanternStroyWndParam wndParam = new LanternStroyWndParam();
        wndParam.m_StroyType = Msg.m_StoryType;
        wndParam.m_ZoneID = Msg.m_ZoneID;
        wndParam.m_StageID = Msg.m_StageID;
        wndParam.m_UIFrom = this;

        LanternZoneWndParam Param = new LanternZoneWndParam();
        Param.m_CurStage = Msg.m_StageID;
        Param.m_NextStage = Msg.m_StageID;
        // StageEnd reopens with AfterStory and auto start, which requests the stage details.
        // StarDust reopens as Normal. Other story types leave the entry type at its default.
        if (Msg.m_StoryType == (byte)LanternStroyType.StageEnd)
        {
            Param.m_EnterZoneType = (int)LanternEnterZoneType.AfterStory;
            Param.m_AutoStart = true;
        }
        else if (Msg.m_StoryType == (byte)LanternStroyType.StarDust)
        {
            Param.m_EnterZoneType = (int)LanternEnterZoneType.Normal;
            Param.m_AutoStart = false;
        }

        wndParam.m_Param = Param;
        
        // This window's UIID is passed along with the param, and m_UIFrom points back here.
        UIMgr.ShowUISync(UIFlag.UI_LanternStory, wndParam, this.UIID);
    }
    void OnGetLanternStoryFail(GameMsgBase msg)
    {
        GameMsg_S2C_RequestLanternStoryFail Msg = (GameMsg_S2C_RequestLanternStoryFail)msg;
        Debug.Log(Msg.m_strError);

        // A failed StageEnd story falls back to the plain stage detail request, the same as the
        // no-story path in RequestStageInfo. A failed StarDust story clears m_StarDustStroy and
        // opens the dust panel directly.
        if (Msg.m_StoryType == (byte)LanternStroyType.StageEnd)
        {
            GameMsg_C2S_RequestZoneStageInfo msg2 = new GameMsg_C2S_RequestZoneStageInfo();
            msg2.m_StageIndex = LanternData.m_ChoosedStage;
            MainLogic.SendMsg(msg2);
            MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_SendZoneStageInfo, GameMsgType.MSG_S2C_SendZoneStageInfoFail);
        }
        else if (Msg.m_StoryType == (byte)LanternStroyType.StarDust)
        {
            LanternData.m_StarDustStroy = false;
            this.OpenStarDust();
        }
    }
    void OnEnterStageFail(GameMsgBase msg)
    {
        GameMsg_S2C_EnterStageFail errorMsg = (GameMsg_S2C_EnterStageFail)msg;
        // An InMatching error shows no tip box; every other error type shows its text.
        if (errorMsg.m_ErrorType != (int)ServerErrorType.InMatching)
        {
            string text = SystemTips.GetTipsContent(errorMsg.m_strError);
            TipsBoxControl.ShowOKTipsBox(text, null);
        }
    }
}

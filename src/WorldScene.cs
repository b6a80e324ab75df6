/*
 * Runs the world map scene and turns building clicks into screen switches. SwitchInfo only carries
 * a from/to pair of UI flags for SwitchBuilding. On Awake, WorldScene takes the camera, stand
 * positions and world FSM from the sibling CSceneBehaviour, and on Start it sets the building
 * titles and effects. The mOpen flag gates entry: EnterBuilding works only while it is true and
 * the enter coroutines clear it at once. LeaveBuilding works only while it is false, and GoBack
 * sets it again after the world UI has been shown.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 进入UI_World时需要选择场景参数的信息
/// 其中SwitchInfo.To和SwitchInfo.From重复定义
/// 其属性仅用于SwitchBuilding方法，UIMgr专用，请使用者勿使用到其它WorldScene等
/// </summary>
public class SwitchInfo
{
    UIFlag m_SwitchFrom;
    UIFlag m_SwitchTo;
    public SwitchInfo(UIFlag switchFrom, UIFlag switchTo)
    {
        m_SwitchFrom = switchFrom;
        m_SwitchTo = switchTo;
    }

    public UIFlag From
    {
        get { return m_SwitchFrom; }
    }

    public UIFlag To
    {
        get { return m_SwitchTo; }
    }
}

public class WorldScene : MonoBehaviour
{
    private CSceneCamera m_SceneCamera;
    private Transform[] m_CameraPos;
    private PlayMakerFSM m_FSM;
    /// <summary>
    /// True while the world map accepts building entry.
    /// </summary>
    private bool mOpen = true;
    
    private void Awake()
    {
        CSceneBehaviour sceneBehaviour = GetComponent<CSceneBehaviour>();
        m_SceneCamera = sceneBehaviour.CameraControl;
        // Uses the first stand-position set; element 8 is the object toggled for the constellation
        // building.
        m_CameraPos = sceneBehaviour.StandPlayerPosition[0].m_PlayerPosition;
        m_FSM = sceneBehaviour.WorldSceneFSM;

        // Sets the game's vertical sync to the idle value while the world scene is loaded.
        MainGame.maingame.VSyncCount = GlobalValue.s_IdleVSync;
    }

    private void Start()
    {
        SetConstellationBuildEffect();
        SetWorldMapSpecialEffect();
        SetBuildingName();
    }

    /// <summary>
    /// 设置世界场景的特效是否可见
    /// </summary>
    public void SetWorldMapSpecialEffect()
    {
        // The bloom component is looked up by its type name and enabled according to the player's
        // setting.
        Behaviour bloom = m_FSM.gameObject.GetComponent("MobileBloom") as Behaviour;
        bloom.enabled = PlayerSetting.ShowWorldMapSpecialEffect;
    }

    /// <summary>
    /// 设置各个建筑的标题文本
    /// </summary>
    private void SetBuildingName()
    {
        GameObject buildTitle = GameObject.Find("World_Build_Title");
        if (buildTitle != null)
        {
            GlobalFunc.SetFont(buildTitle);
        }

        if (m_FSM != null)
        {
            // 'b' plus a number string concatenates to names b1 to b11, so FSM string b1 gets the
            // tip World_Build_Title_b1, and so on, before the "setbuilding" event is sent.
            for (int i = 1; i < 12; i++)
            {
                m_FSM.FsmVariables.FindFsmString('b' + i.ToString()).Value = SystemTips.GetTipsContent("World_Build_Title_b" + i);
            }
            m_FSM.SendEvent("setbuilding");
        }
        else
        {
            Debug.LogError("World_Build_Title FSM can not be null");
        }
    }

    public void SetConstellationBuildEffect()
    {
        // Shows the element-8 object only while the constellation lobby is open.
        if (m_CameraPos[8] != null)
        {
            m_CameraPos[8].gameObject.SetActive(ConstellationLobbyData.IsOpen);
        }
    }

    public void EnterBuilding(UIFlag goID)
    {
        if (mOpen)
        {
            StartCoroutine(EnterGracefully(goID));
        }
    }

    public void LeaveBuilding(UIFlag fromID)
    {
        if (!mOpen)
        { 
            StartCoroutine(GoBack(fromID));
        }
    }

    public void SwitchBuilding(SwitchInfo switchInfo)
    {
        // Unlike EnterBuilding, this ignores mOpen.
        StartCoroutine(EnterViolently(switchInfo.From, switchInfo.To));
    }

    /// <summary>
    /// Any screen other than the world blocks further building clicks; None changes nothing.
    /// </summary>
    public IEnumerator InBuilding(UIFlag uiGo)
    {
        // The target UI is shown without hiding the current one first.
        if (uiGo != UIFlag.None)
        {
            if (uiGo == UIFlag.UI_World)
            {
                mOpen = true;
            }
            else
            {
                mOpen = false;
            }
            IEnumerator itor = UIMgr.ShowUIAsync(uiGo);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
    }

    private void OnShopClick()
    {
        EnterBuilding(UIFlag.UI_Mall);
    }

    private void OnHallClick()
    {
        // Advances the guide step before entering the lobby when the guide is waiting at that
        // step.
        if (MainLogic.ProcGuideStep == ProcGuide.World_ToEnterLobby)
        {
            MainLogic.ProcGuideStep = ProcGuide.Lobby_ToCreateRoom;
            MainLogic.ReportProcGuideStep();
        }
        EnterBuilding(UIFlag.UI_Lobby);
    }

    private void OnNoticeClick()
    {
        EnterBuilding(UIFlag.UI_Activity);
    }

    private void OnFirmClick()
    {
        EnterBuilding(UIFlag.UI_DanceGroupHall);
    }

    private void OnWeddingClick()
    {
        if (StaticData.SysMgr.m_OpenWedding)
        {
            EnterBuilding(UIFlag.UI_WeddingHall);
        }
        else
        {
            string tips = SystemTips.GetTipsContent("Wedding_NotOpen");
            TipsBoxControl.ShowOKTipsBox(tips, null);
        }
    }

    private void OnXmasTreeClick()
    {
        EnterBuilding(UIFlag.UI_Festival);
    }

    private void OnStudioClick()
    {
        // The studio opens only when the activity time is exactly 0; any other value shows the
        // no-activity tip.
        if (StaticData.SysMgr.m_StudioActivityTime == 0)
        {
            EnterBuilding(UIFlag.UI_Studio_Create);
        }
        else
        {
            TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("Studio_NoActivity"), null);
        }
    }

    private void OnAmusementClick()
    {
        EnterBuilding(UIFlag.UI_AmusementHall);
    }

    private void OnXuliangClick()
    {
        // A time of 0 opens the screen, a negative time shows the finished tip, and a positive
        // time shows the not-started tip with that value formatted by GetTimeStr.
        if (FestivalData.m_XmasActivityTime == 0)
        {
            UIMgr.ShowUISync(UIFlag.UI_ActivityXuliang);
        }
        else
        {
            string tips = string.Empty;
            if (FestivalData.m_XmasActivityTime < 0)
            {
                tips = SystemTips.GetTipsContent("Festival_AlreadyFin");
            }
            else
            {
                tips = SystemTips.GetTipsContent("Festival_NotStart", string.Empty, FestivalData.GetTimeStr((int)FestivalData.m_XmasActivityTime));
            }
            TipsBoxControl.ShowOKTipsBox(tips, null);
        }
    }

    private void OnLivingRoomClick()
    {
        if (NewPlayer.MainPlayer != null)
        { 
            int mainRoleLevle = NewPlayer.MainPlayer.RoleAttr.Level;
            // The level check is inclusive: a level equal to the requirement may enter.
            if (StaticData.SysMgr.m_RequiredLevelToLive <= mainRoleLevle)
            {
                EnterBuilding(UIFlag.UI_LiveLobby);
            }
            else
            {
                TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(
                    "EnterLiveLobby_LevelTooLow", string.Empty,
                    StaticData.SysMgr.m_RequiredLevelToLive.ToString())
                    , null);
            }
        }
    }

    private void OnConstellationClick()
    {
        if (NewPlayer.MainPlayer != null)
        {
            // Only sends the enter request and waits for the success or fail reply; the screen
            // does not change here.
            if (NewPlayer.MainPlayer.RoleAttr.Level >= ConstellationLobbyData.MinRoleLevel)
            {
                GameMsg_C2S_EnterConstellationLobby opMsg = new GameMsg_C2S_EnterConstellationLobby();
                MainLogic.SendMsg(opMsg);
                MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_EnterConstellationLobbySuc, GameMsgType.MSG_S2C_EnterConstellationLobbyFail);
            }
            else
            {
                string lowLevTips = SystemTips.GetTipsContent("ConstellationMatch_Level_Too_Low", string.Empty, ConstellationLobbyData.MinRoleLevel.ToString());
                TipsBoxControl.ShowOKTipsBox(lowLevTips, null);
            }
        }
    }

    private void OnLanternClick()
    {
        if (StaticData.SysMgr.m_OpenLantern)
        {
            LanternData.ClearLanternData();
            // If the lantern data is already synced, the game switches straight to the lantern
            // world; otherwise it requests the base info with the phone OS and waits for the
            // result.
            if(LanternData.m_HasSync)
            {
                MainGame.maingame.StartCoroutine(MainLogic.SwitchToLanternWorld());
            }
            else
            {
                GameMsg_C2S_RequestLanternBaseInfo opMsg = new GameMsg_C2S_RequestLanternBaseInfo();
                opMsg.m_nPhoneOS = (byte)GlobalFunc.GetPhoneOS();
                MainLogic.SendMsg(opMsg);
                MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_GetLanternBaseInfoResult);
            }
        }
        else
        {
            string NotOpenTips = SystemTips.GetTipsContent("LanternNotOpen");
            TipsBoxControl.ShowOKTipsBox(NotOpenTips, null);
        }
    }

    // Called When Switching Scene.
    private void PlayerEnterScene(bool bNewStyle)
    {
        bool useNewPlayer = bNewStyle;
        // Called by SendMessage on a scene switch; the main player's style is set to World only
        // when bNewStyle is true.
        if (useNewPlayer && NewPlayer.MainPlayer != null)
        {
            NewPlayer.MainPlayer.CurrentStyle = PlayerStyleType.World;
        }
        
    }

    IEnumerator EnterGracefully(UIFlag uiGo)
    {
        // Cleared before the async show so repeated clicks while it runs cannot start a second
        // entry.
        mOpen = false;
        UIMgr.HideUI(UIFlag.UI_World);
        IEnumerator itor = null;
        itor = UIMgr.ShowUIAsync(uiGo, UIFlag.UI_World);
        while (itor.MoveNext())
        {
            yield return null;
        }
    }

    IEnumerator EnterViolently(UIFlag uiFrom, UIFlag uiGo)
    {
        mOpen = false;
        // Hides the given source screen instead of the world UI and passes it as the second
        // argument to ShowUIAsync.
        UIMgr.HideUI(uiFrom);
        IEnumerator itor = null;
        itor = UIMgr.ShowUIAsync(uiGo, uiFrom);
        while (itor.MoveNext())
        {
            yield return null;
        }
    }

    IEnumerator GoBack(UIFlag fromID)
    {
        UIMgr.HideUI(fromID);
        IEnumerator itor = null;
        itor = UIMgr.ShowUIAsync(UIFlag.UI_World);
        while (itor.MoveNext())
        {
            yield return null;
        }
        // Set back only after the world UI has finished showing, so building clicks during the
        // return are ignored.
        mOpen = true;
    }
}

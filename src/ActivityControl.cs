/*
 * Drives the activity window. Showing it asks the server for all activities. A success reply fills
 * the picture carousel and its dots, and either reply then requests announcements, whose reply
 * refills the scrolling brief list. Network handlers are registered once in Start, and each
 * request starts a MsgWaitControl wait on its pair of reply types. Button callbacks open the
 * activity center, the mall, recharge or the full announcement tab. Hiding the window releases
 * picture textures loaded for the carousel.
 */
using UnityEngine;

public class ActivityControl : UIWnd {
    [SerializeField] private AnnounTab annsTab;
    [SerializeField] private ActivityUI_BriefList m_BriefList;
    [SerializeField] private ActivityUI_PictureList m_PicList;
    [SerializeField] private ActivityUI_PictureSpotList m_SpotList;

    public override void OnShowWnd(WndData wndData) {
        base.OnShowWnd(wndData);
        // Runs on every show, so activity data and announcements are fetched again each time the
        // window opens.
        RequestActivity();
    }

    public override void OnHideWnd() {
        // Without the includeInactive flag this finds only active picture items; the loop below
        // also releases each hot activity's picture by name.
        ActivityUI_PictureItem[] itemList = m_PicList.GetComponentsInChildren<ActivityUI_PictureItem>();
        foreach (ActivityUI_PictureItem item in itemList) {
            item.ReleaseTex();
        }
        for (int i = 0; i < AllActivityData.m_HotActList.Count; i++) {
            UIWndLoader.ReleaseTexture(AllActivityData.m_HotActList[i].m_PictureName);
        }
        base.OnHideWnd();
    }

    private void Start() {
        RegisterNetProcessor();
    }

    private void RegisterNetProcessor() {
        // Both announcement reply types lead to the same brief list refresh.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateAnnouncement, OnGetNewAnnounce);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AnnoucementUpdated, OnGetOldAnnounce);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetFirstChargeRewardSuc, OnGetFirstReChargeGift);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetAllActivitiesInfoSuc, OnGetActiveDataSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetAllActivitiesInfoFail, OnGetActiveDataFail);
    }

    public void RequestAnnounce() {
        // Sends the locally held announcement version; either reply type awaited below ends the
        // wait.
        GameMsg_C2S_GetAnnouncement msg = new GameMsg_C2S_GetAnnouncement() {
            m_AnnounceVersion = AnnouncementData.AnnounceVersion
        };
        MainLogic.SendMsg(msg);
        MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_UpdateAnnouncement, GameMsgType.MSG_S2C_AnnoucementUpdated);
    }

    public void RequestActivity() {
        GameMsg_C2S_GetAllActivitiesInfo msg = new GameMsg_C2S_GetAllActivitiesInfo();
        MainLogic.SendMsg(msg);
        // The wait ends on either the success or the failure reply.
        MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_GetAllActivitiesInfoSuc, GameMsgType.MSG_S2C_GetAllActivitiesInfoFail);
    }

    private void OnGetNewAnnounce(GameMsgBase pMsgBase) {
        SetAnnounce();
    }
    private void OnGetOldAnnounce(GameMsgBase pMsgBase) {
        SetAnnounce();
    }

    private void OnGetFirstReChargeGift(GameMsgBase msg) {
        annsTab.FinishFirstRecharge();
    }

    private void OnGetActiveDataSuc(GameMsgBase msg) {
        SetActivePic();
        // Announcements are requested only after the activity reply arrives, so the two requests
        // run one after the other rather than together.
        RequestAnnounce();
    }

    private void OnGetActiveDataFail(GameMsgBase msg) {
        // The cast holds because this handler is registered only for the failure message type.
        GameMsg_S2C_GetAllActivitiesInfoFail data = (GameMsg_S2C_GetAllActivitiesInfoFail)msg;
        TipsBoxControl.ShowOKTipsBox(data.m_strError, null);
        // A failure still shows its error text and then goes on to fetch announcements.
        RequestAnnounce();
    }

    private void OnActivateAnns() {
        annsTab.gameObject.SetActive(true);
        annsTab.InitAnnounceList(0);
    }
    private void OnActivateGift() {
        ActCenWndParam param = new ActCenWndParam();
        param.m_UiId = UIID;
        // Takes the type of the first entry in m_AllActList; on an empty list this index throws.
        param.m_ActType = AllActivityData.m_AllActList[0].m_ActivityType;
        UIMgr.ShowUISync(UIFlag.UI_ActivityCenter, param);
    }
    #region 按钮
    private void OnClickReturn() {
        // Does nothing unless there is a current scene that carries a WorldScene component.
        if (CSceneBehaviour.Current != null) {
            WorldScene curretScene = CSceneBehaviour.Current.gameObject.GetComponent<WorldScene>();
            if (curretScene != null) {
                curretScene.LeaveBuilding(UIID);
            }
        }
    }

    private void OnClickMall() {
        if (CSceneBehaviour.Current != null) {
            WorldScene curretScene = CSceneBehaviour.Current.gameObject.GetComponent<WorldScene>();
            if (curretScene != null) {
                SwitchInfo pSwitchInfo = new SwitchInfo(UIFlag.UI_Activity, UIFlag.UI_Mall);
                curretScene.SwitchBuilding(pSwitchInfo);
            }
        }
    }
    private void OnClickRecharge() {
        // With charging closed, a tip is shown. With first recharge switched off, or with
        // HasFirstReCharge set on the player, recharge is requested directly. Otherwise the first
        // recharge window opens.
        if (StaticData.SysMgr.m_OpenCharge) {
            if (StaticData.SysMgr.m_FirstRechargeOpen) {
                if (NewPlayer.MainPlayer.RoleAttr.HasFirstReCharge) {
                    MainLogic.RequestRecharge();
                } else {
                    UIMgr.ShowUISync(UIFlag.UI_FirstRecharge, null);
                }
            } else {
                MainLogic.RequestRecharge();
            }
        } else {
            TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("Recharge_RechargeNotOpen"), null);
        }
    }
    #endregion
    #region 活动
    private void SetActivePic() {
        m_PicList.InitPictureList();
        m_SpotList.InitPicSpotList();
        // CheckSpot reads the carousel's index only after both lists have been rebuilt, so the
        // marked dot matches the rebuilt pictures.
        m_SpotList.CheckSpot(m_PicList.m_index);
    }
    #endregion
    #region 公告
    private void SetAnnounce() {
        m_BriefList.InitBriefList();
    }

    private void OnClickBrief(GameObject go) {
        if (go != null) {
            ActivityUI_BriefItem item = go.GetComponent<ActivityUI_BriefItem>();
            if (item != null) {
                annsTab.gameObject.SetActive(true);
                // Opens the announcement tab at the clicked brief's index, whereas OnActivateAnns
                // always opens it at 0.
                annsTab.InitAnnounceList(item.m_Info.m_nIndex);
                // Auto-scrolling of the brief list stops once a brief has been opened.
                m_BriefList.StopMoveBrief();
            }
        }
    }
    #endregion
    #region 活动内容
    private void OnClickPicture(byte type) {
        ActCenWndParam param = new ActCenWndParam();
        param.m_UiId = UIID;
        param.m_ActType = type;
        UIMgr.ShowUISync(UIFlag.UI_ActivityCenter, param);
    }

    private void OnActPicMove(GameObject go) {
        if (go != null) {
            ActivityUI_PictureItem item = go.GetComponent<ActivityUI_PictureItem>();
            if (item != null) {
                // After a drag, the carousel index is taken from the dropped picture's activity
                // type, and the dots follow it.
                m_PicList.SetIndexByType(item.m_ActInfo.m_ActivityType);
                m_SpotList.CheckSpot(m_PicList.m_index);
            }
        }
    }

    private void OnClickPicSpot(GameObject go) {
        if (go != null) {
            ActivityUI_PictureSpotItem item = go.GetComponent<ActivityUI_PictureSpotItem>();
            if (item != null) {
                // A dot click moves the carousel to the index stored on that dot.
                m_PicList.MovePicture(item.m_PicSpotIndex);
            }
        }
    }
    #endregion
}

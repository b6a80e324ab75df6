/*
 * Drives the wedding room screen. WeddingRoomUI_Control docks shared widgets when shown and
 * registers server message handlers in Start. It redraws buttons, labels and the guest list from
 * MyWeddingRoomData whenever players enter, leave, change role or the room state changes.
 * WeddingRoomUI_GuestList fills a draggable grid with room members except groom and bride, and
 * each WeddingRoomUI_GuestItem cell sends its button messages to the control. Clicking another
 * player opens WeddingRoomUI_OptionList, which picks buttons from the local player's role and host
 * status, sizes and positions itself, and sends role or kick requests back through the control.
 */
using System.Collections.Generic;
using UnityEngine;

public class WeddingRoomUI_Control : UIWnd 
{
    [SerializeField]
    WeddingRoomUI_ChangePwd m_ChangePwd;
    [SerializeField]
    WeddingRoomUI_GuestList m_GuestList;
    [SerializeField]
    WeddingRoomUI_OptionList m_OptionList;
    [SerializeField]
    PlayMakerFSM m_FSM;
    [SerializeField]
    BoxCollider m_GuestBlock;

    [SerializeField]
    UIImageButton m_StartWedding;
    [SerializeField]
    GameObject m_StartWedding_hui;
    [SerializeField]
    UIImageButton m_ReviewWedding;
    [SerializeField]
    UIImageButton m_ChangeBtn;

    [SerializeField]
    UISprite m_RoomLock;
    [SerializeField]
    UILabel m_RoomId;
    [SerializeField]
    UILabel m_RoomName;
    [SerializeField]
    UILabel m_Time;
    [SerializeField]
    UILabel m_GuestCount;
    [SerializeField]
    UILabel m_CurrentLine;
    
    [SerializeField]
    ChatUI_HSCtrl chatUI_HSCtrl;

    [SerializeField]
    Transform m_MsgBoxDock;
    [SerializeField]
    Transform m_MediaPlayerDock;
    [SerializeField]
    Transform m_PhotoCaptureDock;

    [SerializeField]
    Glob_FlyStateControl m_FlyStateCtrl;

    /// <summary>
    /// Set once the countdown reaches zero so Update stops rewriting the time label; only OnShowWnd
    /// clears it again.
    /// </summary>
    bool m_TimeUp = false;

    public override void OnShowWnd(WndData wndData)
    {
        ShowScreenChatWindow();

        // The message box, media player and photo capture widgets are docked under this window
        // while it is shown and detached again in OnHideWnd.
        MsgBoxUI_BoxCtrl.AttachMsgBox(m_MsgBoxDock);
        MediaPlayerControl.AttachMedia(m_MediaPlayerDock);        
        // Passes false and no start or finish callbacks, so nothing in this window reacts when a
        // capture begins or ends, unlike the wedding window.
        PhotoCaptureControl.AttachPhotoCapture(m_PhotoCaptureDock, false, null, null);

        // Closes the password panel and option popup that may be left open from a previous
        // showing, then redraws everything from current room data.
        m_ChangePwd.gameObject.SetActive(false);
        m_OptionList.HideObject();
        ShowRoomInfo();
        m_TimeUp = false;
        if (m_FlyStateCtrl != null)
            m_FlyStateCtrl.AttachFlyState();

        base.OnShowWnd(wndData);
    }


    public override void OnHideWnd()
    {
        MsgBoxUI_BoxCtrl.DettachMsgBox();
        MediaPlayerControl.DettachMedia();
        PhotoCaptureControl.DettachPhotoCapture();

        base.OnHideWnd();
    }

    public void RequestChangePwd(string pwd)
    {
        GameMsg_C2S_ChangeWeddingRoomPwd msg = new GameMsg_C2S_ChangeWeddingRoomPwd();
        msg.m_NewPwd = pwd;
        MainLogic.SendMsg(msg);
    }

    public void RequestSetPalyerType(uint roleId, byte type)
    {
        GameMsg_C2S_SetWeddingPlayerType msg = new GameMsg_C2S_SetWeddingPlayerType();
        msg.m_RoleId = roleId;
        msg.m_PlayerType = type;
        MainLogic.SendMsg(msg);
    }

    public void RequestKickOutPlayer(uint roleId)
    {
        GameMsg_C2S_KickWeddingPlayer msg = new GameMsg_C2S_KickWeddingPlayer();
        msg.m_RoleId = roleId;
        MainLogic.SendMsg(msg);
    }

    /// <summary>
    /// Handlers are registered once in Start rather than in OnShowWnd, so they stay attached across
    /// hide and show. The type-set success and type-update messages share OnSetPlayerType because
    /// both only need the guest list redrawn.
    /// </summary>
    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.SC_StartWeddingFail, OnStartWeddingFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.SC_AutoStartMarryFail, OnAutoWeddingFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.SC_QuitWeddingRoomFail, OnQuitRoomFail);

        NetObserver.AddNetMsgProcessor(GameMsgType.SC_EnterWeddingPlayer, OnPlayerEnter);
        NetObserver.AddNetMsgProcessor(GameMsgType.SC_QuitWeddingPlayer, OnPlayerQuit);
        NetObserver.AddNetMsgProcessor(GameMsgType.SC_ChangeWeddingRoomPwdSuc, OnChangePwdSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.SC_ChangeWeddingRoomPwdFail, OnChangePwdFail);

        NetObserver.AddNetMsgProcessor(GameMsgType.SC_SetWeddingPlayerTypeSuc, OnSetPlayerType);
        NetObserver.AddNetMsgProcessor(GameMsgType.SC_SetWeddingPlayerTypeFail, OnSetPlayerTypeFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.SC_UpdateWeddingPlayerType, OnSetPlayerType);
        NetObserver.AddNetMsgProcessor(GameMsgType.SC_KickWeddingPlayerSuc, OnKickPlayerSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.SC_KickWeddingPlayerFail, OnKickPlayerFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.SC_WeddingRoomStateChange, WeddingRoomStateChange);
        NetObserver.AddNetMsgProcessor(GameMsgType.SC_ChangeName, OnChangeName);
    }

    void Update()
    {
        // A negative remaining time leaves the label untouched. Once SetRemaindTime sees zero or
        // less it sets m_TimeUp, and the label stays at 00:00:00 until the window is shown again.
        if (MyWeddingRoomData.m_WeddingTimeRemain >= 0 && !m_TimeUp)
            SetRemaindTime(MyWeddingRoomData.m_WeddingTimeRemain);
    }

    void ShowScreenChatWindow()
    {
        if (chatUI_HSCtrl != null)
        {
            chatUI_HSCtrl.smallChatRecord.RefreshSmallWindowList();
            chatUI_HSCtrl.hornChatRecord.RefreshHornWindowList();
        }
    }

    void ShowRoomInfo()
    {
        // Only a host who has a couple gets the change button and the wedding controls. If already
        // married, the review button is shown. Otherwise the live start button appears only while
        // both groom and bride are in the room, and the greyed copy stands in for it. Everyone
        // else sees only the greyed copy.
        if (MyWeddingRoomData.m_IsHost && CoupleData.m_HasCouple)
        {
            m_ChangeBtn.gameObject.SetActive(true);
            if (CoupleData.m_MyCoupleInfo.m_HasMarried)
            {
                m_StartWedding.gameObject.SetActive(false);
                m_ReviewWedding.gameObject.SetActive(true);
                m_StartWedding_hui.SetActive(false);
            }
            else
            {
                bool isCanStartMarry = MyWeddingRoomData.IsGroomInRoom() && MyWeddingRoomData.IsBrideInRoom();

                m_StartWedding.gameObject.SetActive(isCanStartMarry);
                m_ReviewWedding.gameObject.SetActive(false);
                m_StartWedding_hui.SetActive(!isCanStartMarry);
            }
        }
        else
        {
            m_ChangeBtn.gameObject.SetActive(false);
            m_StartWedding.gameObject.SetActive(false);
            m_ReviewWedding.gameObject.SetActive(false);
            m_StartWedding_hui.SetActive(true);
        }

        if (MyWeddingRoomData.m_HasPwd)
            m_RoomLock.gameObject.SetActive(true);
        else
            m_RoomLock.gameObject.SetActive(false);

        // D3 pads the room id to at least three digits, so room 7 shows as 007.
        m_RoomId.text = MyWeddingRoomData.m_WeddingRoomId.ToString("D3");
        m_RoomName.text = MyWeddingRoomData.m_WeddingRoomName;
        // Shown as current count over a fixed 8; the same string is rebuilt in the enter, quit,
        // kick and state-change handlers.
        m_GuestCount.text = MyWeddingRoomData.GetGuestCount().ToString() + "/" + 8.ToString();
        m_CurrentLine.text = NewPlayer.MainPlayer.RoleAttr.CurLineName;
    }

    /// <summary>
    /// Splits seconds into an hh:mm:ss string, and the modulo 86400 drops whole days. For 3725.4
    /// seconds: hour is 3725 / 3600 = 1, minute is 125 / 60 = 2 and second is 3725 % 60 = 5, giving
    /// 01:02:05.
    /// </summary>
    void SetRemaindTime(float times)
    {
        if (times > 0)
        {
            int hour = (int)(times % 86400) / 3600;
            int minute = (int)(times % 3600) / 60;
            int second = (int)times % 60;

            m_Time.text = hour.ToString("D2") + ":" + minute.ToString("D2") + ":" + second.ToString("D2");
        }
        else
        {
            m_TimeUp = true;
            m_Time.text = "00:00:00";
        }
    }

    void OnClickResetBtn()
    {
        m_ChangePwd.gameObject.SetActive(true);
        m_ChangePwd.PrepareReset();
    }

    void OnClickMallBtn()
    {
        UIMgr.ShowUISync(UIFlag.UI_Mall, UIID, UIID);
    }

    void OnClickGuestBtn()
    {
        m_GuestList.InitGuestList();
    }

    void OnClickWeddingBtn()
    {
        string strChat = SystemTips.GetTipsContent("Couple_CheckWedding");
        // Asks for confirmation first. Only the yes choice calls DoWedding to send the start
        // request, and a refusal from the server arrives through OnStartWeddingFail.
        TipsBoxControl.ShowYesNoTipsBox(strChat, DoWedding, null);
    }

    void DoWedding()
    {
        GameMsg_C2S_RequestStartWedding requestWedding = new GameMsg_C2S_RequestStartWedding();
        MainLogic.SendMsg(requestWedding);
    }

    void OnClickReviewBtn()
    {
    }

    void OnClickBackBtn()
    {
        GameMsg_C2S_QuitWeddingRoom msg = new GameMsg_C2S_QuitWeddingRoom();
        MainLogic.SendMsg(msg);
    }

    void OnClickGuestItem(GameObject go)
    {
        if (go != null)
        {
            WeddingRoomUI_GuestItem item = go.GetComponent<WeddingRoomUI_GuestItem>();
            // Clicks on the local player's own entry are ignored, so the option popup only ever
            // targets other players.
            if (item != null && item.m_GuestInfo.m_RoleId != NewPlayer.MainPlayer.RoleAttr.RoleID)
                m_OptionList.ShowOptionList(item.transform, item.m_GuestInfo);
        }
    }

    void OnClickBlocking()
    {
        // Forwards a click on the blocking collider to the PlayMaker state machine as its OnClick
        // event.
        m_FSM.Fsm.Event("OnClick");
    }

    void OnBoardToShow()
    {
        // Only acts while the guest blocking collider is active. It fires the same FSM OnClick
        // event as a blocking click and closes any open option popup.
        if (m_GuestBlock.gameObject.activeSelf)
        {
            m_FSM.Fsm.Event("OnClick");
            m_OptionList.HideObject();
        }
    }

    void OnStartWeddingFail(GameMsgBase msg)
    {
        GameMsg_S2C_RequestStartWeddingFail failMsg = (GameMsg_S2C_RequestStartWeddingFail)msg;

        //提示服务器错误
        string contStr = string.Empty;
        // Error type 8 fills the tip with an empty first argument and m_MinIntiForMarry as the
        // second; every other error uses the tip text alone.
        if (failMsg.m_ErrorType == 8)
            contStr = SystemTips.GetTipsContent(failMsg.m_Error, new string[] { string.Empty, StaticData.SysMgr.m_MinIntiForMarry.ToString() });
        else
            contStr = SystemTips.GetTipsContent(failMsg.m_Error);

        TipsBoxControl.ShowOKTipsBox(contStr, null);
    }

    void OnAutoWeddingFail(GameMsgBase msg)
    {
        GameMsg_S2C_AutoStartWeddingFail failMsg = (GameMsg_S2C_AutoStartWeddingFail)msg;

        string contStr = string.Empty;
        // Same formatting as OnStartWeddingFail but keyed on error type 6, and dismissing the box
        // runs QuitRoom so the player leaves the room.
        if(failMsg.m_ErrorType == 6)
            contStr = SystemTips.GetTipsContent(failMsg.m_Error, new string[] { string.Empty, StaticData.SysMgr.m_MinIntiForMarry.ToString() });
        else
            contStr = SystemTips.GetTipsContent(failMsg.m_Error);

        TipsBoxControl.ShowOKTipsBox(contStr, QuitRoom);
    }

    void OnQuitRoomFail(GameMsgBase msg)
    {
        GameMsg_S2C_QuitWeddingRoomFail failMsg = (GameMsg_S2C_QuitWeddingRoomFail)msg;

        string contStr = SystemTips.GetTipsContent(failMsg.m_Error);

        TipsBoxControl.ShowOKTipsBox(contStr, null);
    }

    void OnPlayerEnter(GameMsgBase msg)
    {
        GameMsg_S2C_EnterWeddingPlayer enterMsg = (GameMsg_S2C_EnterWeddingPlayer)msg;

        // A groom or bride arriving can make the start button usable, so the host redraws the room
        // info. The guest list and count always refresh.
        if (enterMsg.m_PlayerInfo.m_RoleId == MyWeddingRoomData.m_GroomId || enterMsg.m_PlayerInfo.m_RoleId == MyWeddingRoomData.m_BrideId)
        {
            if (MyWeddingRoomData.m_IsHost)
                ShowRoomInfo();
        }

        m_GuestList.InitGuestList();
        m_GuestCount.text = MyWeddingRoomData.GetGuestCount().ToString() + "/" + 8.ToString();
    }

    void OnPlayerQuit(GameMsgBase msg)
    {
        GameMsg_S2C_QuitWeddingPlayer QuitMsg = (GameMsg_S2C_QuitWeddingPlayer)msg;

        // Mirrors OnPlayerEnter: a groom or bride leaving can switch the host back to the greyed
        // start button.
        if (QuitMsg.m_QuitPlayerId == MyWeddingRoomData.m_GroomId || QuitMsg.m_QuitPlayerId == MyWeddingRoomData.m_BrideId)
        {
            if (MyWeddingRoomData.m_IsHost)
                ShowRoomInfo();
        }

        m_GuestList.InitGuestList();
        m_GuestCount.text = MyWeddingRoomData.GetGuestCount().ToString() + "/" + 8.ToString();
    }

    void OnChangePwdSuc(GameMsgBase msg)
    {
        // Reads the lock state from MyWeddingRoomData rather than from the message, so it shows
        // whatever the room data holds when the handler runs.
        if (MyWeddingRoomData.m_HasPwd)
            m_RoomLock.gameObject.SetActive(true);
        else
            m_RoomLock.gameObject.SetActive(false);
    }

    void OnChangePwdFail(GameMsgBase msg)
    {
        GameMsg_S2C_ChangeWeddingRoomPwdFail failMsg = (GameMsg_S2C_ChangeWeddingRoomPwdFail)msg;

        string contStr = SystemTips.GetTipsContent(failMsg.m_Error);

        TipsBoxControl.ShowOKTipsBox(contStr, null);
    }

    void OnSetPlayerTypeFail(GameMsgBase msg)
    {
        GameMsg_S2C_SetWeddingPlayerTypeFail failMsg = (GameMsg_S2C_SetWeddingPlayerTypeFail)msg;

        string contStr = SystemTips.GetTipsContent(failMsg.m_Error);

        TipsBoxControl.ShowOKTipsBox(contStr, null);
    }

    void OnSetPlayerType(GameMsgBase msg)
    {
        m_GuestList.InitGuestList();
    }

    void OnKickPlayerSuc(GameMsgBase msg)
    {
        m_GuestList.InitGuestList();
        m_GuestCount.text = MyWeddingRoomData.GetGuestCount().ToString() + "/" + 8.ToString();
    }

    void OnKickPlayerFail(GameMsgBase msg)
    {
        GameMsg_S2C_KickWeddingPlayerFail failMsg = (GameMsg_S2C_KickWeddingPlayerFail)msg;

        string contStr = SystemTips.GetTipsContent(failMsg.m_Error);

        TipsBoxControl.ShowOKTipsBox(contStr, null);
    }

    void WeddingRoomStateChange(GameMsgBase msg)
    {
        // A state change can affect the buttons, player roles and membership, so all three
        // displays are rebuilt.
        ShowRoomInfo();
        m_GuestList.InitGuestList();
        m_GuestCount.text = MyWeddingRoomData.GetGuestCount().ToString() + "/" + 8.ToString();
    }

    void QuitRoom()
    {
        // QuitRoom is a coroutine and runs on the MainGame object, not on this window.
        MainGame.maingame.StartCoroutine(MyWeddingRoomData.QuitRoom());
    }

    void OnChangeName(GameMsgBase msg)
    {
        m_GuestList.InitGuestList();
    }
}

/// <summary>
/// One cell of the guest grid. The grid sets it up through OnCellCreate and redraws it through
/// OnCellShow.
/// </summary>
public class WeddingRoomUI_GuestItem : MonoBehaviour
{
    [SerializeField]
    UILabel m_Guest;
    [SerializeField]
    UISprite m_GuestIcon;
    [SerializeField]
    UIButtonMessage m_Button;
    [SerializeField]
    UIDragPanelContents m_DragContent;

    WeddingRoomUI_Control m_Control;
    public WeddingRoomPlayer m_GuestInfo;
    /// <summary>
    /// Cached copies of the last drawn id, type and name let OnCellShow notice changes made in
    /// place to the same player object.
    /// </summary>
    uint m_GuestId;
    byte m_GuestType;
    string m_GuestRoleName = string.Empty;
    
    void SetGuestItem(WeddingRoomPlayer info)
    {
        m_Guest.text = info.m_RoleName;

        // The role icon appears only for types strictly between GUEST and MINISTER. The sprite
        // name ends in the type's number, so a type of 3 would use qinglv_3.
        if (info.m_PlayerType > (byte)WeddingRoomPlayerType.GUEST && info.m_PlayerType < (byte)WeddingRoomPlayerType.MINISTER)
        {
            m_GuestIcon.gameObject.SetActive(true);
            m_GuestIcon.spriteName = "qinglv_" + info.m_PlayerType.ToString();
        }
        else
        {
            m_GuestIcon.gameObject.SetActive(false);
        }

        m_GuestId = info.m_RoleId;
        m_GuestType = info.m_PlayerType;
        m_GuestInfo = info;
        m_GuestRoleName = info.m_RoleName;
    }

    void OnCellCreate(List<object> attachData)
    {
        // The index order matches the AttachData calls in WeddingRoomUI_GuestList.Start: index 0
        // is the control and index 1 is the drag panel.
        m_Control = (WeddingRoomUI_Control)attachData[0];
        // Button messages from this cell are sent to the control's GameObject rather than to the
        // cell.
        m_Button.target = m_Control.gameObject;

        UIDraggablePanel panel = (UIDraggablePanel)attachData[1];
        // Lets a drag that starts on the cell scroll the shared panel.
        m_DragContent.draggablePanel = panel;
    }

    void OnCellAdd()
    {        
        GlobalFunc.SetFont(gameObject);
    }

    void OnCellShow(object refreshData)
    {
        WeddingRoomPlayer info = (WeddingRoomPlayer)refreshData;
        if (info != null)
        {
            // Redraws when the object differs or when the cached id, type or name no longer match;
            // otherwise the cell is left as drawn.
            if (m_GuestInfo == null || m_GuestInfo != info || m_GuestId != info.m_RoleId || m_GuestType != info.m_PlayerType || !m_GuestRoleName.Equals(info.m_RoleName))            
                SetGuestItem(info);            
        }
    }
}

/// <summary>
/// Fills the draggable guest grid from MyWeddingRoomData.m_GuestList.
/// </summary>
public class WeddingRoomUI_GuestList : MonoBehaviour
{
    [SerializeField]
    WeddingRoomUI_Control m_Control;
    [SerializeField]
    UIDraggablePanel m_DragPanel;
    [SerializeField]
    UIDraggableGrid m_GuestGrid;
    [SerializeField]
    Vector3 m_Shifting = Vector3.zero;

    void Start()
    {
        // The offset and both attachments are set once here and reach every cell through
        // OnCellCreate.
        m_GuestGrid.InitOffset(m_Shifting);
        m_GuestGrid.AttachData(m_Control);
        m_GuestGrid.AttachData(m_DragPanel);
    }

    public void InitGuestList()
    {
        // Clearing and refreshing first removes the old cells, and ResetPosition scrolls back to
        // the start before the list is refilled.
        m_GuestGrid.ClearData();
        m_GuestGrid.RefreshGrid();
        m_DragPanel.ResetPosition();

        List<WeddingRoomPlayer> list = MyWeddingRoomData.m_GuestList;
        for (int i = 0; i < list.Count; i++)
        {
            // Groom and bride are left out; everyone else is added in list order.
            if (list[i].m_RoleId != MyWeddingRoomData.m_GroomId && list[i].m_RoleId != MyWeddingRoomData.m_BrideId)
                m_GuestGrid.AddData(list[i]);
        }

        m_GuestGrid.RefreshGrid();
    }
}

/// <summary>
/// Popup of actions for one clicked guest, placed beside that guest's row.
/// </summary>
public class WeddingRoomUI_OptionList : MonoBehaviour
{
    [SerializeField]
    WeddingRoomUI_Control m_Control;
    [SerializeField]
    UIGrid grid;

    [SerializeField]
    UIImageButton m_MinisterBtn;
    [SerializeField]
    UIImageButton m_BestManBtn;
    [SerializeField]
    UIImageButton m_BridesMaidBtn;
    [SerializeField]
    UIImageButton m_ViewCardBtn;
    [SerializeField]
    UIImageButton m_AddFriendBtn;
    [SerializeField]
    UIImageButton m_AddCoupleBtn;
    [SerializeField]
    UIImageButton m_ChatBtn;
    [SerializeField]
    UIImageButton m_KickBtn;
    [SerializeField]
    UILabel m_MinisterLabel;
    [SerializeField]
    UILabel m_BestManLabel;
    [SerializeField]
    UILabel m_BridesMaidLabel;
    [SerializeField]
    Color32 m_BtnColor;

    //position
    [SerializeField]
    Transform m_TopLeftTran;
    [SerializeField]
    Transform m_BottonRightTran;
    [SerializeField]
    Transform m_BackgroundTran;
    [SerializeField]
    Transform m_OptionParentTran;
    [SerializeField]
    Camera m_Camera;
    [SerializeField]
    UISprite m_Arrow;

    /// <summary>
    /// The player the popup was opened for; every click handler uses this role id.
    /// </summary>
    WeddingRoomPlayer m_PlayerInfo;

    public void ShowOptionList(Transform targetTran, WeddingRoomPlayer player)
    {
        m_PlayerInfo = player;

        // Each role button is disabled, with a white label, when the target already holds that
        // role. Best man is also disabled for female players and bridesmaid for male ones. Enabled
        // buttons take m_BtnColor.
        if (player.m_PlayerType != (byte)WeddingRoomPlayerType.MINISTER)
        {
            m_MinisterBtn.isEnabled = true;
            m_MinisterLabel.color = m_BtnColor;
        }
        else
        {
            m_MinisterBtn.isEnabled = false;
            m_MinisterLabel.color = Color.white;
        }

        if (player.m_PlayerType != (byte)WeddingRoomPlayerType.BESTMAN && player.m_RoleSex != (byte)Sex_Type.Female)
        {
            m_BestManBtn.isEnabled = true;
            m_BestManLabel.color = m_BtnColor;
        }
        else
        {
            m_BestManBtn.isEnabled = false;
            m_BestManLabel.color = Color.white;
        }

        if (player.m_PlayerType != (byte)WeddingRoomPlayerType.BRIDESMAID && player.m_RoleSex != (byte)Sex_Type.Male)
        {
            m_BridesMaidBtn.isEnabled = true;
            m_BridesMaidLabel.color = m_BtnColor;
        }
        else
        {
            m_BridesMaidBtn.isEnabled = false;
            m_BridesMaidLabel.color = Color.white;
        }

        // SetOptions must run before SetOptionPosition, which reads the background height that
        // Show sets.
        SetOptions();
        SetOptionPosition(targetTran);
    }

    public void HideObject()
    {
        gameObject.SetActive(false);
    }

    void SetOptions()
    {
        // The local player's role decides the buttons. A host groom or bride gets minister, their
        // own attendant role and kick. A non-host groom or bride can still assign their attendant.
        // Anyone else gets card, friend, couple and chat.
        if (MyWeddingRoomData.m_IsHost)
        {
            if (MyWeddingRoomData.m_MeInfo.m_PlayerType == (byte)WeddingRoomPlayerType.GROOM)
                Show( new WeddingOption[]{ WeddingOption.Minister, WeddingOption.BestMan, WeddingOption.ViewCard, WeddingOption.AddFriend, WeddingOption.Chat, WeddingOption.Kick } );
            else if(MyWeddingRoomData.m_MeInfo.m_PlayerType == (byte)WeddingRoomPlayerType.BRIDE)
                Show( new WeddingOption[]{ WeddingOption.Minister, WeddingOption.BridesMaid, WeddingOption.ViewCard, WeddingOption.AddFriend, WeddingOption.Chat, WeddingOption.Kick } );
            else
                Show( new WeddingOption[]{ WeddingOption.ViewCard, WeddingOption.AddFriend, WeddingOption.AddCouple, WeddingOption.Chat } );
        }
        else
        {
            if (MyWeddingRoomData.m_MeInfo.m_PlayerType == (byte)WeddingRoomPlayerType.GROOM)
                Show( new WeddingOption[]{ WeddingOption.BestMan, WeddingOption.ViewCard, WeddingOption.AddFriend, WeddingOption.Chat} );
            else if(MyWeddingRoomData.m_MeInfo.m_PlayerType == (byte)WeddingRoomPlayerType.BRIDE)
                Show( new WeddingOption[]{ WeddingOption.BridesMaid, WeddingOption.ViewCard, WeddingOption.AddFriend, WeddingOption.Chat} );
            else
                Show( new WeddingOption[]{ WeddingOption.ViewCard, WeddingOption.AddFriend, WeddingOption.AddCouple, WeddingOption.Chat } );
        }
    }

    void Show(WeddingOption[] options)
    {
        // Hides every button first, so only the listed ones remain visible.
        HideAllBtn();
        foreach (WeddingOption op in options)
            GetObject(op).SetActive(true);

        // Asks the grid to lay out the newly activated buttons.
        grid.repositionNow = true;
        gameObject.SetActive(true);

        Vector3 scale = m_BackgroundTran.localScale;
        // The background height is 54 per visible button, so six options give 324.
        scale.y = options.Length * 54;
        m_BackgroundTran.localScale = scale;
    }

    void HideAllBtn()
    {
        m_MinisterBtn.gameObject.SetActive(false);
        m_BestManBtn.gameObject.SetActive(false);
        m_BridesMaidBtn.gameObject.SetActive(false);
        m_ViewCardBtn.gameObject.SetActive(false);
        m_AddFriendBtn.gameObject.SetActive(false);
        m_AddCoupleBtn.gameObject.SetActive(false);
        m_ChatBtn.gameObject.SetActive(false);
        m_KickBtn.gameObject.SetActive(false);
    }

    GameObject GetObject(WeddingOption option)
    {
        GameObject obj = null;

        switch (option)
        {
            case WeddingOption.Minister:
                obj = m_MinisterBtn.gameObject;
                break;
            case WeddingOption.BestMan:
                obj = m_BestManBtn.gameObject;
                break;
            case WeddingOption.BridesMaid:
                obj = m_BridesMaidBtn.gameObject;
                break;
            case WeddingOption.ViewCard:
                obj = m_ViewCardBtn.gameObject;
                break;
            case WeddingOption.AddFriend:
                obj = m_AddFriendBtn.gameObject;
                break;
            case WeddingOption.AddCouple:
                obj = m_AddCoupleBtn.gameObject;
                break;
            case WeddingOption.Chat:
                obj = m_ChatBtn.gameObject;
                break;
            case WeddingOption.Kick:
                obj = m_KickBtn.gameObject;
                break;
        }

        return obj;
    }

    void SetOptionPosition(Transform targetTran)
    {
        // Works in screen space. dis is the screen offset between the target and a point raised by
        // the popup height, and the popup centre is clamped so that half of dis stays between the
        // top-left and bottom-right markers.
        Vector3 size = m_BackgroundTran.localScale;
        Vector3 topScreenPos = m_Camera.WorldToScreenPoint(m_TopLeftTran.position);
        Vector3 botomScreenPos = m_Camera.WorldToScreenPoint(m_BottonRightTran.position);

        Vector3 local = targetTran.localPosition;
        local.y += size.y;//从目标的左下角位置，添加尺寸
        Vector3 local2World = targetTran.parent.TransformPoint(local);//相对位置转换为世界位置
        local2World.z = 0;

        Vector3 targetWorldPos = targetTran.position;
        targetWorldPos.z = 0;
        Vector3 targetScreenPos = m_Camera.WorldToScreenPoint(targetWorldPos);//目标世界位置转到屏幕
        Vector3 dis = m_Camera.WorldToScreenPoint(local2World) - targetScreenPos;//以目标的屏幕坐标为原点，窗口与目标的距离

        //箭头位置
        Vector3 arrowPos = m_Arrow.transform.position;
        // The arrow keeps its x and z and takes the target's height, so it stays level with the
        // clicked row even when the popup is shifted.
        arrowPos.y = m_Camera.ScreenToWorldPoint(targetScreenPos).y;
        m_Arrow.transform.position = arrowPos;

        //显示想显示在屏幕内
        if (targetScreenPos.y + dis.y / 2 > topScreenPos.y)//如果按原先的显示，会超出边缘，则相应的往下移动
            targetScreenPos.y = topScreenPos.y - dis.y / 2;
        else if (targetScreenPos.y - dis.y / 2 < botomScreenPos.y)
            targetScreenPos.y = botomScreenPos.y + dis.y / 2;//如果按原先的显示，会超出边缘，则相应的往底部移动

        // Only y moves. For a target at screen y 700 with dis.y 300 and the top marker at 780, 700
        // + 150 exceeds 780, so y becomes 780 - 150 = 630.
        Vector3 pos = m_Camera.ScreenToWorldPoint(targetScreenPos);
        Vector3 desPos = m_OptionParentTran.position;
        desPos.y = pos.y;
        m_OptionParentTran.position = desPos;
    }

    void OnClickViewCardBtn()
    {
        MainLogic.RequestViewInfocard(m_PlayerInfo.m_RoleId);
        HideObject();
    }

    void OnClickMinisterBtn()
    {
        // Each role button only sends the request and closes; the guest list redraws when the
        // server's success or update message arrives.
        m_Control.RequestSetPalyerType(m_PlayerInfo.m_RoleId, (byte)WeddingRoomPlayerType.MINISTER);
        HideObject();
    }

    void OnClickBestManBtn()
    {
        m_Control.RequestSetPalyerType(m_PlayerInfo.m_RoleId, (byte)WeddingRoomPlayerType.BESTMAN);
        HideObject();
    }

    void OnClickBridesMaidBtn()
    {
        m_Control.RequestSetPalyerType(m_PlayerInfo.m_RoleId, (byte)WeddingRoomPlayerType.BRIDESMAID);
        HideObject();
    }

    void OnClickAddFriendBtn()
    {
        // Builds a FriendInfo from the stored player's id, name and sex for the friend request.
        FriendInfo friend = new FriendInfo();
        friend.m_nRoleID = m_PlayerInfo.m_RoleId;
        friend.m_strRoleName = m_PlayerInfo.m_RoleName;
        friend.m_nSex = m_PlayerInfo.m_RoleSex;
        MainLogic.RequestAddFriend(friend);

        HideObject();
    }

    void OnClickAddCoupleBtn()
    {
        CoupleApplyData applyData = new CoupleApplyData();
        applyData.m_RoleId = m_PlayerInfo.m_RoleId;
        applyData.m_RoleName = m_PlayerInfo.m_RoleName;
        // Opens the couple apply window filled with the target's id and name instead of sending a
        // request directly.
        UIMgr.ShowUISync(UIFlag.UI_Couple_Apply, applyData);

        HideObject();
    }

    void OnClickChatBtn()
    {
        ChatWndParam param = new ChatWndParam();
        param.m_RoleId = m_PlayerInfo.m_RoleId;
        param.m_Name = m_PlayerInfo.m_RoleName;
        // Opens chat on the private channel addressed to the target player.
        param.m_Channel = ChatChannel.Private;
        UIMgr.ShowUISync(UIFlag.UI_Chat, param);

        HideObject();
    }

    void OnClickKickBtn()
    {
        m_Control.RequestKickOutPlayer(m_PlayerInfo.m_RoleId);
        HideObject();
    }
}

/*
 * Window that shows another player's info card, opened with a PlayerCardInfo in its window data.
 * On show, a single coroutine fills the header (name, VIP color and badge, sex icon), the info
 * tab, the achievement tab, the equipment list and a 3D model of the player, then sets
 * m_bReadyShow. Three tabs (info, achievements and wishes) are switched by buttons, and SortBtns
 * keeps the two non-current tab buttons visible at fixed heights. Other buttons send chat, mail,
 * friend, blacklist, buy, send and wish requests, and the network handlers registered in Start
 * react to the server's replies with tips or sub-panels.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class InfocardUI_Control : UIWnd
{
    /// <summary>
    /// The current tab; SortBtns hides the button for this tab and places the other two.
    /// </summary>
    private enum MenuType
    {
        Info,
        Achieve,
        Wish
    }
    
    [SerializeField]
    private InfocardUI_Infomation m_InfomationControl;

    [SerializeField]
    private InfocardUI_Achieve m_AchieveControl;

    [SerializeField]
    private InfocardUI_WishList m_WishList;
    
    [SerializeField]
    private GameObject m_WishControl;

    [SerializeField]
    private InfocardUI_SendWish m_SendWishControl;

    [SerializeField]
    private InfocardUI_EquiptList m_EquiptList;

    [SerializeField]
    private UILabel m_BtnName;

    [SerializeField]
    private UILabel m_PlayerName;

    [SerializeField]
    private UISprite m_PlayerSexBoy;

    [SerializeField]
    private UISprite m_PlayerSexGirl;

    [SerializeField]
    private UISprite m_spriteVIPLevel;

    [SerializeField]
    private UIButtonMessage m_InfoBtn;

    [SerializeField]
    private UIButtonMessage m_AchieveBtn;

    [SerializeField]
    private UIButtonMessage m_WishBtn;

    [SerializeField]
    private Transform m_ShowRectTL;

    [SerializeField]
    private Transform m_ShowRectBR;

    [SerializeField]
    private Camera m_ShowCamera;

    [SerializeField]
    private UILabel m_PersonInfo;

    [SerializeField]
    private UILabel m_Achieve;

    [SerializeField]
    private UILabel m_Wish;

    [SerializeField]
    private PlayerScrutinizeControl m_ScrutinizeControl;

	[SerializeField]
	private GameObject m_VIPEffect;

    /// <summary>
    /// A null value means no model exists, so ShowPlayerModel builds one only while this is null.
    /// </summary>
    private NewPlayer m_ModelPlayer;


    /// <summary>
    /// Set only from the window data on show; the click and message handlers read it, so they
    /// assume a card has already been shown.
    /// </summary>
    private PlayerCardInfo m_PlayerInfo;

    private MenuType m_CurMenuType;

    /// <summary>
    /// Local y positions for the first and second visible tab buttons.
    /// </summary>
    private float m_BtnPos_1 = -120f;

    private float m_BtnPos_2 = -180f;

    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MALL_GETSOMEGOODSRESULT, OnGetSomeGoodsResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SENDFRIENDDESIRESUCCESS, OnGetSendWishSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SENDFRIENDDESIREFAIL, OnGetSendWishFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SENDFRIENDAPPLYSUCCESS, OnSendFriendApplySuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ACCEPTAPPLICATIONSUCCESS, OnAcceptFriendSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ADDBLACKLISTSUCCESS, OnBlackListAddSucc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SendSimpleDanceGroupInfo, GetSimpleGroupInfo);
    }

    public override void OnShowWnd(WndData wndData)
    {
        if (wndData != null && wndData.ExData != null)
        {
            // This is a direct cast, so ExData of any other type throws instead of being skipped.
            m_PlayerInfo = (PlayerCardInfo)wndData.ExData;

            // When ExData is null, nothing is loaded and m_PlayerInfo keeps whatever value it had
            // before.
            StartCoroutine(PrepareAllInfo());  
        }
    }

    public override void OnHideWnd()
    {
        HidePlayerModel();
        // This reads m_PlayerInfo, so hiding relies on a card having been set on show.
        m_InfomationControl.ReleaseImage(m_PlayerInfo.m_nRoleID);

        base.OnHideWnd();
    }

    IEnumerator PrepareAllInfo()
    {
        // The window always opens on the info tab, with the achievement, wish and send-wish panels
        // hidden.
        m_InfomationControl.gameObject.SetActive(true);
        m_AchieveControl.gameObject.SetActive(false);
        m_WishControl.gameObject.SetActive(false);
        m_SendWishControl.gameObject.SetActive(false);

        m_BtnName.text = m_PersonInfo.text;
        m_PlayerName.text = m_PlayerInfo.m_strName;

		// The VIP level counts only when m_bVip is 1; otherwise level 0 drives the name color,
		// effect and badge. For example, m_bVip 0 with m_nVipLev 5 is shown as level 0.
		ushort nShowVIPLevel = 0;
		if(m_PlayerInfo.m_bVip == 1)
		{
			nShowVIPLevel = m_PlayerInfo.m_nVipLev;
		}

		ShowVIPEffect( nShowVIPLevel);
		m_PlayerName.color = VIPData.GetVIPNameColor(nShowVIPLevel);

        // A sex value of 1 shows the boy icon; any other value shows the girl icon.
        bool isMan = m_PlayerInfo.m_nSex == 1 ? true : false;
        m_PlayerSexBoy.gameObject.SetActive(isMan);
        m_PlayerSexGirl.gameObject.SetActive(!isMan);

        // The badge shows only for a level above 0 and only while m_bHideForIos is false.
        if(nShowVIPLevel > 0 && !StaticData.SysMgr.m_bHideForIos)
        {
            m_spriteVIPLevel.gameObject.SetActive(true);
            string strSpriteName = VIPData.GetVIPSpriteName(true,nShowVIPLevel);
			m_spriteVIPLevel.spriteName = strSpriteName;
        }
        else
        {
            m_spriteVIPLevel.gameObject.SetActive(false);
        }

        // The info tab is filled at once; the achievement and equipment enumerators are stepped
        // through, giving back a frame for each step.
        m_InfomationControl.InitInfo(m_PlayerInfo);
        var itor = m_AchieveControl.InitInfo(m_PlayerInfo);
        while(itor.MoveNext())
            yield return null;
        itor = m_EquiptList.InitEquiptItemList(m_PlayerInfo.m_ListEquip);
        while(itor.MoveNext())
            yield return null;

        // Buttons are arranged only after the lists are filled, the model is built last, and
        // m_bReadyShow is set only once all of these finish.
        m_CurMenuType = MenuType.Info;
        SortBtns();

        itor = ShowPlayerModel();
        while (itor.MoveNext())
            yield return null;

        m_bReadyShow = true;
    }

    void SortBtns()
    {
        Vector3 pos = Vector3.zero;
        GameObject firstObj = null;
        GameObject secondObj = null;
        // The current tab's button is hidden, and the other two become the first and second
        // buttons.
        switch(m_CurMenuType)
        {
        case MenuType.Info:
            m_InfoBtn.gameObject.SetActive(false);
            firstObj = m_WishBtn.gameObject;
            secondObj = m_AchieveBtn.gameObject;
            break;
        case MenuType.Achieve:
            m_AchieveBtn.gameObject.SetActive(false);
            firstObj = m_InfoBtn.gameObject;
            secondObj = m_WishBtn.gameObject;
            break;
        case MenuType.Wish:
            m_WishBtn.gameObject.SetActive(false);
            firstObj = m_InfoBtn.gameObject;
            secondObj = m_AchieveBtn.gameObject;
            break;
        }

        // Both remaining buttons show, each at its height.
        firstObj.SetActive(true);
        pos = firstObj.transform.localPosition;
        pos.y = m_BtnPos_1;
        firstObj.transform.localPosition = pos;

        secondObj.SetActive(true);
        pos = secondObj.transform.localPosition;
        pos.y = m_BtnPos_2;
        secondObj.transform.localPosition = pos;

        // This runs after positioning, so when the flag is set the wish button is hidden even if
        // it took one of the two slots, leaving that slot empty.
        if(StaticData.SysMgr.m_bHideForIos)
        {
            m_WishBtn.gameObject.SetActive(false);
        }
    }

    IEnumerator ShowPlayerModel()
    {
        // A model is built only when none exists; HidePlayerModel clears the field so the next
        // show builds a fresh one.
        if (m_ModelPlayer == null)
        {
            BriefAttr attr = new BriefAttr();
            attr.m_nRoleID = m_PlayerInfo.m_nRoleID;
            attr.m_strRoleName = m_PlayerInfo.m_strName;
            attr.m_bIsBoy = m_PlayerInfo.m_nSex == 1 ? true : false;
            attr.m_nSkinColor = m_PlayerInfo.m_bSkin;
            m_ModelPlayer = NewPlayer.CreateLogic(attr, true, m_PlayerInfo.m_ItemPacket, m_PlayerInfo.m_GenePacket);

            var itor = m_ModelPlayer.CreatePhysics(false, PhysicsType.Player);
            while (itor.MoveNext())
                yield return null;

            Vector3 vec = m_ModelPlayer.transform.position;
            // Only x is changed; y and z keep the position the model was created with.
            vec.x = -10000f;
            m_ModelPlayer.transform.position = vec;
            m_ModelPlayer.CreateUIRoleCamera(m_ShowRectTL.position, m_ShowRectBR.position, m_ShowCamera);
            m_ScrutinizeControl.TargetPlayer =  m_ModelPlayer;
        }
    }

    void HidePlayerModel()
    {
        if (m_ModelPlayer != null)
        {
            // The field is cleared before destruction starts, so a second call does nothing. The
            // destroy coroutine runs on MainGame.maingame, so it keeps running when this window's
            // object is deactivated.
            NewPlayer player = m_ModelPlayer;
            m_ModelPlayer = null;
            MainGame.maingame.StartCoroutine(player.DestroyPlayer());
        }
    }

    void OnClickCloseBtn()
    {
        HidePlayerModel();

        // The model is released before the window is hidden; since the field is then null, the
        // HidePlayerModel call in OnHideWnd does nothing.
        UIMgr.HideUI(UIID);
    }

    void OnClickChatBtn()
    {
        ChatWndParam param = new ChatWndParam();
        param.m_RoleId = m_PlayerInfo.m_nRoleID;
        param.m_Name = m_PlayerInfo.m_strName;
        param.m_Channel = ChatChannel.Private;

        // Chat opens with this window's UIID, and the input is prefilled only if the chat
        // controller singleton exists.
        UIMgr.ShowUISync(UIFlag.UI_Chat, param, UIID);

        if (ChatUI_Ctrl.Singletion != null)
        {
            ChatUI_Ctrl.Singletion.SetInputText(param);
        }
    }

    void OnClickMailBtn()
    {
        MailWriterParam param = new MailWriterParam();
        param.m_RoleId = m_PlayerInfo.m_nRoleID;
        param.m_RoleName = m_PlayerInfo.m_strName;
        param.m_DefaultTitle = string.Empty;

        UIMgr.ShowUISync(UIFlag.UI_MailWriter, param, UIID);
    }

    void OnClickAddFriendBtn()
    {
        FriendInfo Seledinfo = new FriendInfo();
        Seledinfo.m_nRoleID = m_PlayerInfo.m_nRoleID;
        Seledinfo.m_strRoleName = m_PlayerInfo.m_strName;
        Seledinfo.m_nSex = m_PlayerInfo.m_nSex;
        // The VIP flag is true only when m_bVip equals 1.
        Seledinfo.m_bIsVIP = m_PlayerInfo.m_bVip == 1;
        Seledinfo.m_nVIPLevel = m_PlayerInfo.m_nVipLev;

        MainLogic.RequestAddFriend(Seledinfo);
    }

    void OnClickAddBlackBtn()
    {
        FriendInfo Seledinfo = new FriendInfo();
        Seledinfo.m_nRoleID = m_PlayerInfo.m_nRoleID;
        Seledinfo.m_strRoleName = m_PlayerInfo.m_strName;
        Seledinfo.m_bIsVIP = m_PlayerInfo.m_bVip == 1;
        Seledinfo.m_nVIPLevel = m_PlayerInfo.m_nVipLev;

        MainLogic.RequestForbidFriend(Seledinfo);
    }

    void OnClickInfoBtn()
    {
        m_BtnName.text = m_PersonInfo.text;
        m_CurMenuType = MenuType.Info;
        SortBtns();

        m_InfomationControl.gameObject.SetActive(true);
        m_AchieveControl.gameObject.SetActive(false);
        m_WishControl.gameObject.SetActive(false);
    }

    void OnClickAchieveBtn()
    {
        m_BtnName.text = m_Achieve.text;
        m_CurMenuType = MenuType.Achieve;
        SortBtns();

        m_InfomationControl.gameObject.SetActive(false);
        m_AchieveControl.gameObject.SetActive(true);
        m_WishControl.gameObject.SetActive(false);
    }

    void OnClickWishBtn()
    {
        m_BtnName.text = m_Wish.text;
        m_CurMenuType = MenuType.Wish;
        SortBtns();

        m_InfomationControl.gameObject.SetActive(false);
        m_AchieveControl.gameObject.SetActive(false);
        m_WishControl.gameObject.SetActive(true);

        // The wish list is rebuilt from m_ListDesire each time this tab is opened.
        StartCoroutine(m_WishList.InitWishItemList(m_PlayerInfo.m_ListDesire));
    }

    void OnClickBuyAllBtn()
    {
        RequestBuyAll(m_PlayerInfo.m_ListEquip);
    }

    public void RequestFindPlayer(uint roleID)
    {
    }

    public void RequestBuyItem(ushort itemID)
    {
        int nType = 4;
        List<ushort> itemList = new List<ushort>();
        itemList.Add(itemID);
        CartControl.CallMallCart((CartControl.CartType)nType, itemList);
    }

    public void RequestBuyAll(List<ushort> itemList)
    {
        // Buying everything sends the whole equipment list in one cart call with CartType.Chat.
        CartControl.CallMallCart(CartControl.CartType.Chat, itemList);
    }

    public void RequestSendItem(ushort itemID)
    {
        List<ushort> itemList = new List<ushort>();
        itemList.Add(itemID);
        // The server reply, MSG_S2C_MALL_GETSOMEGOODSRESULT, is waited for; OnGetSomeGoodsResult
        // then opens the send-wish panel.
        MallUtil.RequestSomeGoods(itemList);
        MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_MALL_GETSOMEGOODSRESULT);
    }

    public void RequestWishItem(ushort itemID)
    {
        // If the item ID is not in the item table, an empty MallGood is still passed to the desire
        // window.
        MallGood mallGood = new MallGood();
        
        CItemInfo iteminfo = StaticData.ItemDataMgr.GetByID(itemID);
        if(iteminfo != null)
        {
            mallGood.m_nType = itemID;
            mallGood.m_ItemInfo = iteminfo;
        }

        UIMgr.ShowUISync(UIFlag.UI_Desire, mallGood);
    }

    public void RequestShowDanceGroup(uint id)
    {
        MainLogic.SendMsg(new GameMsg_C2S_GetDanceGroupInfo() {m_nGroupID = id});
        // The reply is handled in GetSimpleGroupInfo, which opens the dance group info window.
        MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_SendSimpleDanceGroupInfo);
    }

    void OnGetSomeGoodsResult(GameMsgBase msg)
    {
        MallGood mallGood = null;
        XQHashtable modelInfo = null;
        
        // The cast throws on a wrong message type, so the null test below only catches a null
        // message.
        GameMsg_S2C_MallSomeGoodsResult result = (GameMsg_S2C_MallSomeGoodsResult)msg;
        if (result != null)
        {
            // Only the first entry in key enumeration order is used; if several goods come back,
            // the rest are ignored. The model map below is read the same way.
            foreach (ushort key in result.aGoodMap.Keys)
            {
                mallGood = (MallGood)result.aGoodMap[key];
                break;
            }

            ushort nMaxCount = 0;
            XQHashtable typeGoodMap = MallUtil.CreateTypeGoodMap(result.aGoodMap, ref nMaxCount);
            if (typeGoodMap != null)
            {
                foreach (ushort key in typeGoodMap.Keys)
                {
                    modelInfo = (XQHashtable)typeGoodMap[key];
                    break;
                }
            }

            // The send-wish panel opens only when both a good and a model entry were found.
            if (mallGood != null && modelInfo != null)
            {
                m_SendWishControl.gameObject.SetActive(true);

                m_SendWishControl.InitInfo(m_PlayerInfo, mallGood, modelInfo);
            }
        }
    }

    void OnGetSendWishSuc(GameMsgBase msg)
    {
        GameMsg_S2C_SendFriendDesireSec result = (GameMsg_S2C_SendFriendDesireSec)msg;
        // Replies for any other role are ignored; on a match, the sent item is removed from the
        // wish list and the list is redrawn.
        if (result != null && result.m_nRoleID == m_PlayerInfo.m_nRoleID)
        {
            m_PlayerInfo.m_ListDesire.Remove(result.m_nItemID);
            StartCoroutine(m_WishList.InitWishItemList(m_PlayerInfo.m_ListDesire));

            string str = SystemTips.GetTipsContent("Infocard_SendWishSuc");
            TipsBoxControl.ShowOKTipsBox(str);
        }
    }

    void OnGetSendWishFail(GameMsgBase msg)
    {
        GameMsg_S2C_SendFriendDesireFail result = (GameMsg_S2C_SendFriendDesireFail)msg;

        // The server's error string is used directly as the tips key.
        string str = SystemTips.GetTipsContent(result.m_strError);
        TipsBoxControl.ShowOKTipsBox(str);
    }

    void OnSendFriendApplySuc(GameMsgBase msg)
    {
        GameMsg_S2C_SendFriendApplySuc result = (GameMsg_S2C_SendFriendApplySuc)msg;

        // The tip gets two arguments: an empty first value and the applicant's name second.
        string str = SystemTips.GetTipsContent("Fri_ApplySuc", new string[2]{string.Empty,result.m_strName});
        TipsBoxControl.ShowOKTipsBox(str);
    }

    void OnAcceptFriendSuc(GameMsgBase msg)
    {
        GameMsg_S2C_AcceptApplicationSuc result = (GameMsg_S2C_AcceptApplicationSuc)msg;

        string str = SystemTips.GetTipsContent("Fri_AddFriendSuc", new string[2]{string.Empty,FriendData.GetFriendDisplayName(result.m_FriendInfo.m_nRoleID,result.m_FriendInfo.m_strName)});
        TipsBoxControl.ShowOKTipsBox(str);
    }

    void OnBlackListAddSucc(GameMsgBase msg)
    {
        GameMsg_S2C_AddBlackListSuc result = (GameMsg_S2C_AddBlackListSuc)msg;

        string str = SystemTips.GetTipsContent("Fri_AddBlakListSuc", new string[2]{string.Empty,FriendData.GetFriendDisplayName(result.m_FriendInfo.m_nRoleID,result.m_FriendInfo.m_strName)});
        TipsBoxControl.ShowOKTipsBox(str);
    }

    void GetSimpleGroupInfo(GameMsgBase msg)
    {
        var simpleInfo = ((GameMsg_S2C_SendSimpleDanceGroupInfo)msg).m_GroupInfo;

        UIMgr.ShowUISync(UIFlag.UI_DanceGroupInfo, simpleInfo);
    }

	void ShowVIPEffect(ushort nVIPLevel)
	{
		bool bShow = false;

		// The effect shows only when privilege info exists for the level and grants the exclusive
		// info board; level 0 or an unknown level hides it.
		CVIPPrivilegeInfo info = VIPData.Instance.GetVIPPrivilegeInfoByLevel(nVIPLevel);
		if(info != null)
		{
			if(info.m_bExclusiveSelfInfoBoard)
			{
				bShow = true;
			}
		}

		m_VIPEffect.SetActive(bShow);
	}
}

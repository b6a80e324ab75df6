/*
 * Drives the compact player board and its pop-out detail panel. When enabled, it fills name,
 * level, experience bar and buff badge from NewPlayer.MainPlayer. Network handlers registered in
 * Start keep those values current, and they forward changes to PersonalBoard_Information only
 * while m_AlreadyShowInfo says the panel is open. A board click opens or closes that panel. Most
 * Request methods, called from the panel, first close it through SendFsmEvent and then open
 * another window. The player face render is kept for the whole enable cycle in world UIs, and
 * otherwise follows the owner window's ShowFace/HideFace calls.
 */
using UnityEngine;
using System;

public class PersonalBoard_Control : NetMonoBehaviour
{
    /// <summary>
    /// Moved to a fixed local position in OnEnableEx when the face render is not kept permanently.
    /// </summary>
    [SerializeField]
    GameObject m_BoardBtn;   // 个人信息面板按钮
    [SerializeField]
    UILabel m_PlayerName;    // 玩家姓名
    [SerializeField]
    UILabel m_PlayerLevel;   // 玩家等级
    [SerializeField]
    UISprite m_ExpBar;       // 经验条
    [SerializeField]
    UISprite m_BuffIcon;     // 副本经验buff标志
    [SerializeField]
    Transform m_ShowRectTL;
    [SerializeField]
    Transform m_ShowRectBR;
    [SerializeField]
    Camera m_ShowCamera;
    /// <summary>
    /// Owning window: its UIID decides whether the face is always shown and is passed on when
    /// opening the bag, and it receives the OnBoardToShow message.
    /// </summary>
    [SerializeField]
    UIWnd m_UiBelongTo;

    [SerializeField]
    PersonalBoard_Information m_Infomation;
    [SerializeField]
    PlayMakerFSM m_FSM;
    [SerializeField]
    UISprite m_Blocking;

    // 魅力贵族头像特效
    [SerializeField]
    GameObject m_VIPEffect;

    // 各种新消息提示
    [SerializeField]
    GameObject m_NewMsgTips;
    [SerializeField]
    GameObject m_NewMailTips;
    [SerializeField]
    GameObject m_newQuestTips;

    /// <summary>
    /// Set from NewPlayer.MainPlayer in OnEnableEx; stays null until an enable finds a main player.
    /// </summary>
    NewPlayer m_Player;
    /// <summary>
    /// True while the detail panel is open; OnBoardClick flips it, while OnEnableEx and
    /// SendFsmEvent reset it to false.
    /// </summary>
    bool m_AlreadyShowInfo = false;
    /// <summary>
    /// Becomes true in OnEnableEx for world UIs, and nothing in this class sets it back to false;
    /// while true, ShowFace and HideFace leave the face render alone.
    /// </summary>
    bool m_AlwaysShowFace = false;
    /// <summary>
    /// Layer saved by ShowFace before it switches the player to Player_UI, and written back by
    /// HideFace.
    /// </summary>
    GameLayer m_PrePlayerLayer = GameLayer.Player;

    /// <summary>
    /// Handlers are added once here, not in OnEnableEx, so they stay registered across
    /// disable/enable cycles; the quest listener, in contrast, is added and removed with each
    /// cycle.
    /// </summary>
    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_CHANGE_ROLE_NAME, OnChangeName);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_CHANGE_ROLE_SIGNATURE, OnChangeSignature);

        // 处理升级相关的
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_REFRESH_LEVEL, OnRefreshLevel);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_REFRESH_EXP, OnRefreshExp);

        // 处理基因更新
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_ADD_GENE, OnAddGene);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_DELETE_GENE, OnDelGene);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_CHANGE_DANCEGROUP_NAME, OnChangeDanceGroup);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_COUPLE_GET_COUPLE_INFO_REPLAY, OnGetCoupleReply);

        // Both kinds of separation notice go to the same handler, which just refreshes the couple
        // section.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_COUPLE_LETTER_NOTIFY_BE_SEPARATED, NotifyBeSeparated);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_COUPLE_LETTER_NOTIFY_BE_SEPARATED_NOT_CARE, NotifyBeSeparated);

        // VIP会员信息变更
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_UPDATE_VIP_INFO, OnUpdateVIPInfo);
        // 邮件数
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_MAIL_LIST_COUNT, OnUpdateMailCount);

        // 经验加成信息
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_PLAYER_INFO, OnUpdateExtraExpInfo);
    }

    /// <summary>
    /// Re-fits the face render each frame so it follows the rect corners and camera if they move.
    /// </summary>
    void Update()
    {
        if (m_Player != null)
        {
            m_Player.UpdateUIFaceCamera(m_ShowRectTL.position, m_ShowRectBR.position, m_ShowCamera);
        }
    }

    /// <summary>
    /// If MainPlayer is null, only the quest listener is registered and m_Player keeps whatever it
    /// held before.
    /// </summary>
    public override void OnEnableEx()
    {
        // 注册消息任务刷新提示
        Messenger.AddListener("QuestUpdateTips", SetQuestTips);

        if (NewPlayer.MainPlayer != null)
        {
            m_Player = NewPlayer.MainPlayer;

            // 设置默认的角色名
            m_PlayerName.text = m_Player.RoleAttr.RoleName;
            UpdatePlayerVIPNameColor();
            ShowVIPEffect(true);

            // 设置玩家等级
            m_PlayerLevel.text = "Lv " + m_Player.RoleAttr.Level.ToString();

            // 设置当前经验值百分比
            SetExpBarLength((float)m_Player.RoleAttr.Exp);

            // 获取是否存在副本经验buff
            SetBuffIcon();

            // 初始化自己基本信息
            m_Infomation.HideChangeName();

            // 设置角色头像显示
            m_AlreadyShowInfo = false;
            // Each enable starts with the detail panel closed and the blocking layer hidden.
            m_Blocking.gameObject.SetActive(m_AlreadyShowInfo);
            // World and lantern-world windows keep the face render for the whole enable cycle;
            // other windows create it in ShowFace.
            if (m_UiBelongTo.UIID == UIFlag.UI_World
             || m_UiBelongTo.UIID == UIFlag.UI_LanternWorld)
            {
                m_AlwaysShowFace = true;

                // 显示人物图像
                m_Player.CreateUIFaceCamera(m_ShowRectTL.position, m_ShowRectBR.position, m_ShowCamera);
            }

            // m_AlreadyShowInfo was just set to false, so this test only checks that the face is
            // not always shown.
            if (!m_AlreadyShowInfo && !m_AlwaysShowFace)
            {
                m_BoardBtn.transform.localPosition = new Vector3(12.5f, -50f, 0f);
            }

            SetQuestTips();
            SetMailTips();
        }
    }

    /// <summary>
    /// An invalid VIP record is treated as level 0 when choosing the name color.
    /// </summary>
    void UpdatePlayerVIPNameColor()
    {
        ushort level = 0;
        if (VIPData.Instance.VIPInfo.m_bValid)
        {
            level = VIPData.Instance.VIPInfo.m_nLevel;
        }

        m_PlayerName.color = VIPData.GetVIPNameColor(level);
    }

    /// <summary>
    /// The face render is destroyed only when the player and all three placement references are
    /// still present.
    /// </summary>
    public override void OnDisableEx()
    {
        //注销消息任务刷新提示
        Messenger.RemoveListener("QuestUpdateTips", SetQuestTips);

        // 删除玩家图形
        if (m_Player != null && m_ShowRectTL != null && m_ShowRectBR != null && m_ShowCamera != null)
        {
            m_Player.DestroyUIFaceCamera();
        }
    }

    /// <summary>
    /// An x scale of 90 is a full bar, and exp is clamped to the current level's total. For
    /// example, 300 of 1200 gives 300/1200*90 = 22.5. An exp of 0 hides the bar and sets a tiny
    /// non-zero scale. The total comes from m_Player's current level, not from the caller.
    /// </summary>
    void SetExpBarLength(float exp)
    {
        float mExpBarScaleToFull = 0;

        if (exp == 0)
        {
            mExpBarScaleToFull = 0.01f;
            m_ExpBar.gameObject.SetActive(false);
        }
        else
        {
            m_ExpBar.gameObject.SetActive(true);
            float totalExp = m_Player.RoleAttr.GetTotalExpByLev(m_Player.RoleAttr.Level);
            if (exp > totalExp)
            {
                exp = totalExp;
            }
            mExpBarScaleToFull = exp / totalExp * 90.0f;
        }
        m_ExpBar.transform.localScale = new Vector3(mExpBarScaleToFull, 5.0F, 1.0F);
    }

    /// <summary>
    /// Shows the badge if any gene key passes IsExpGene, and hides it when the collection is empty
    /// or none match.
    /// </summary>
    void SetBuffIcon()
    {
        bool result = false;
        foreach (ushort id in m_Player.RoleGene.AllGene.Keys)
        {
            if (GlobalFunc.IsExpGene(id))
            {
                result = true;
                break;
            }
        }
        m_BuffIcon.gameObject.SetActive(result);
    }

    /// <summary>
    /// Opening fills the panel first and then tells the owner window through SendMessage;
    /// DontRequireReceiver makes a window without OnBoardToShow harmless. Closing only flips the
    /// state.
    /// </summary>
    void OnBoardClick()
    {
        if (!m_AlreadyShowInfo)
        {
            // 设置基本信息
            m_Infomation.InitInfo(m_Player.RoleAttr, m_Player.RoleGene);

            // 通知基类清除掉所有其他面板
            m_UiBelongTo.SendMessage("OnBoardToShow", null, SendMessageOptions.DontRequireReceiver); 
        }

        // 切换状态
        m_AlreadyShowInfo = !m_AlreadyShowInfo;
        m_Blocking.gameObject.SetActive(m_AlreadyShowInfo);
    }

    /// <summary>
    /// Clicking the blocking layer closes the panel by the same path as the Request methods.
    /// </summary>
    void OnBlockingClick()
    {
        // 执行默认操作
        SendFsmEvent();
    }

    // 打开许愿面板
    public void RequestShowWish()
    {
        // 执行默认操作
        SendFsmEvent();
        // Some of the Request methods below pass extra arguments to ShowUISync.
        UIMgr.ShowUISync(UIFlag.UI_MyWish);
    }

    public void RequestShowBag()
    {
        // 执行默认操作
        SendFsmEvent();
       // The owner window's UIID is passed twice to the bag window.
       UIMgr.ShowUISync(UIFlag.UI_ItemBag, this.m_UiBelongTo.UIID, this.m_UiBelongTo.UIID);
    }

    // 任务框
    public void RequestShowQuest()
    {
        // The pending count is reset first, but the tip is then recomputed from HasUnQuestReward,
        // not from that count.
        QuestData.UpdateNewQuestCount(0);
        SetQuestTips();

        // 执行默认操作
        SendFsmEvent();
        UIMgr.ShowUISync(UIFlag.UI_Quest);
    }

    // 打开邮件列表
    public void RequestShowMail()
    {
        // As with quests, the tip is recomputed from HasUnReadMail after the count reset.
        MailData.UpdateNewMailCount(0);
        SetMailTips();

        SendFsmEvent();
        UIMgr.ShowUISync(UIFlag.UI_Mail);
    }

    // 魅力贵族
    public void RequestShowVIP()
    {
        // 执行默认操作
        SendFsmEvent();
        UIMgr.ShowUISync(UIFlag.UI_VIP);
    }

    // buff面板
    public void RequestShowBuff()
    {
        // Opens the buff window only when the BuffBar switch is on; the detail panel is not closed
        // here.
        if (StaticData.SysMgr.GetFunctionState(FunctionSwitch.BuffBar))
        {
            UIMgr.ShowUISync(UIFlag.UI_PlayerBuff);
        }
    }

    // 社会关系
    public void RequestShowSocial()
    {
        SendFsmEvent();
        UIMgr.ShowUISync(UIFlag.UI_Friend, FriendType.FriendList);
    }

    public void RequestShowDanceGroup()
    {
        if (MyDanceGroupData.m_HasDanceGroup)
        {
            SendFsmEvent();
            UIMgr.ShowUISync(UIFlag.UI_MyDanceGroup);
        }
    }

    public void RequestShowCouple()
    {
        // Needs both a couple flag and a non-zero couple role id to open that role's info card;
        // otherwise the reminder window opens instead.
        if (CoupleData.m_HasCouple && CoupleData.m_MyCoupleInfo.m_CoupleRoleId != 0)
        {
            SendFsmEvent();
            MainLogic.RequestViewInfocard(CoupleData.m_MyCoupleInfo.m_CoupleRoleId);
        }
        else
        {
            UIMgr.ShowUISync(UIFlag.UI_Couple_Remind);
        }
    }

    public void RequestShowCoupleInfo()
    {
        if (CoupleData.m_HasCouple)
        {
            SendFsmEvent();
            UIMgr.ShowUISync(UIFlag.UI_Couple_Info);
        }
        else
        {
            UIMgr.ShowUISync(UIFlag.UI_Couple_Remind);
        }
    }

    public void RequestCoupleSeparate()
    {
        if (CoupleData.m_HasCouple)
        {
            SendFsmEvent();
            UIMgr.ShowUISync(UIFlag.UI_Couple_Separate);
        }
    }

    /// <summary>
    /// Null or empty names are ignored; the server's answer comes back in OnChangeName.
    /// </summary>
    public void RequestChangeName(string str)
    {
        if (!string.IsNullOrEmpty(str))
        {
            GameMsg_C2S_ChangeRoleName foo = new GameMsg_C2S_ChangeRoleName();
            foo.m_strRoleName = str;

            MainLogic.SendMsg(foo);
        }
    }

    public void RequestChangeSignature(string str)
    {
        // Sends only when the new text differs from the stored signature by culture-sensitive
        // CompareTo; the answer comes back in OnChangeSignature.
        if (str.CompareTo(m_Player.RoleAttr.Signature) != 0)
        {
            GameMsg_C2S_ChangeSignature foo = new GameMsg_C2S_ChangeSignature();
            foo.m_strChangeSignature = str;

            MainLogic.SendMsg(foo);
        }
    }

    void OnChangeName(GameMsgBase msg)
    {
        GameMsg_S2C_ChangeRoleName retmsg = (GameMsg_S2C_ChangeRoleName)msg;
        // Messages for other role ids are ignored.
        if (retmsg.m_nRoleId == NewPlayer.MainPlayer.RoleAttr.RoleID)
        {
            string strTipsID = string.Empty;
            // Result 0 is success; 2 maps to Error_1 and 1 to Error_2; any other code leaves
            // strTipsID as string.Empty.
            if (retmsg.m_nRes == 0)
            {
                m_PlayerName.text = retmsg.m_str;
                if (m_AlreadyShowInfo)
                {
                    m_Infomation.UpdateNewName(retmsg.m_str);
                }

                strTipsID = SystemTips.GetTipsContent("World_ChangeNameSuc");
            }
            else
            if (retmsg.m_nRes == 2)
            {
                strTipsID = SystemTips.GetTipsContent("World_ChangeNameError_1");
            }
            else if (retmsg.m_nRes == 1)
            {
                strTipsID = SystemTips.GetTipsContent("World_ChangeNameError_2");
            }
            else if (retmsg.m_nRes == 3)
            {
                strTipsID = SystemTips.GetTipsContent("World_ChangeNameError_3");
            }

            TipsBoxControl.ShowOKTipsBox(strTipsID);
        }
    }

    void OnChangeDanceGroup(GameMsgBase msg)
    {
        GameMsg_S2C_ChangeDanceGroupName retmsg = (GameMsg_S2C_ChangeDanceGroupName)msg;

        // Applied only for this player's role and only while the panel is open.
        if (retmsg.m_nRoleID == NewPlayer.MainPlayer.RoleAttr.RoleID &&
            m_AlreadyShowInfo)
        {
            m_Infomation.UpdateNewDanceGroup(retmsg.m_strDanceGroup);
        }
    }

    void OnChangeSignature(GameMsgBase msg)
    {
        GameMsg_S2C_ChangeSignature retmsg = (GameMsg_S2C_ChangeSignature)msg;
        if (retmsg != null)
        {
            string strTipsID = string.Empty;
            if (retmsg.m_nRes == 0)
            {
                if (m_AlreadyShowInfo)
                {
                    m_Infomation.UpdateNewSignature(retmsg.m_str);

                }

                strTipsID = SystemTips.GetTipsContent("World_ChangeSignatureSuc");
            }
            else
            {
                if (m_AlreadyShowInfo)
                {
                    m_Infomation.UpdateNewSignature(m_Player.RoleAttr.Signature);
                }

                strTipsID = SystemTips.GetTipsContent("World_ChangeSignatureError");
            }

            TipsBoxControl.ShowOKTipsBox(strTipsID);
        }
    }

    /// <summary>
    /// The board shows the level from the message, but the bar's total uses m_Player's stored level
    /// in SetExpBarLength; the panel receives both values from the message.
    /// </summary>
    void OnRefreshLevel(GameMsgBase msg)
    {
        GameMsg_S2C_RefreshLevel retMsg = (GameMsg_S2C_RefreshLevel)msg;
        if (retMsg != null)
        {
            // 设置玩家等级
            m_PlayerLevel.text = "Lv " + retMsg.nLevel.ToString();

            // 设置当前经验值百分比
            SetExpBarLength((float)retMsg.nExp);

            if (m_AlreadyShowInfo)
            {
                m_Infomation.UpdateLevAndExp(retMsg.nLevel, retMsg.nExp);
            }
        }
    }

    void OnRefreshExp(GameMsgBase msg)
    {
        GameMsg_S2C_RefreshExp retMsg = (GameMsg_S2C_RefreshExp)msg;
        if (retMsg != null)
        {
            // 设置当前经验值百分比
            SetExpBarLength((float)retMsg.nExp);

            if (m_AlreadyShowInfo)
            {
                // The level comes from m_Player, since this message carries only experience.
                m_Infomation.UpdateLevAndExp(m_Player.RoleAttr.Level, retMsg.nExp);
            }
        }
    }

    /// <summary>
    /// Adding and removing genes are handled the same way, by rescanning all of the player's genes.
    /// </summary>
    void OnAddGene(GameMsgBase msg)
    {
        SetBuffIcon();

        if (m_AlreadyShowInfo)
        {
            m_Infomation.SetBuffInfo(m_Player.RoleGene);
        }
    }

    void OnDelGene(GameMsgBase msg)
    {
        SetBuffIcon();

        if (m_AlreadyShowInfo)
        {
            m_Infomation.SetBuffInfo(m_Player.RoleGene);
        }
    }

    void OnGetCoupleReply(GameMsgBase msg)
    {
        if (m_AlreadyShowInfo)
        {
            m_Infomation.UpdateCoupleInfo();
        }
    }

    /// <summary>
    /// Shares its logic with OnGetCoupleReply.
    /// </summary>
    void NotifyBeSeparated(GameMsgBase msg)
    {
        if (m_AlreadyShowInfo)
        {
            m_Infomation.UpdateCoupleInfo();
        }
    }

    void RefreshCoupleName(GameMsgBase msg)
    {
        if (m_AlreadyShowInfo)
        {
            m_Infomation.UpdateCoupleName();
        }
    }

    // 触发Fsm事件
    void SendFsmEvent()
    {
        m_AlreadyShowInfo = false;
        m_Blocking.gameObject.SetActive(m_AlreadyShowInfo);
        m_FSM.Fsm.Event("OnClick");
    }

    // 被基类调用
    void ShowFace()
    {
        ShowVIPEffect(true);

        if (!m_AlwaysShowFace && m_Player != null)
        {
            m_PrePlayerLayer = m_Player.m_CurrentPlayerLayer;
            m_Player.m_CurrentPlayerLayer = GameLayer.Player_UI;
            m_Player.RefashPlayerLayerTo(GameLayer.Player);

            // 显示人物图像
            m_Player.CreateUIFaceCamera(m_ShowRectTL.position, m_ShowRectBR.position, m_ShowCamera);
        }
    }

    // 被基类调用
    void HideFace()
    {
        // 美丽贵族头像特效
        ShowVIPEffect(false);

        // 隐藏人物图像
        if (!m_AlwaysShowFace && m_Player != null)
        {
            m_Player.DestroyUIFaceCamera();

            m_Player.m_CurrentPlayerLayer = m_PrePlayerLayer;
            m_Player.RefashPlayerLayerTo(GameLayer.Player_UI);
        }
    }

    /// <summary>
    /// VIP状态变化
    /// </summary>
    void OnUpdateVIPInfo(GameMsgBase msg)
    {
        GameMsg_S2C_UpdateVIPInfo retmsg = (GameMsg_S2C_UpdateVIPInfo)msg;
        if (retmsg != null)
        {
            // Name colors are refreshed on both board and panel regardless of whether the panel is
            // open.
            UpdatePlayerVIPNameColor();
            m_Infomation.UpdatePlayerVIPNameColor();

            ShowVIPEffect(true);

            // 刷新buff显示
            if (m_AlreadyShowInfo)
            {
                m_Infomation.SetBuffInfo(m_Player.RoleGene);
            }
        }
    }

    /// <summary>
    /// 美丽贵族头像特效
    /// </summary>
    void ShowVIPEffect(bool bShow)
    {
        bool bShowEffect = false;

        do 
        {
            if (!bShow)
            {
                break;
            }

            if (!VIPData.Instance.VIPInfo.m_bValid)
            {
                break;
            }

            CVIPPrivilegeInfo privilegeInfo = VIPData.Instance.GetVIPPrivilegeInfoByLevel(VIPData.Instance.VIPInfo.m_nLevel);
            if (privilegeInfo == null)
            {
                break;
            }

            if (!privilegeInfo.m_bExclusiveSelfInfoBoard)
            {
                break;
            }

            bShowEffect = true;
        } while (false);

        m_VIPEffect.SetActive(bShowEffect);
    }

    // 更新新邮件数
    void OnUpdateMailCount(GameMsgBase NetMsg)
    {
        SetMailTips();
    }

    void SetQuestTips()
    {
        m_newQuestTips.SetActive(QuestData.HasUnQuestReward());
        SetNewMsgTips();
    }

    void SetMailTips()
    {
        m_NewMailTips.SetActive(MailData.HasUnReadMail());
        SetNewMsgTips();
    }

    /// <summary>
    /// The combined indicator is on when either mail or quest tips apply.
    /// </summary>
    void SetNewMsgTips()
    {
        m_NewMsgTips.SetActive(MailData.HasUnReadMail() || QuestData.HasUnQuestReward());
    }

    // 经验加成更新
    private void OnUpdateExtraExpInfo(GameMsgBase msg)
    {
        // 刷新buff显示
        if (m_AlreadyShowInfo)
        {
            m_Infomation.SetBuffInfo(m_Player.RoleGene);
        }
    }
}

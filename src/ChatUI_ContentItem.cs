/*
 * Holds one chat entry's visuals: the text label, a horn sprite, a VIP mark and particle, a voice
 * group, and a pool of emoticon sprites that ChatBubble reuses. InitData must run before anything
 * reads the channel layout, because the CurChatInfo setter positions the horn from m_LineContents
 * and m_FontScale. InitData therefore sets those two first, then assigns the info, then resets the
 * VIP and voice state. Clicking the item opens the friend option list for the other participant.
 * Voice playback goes through ChatUI_Ctrl.Singletion, which calls back StartPlayVoice and EndVoice
 * to swap the icon and the animation.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChatUI_ContentItem : MonoBehaviour
{
    [SerializeField]
    private UILabel contentLabel;
    [SerializeField]
    private UISprite contentSprite;
    [SerializeField]
    private UISprite vipSprite;			// VIP标记
    [SerializeField]
    private GameObject m_PrefabVIPParticle;
    [SerializeField]
    private ControlParticleShow m_ControlShow;
    [SerializeField]
    private UISprite m_VoiceBg;
    [SerializeField]
    private GameObject m_Voice;
    [SerializeField]
    private GameObject m_VoiceSprite;
    [SerializeField]
    private GameObject m_VocieAnimation;

    [SerializeField]
    private UISprite m_HornContentSprite;
    [SerializeField]
    private UISprite m_HornContent_TL;
    [SerializeField]
    private UISprite m_HornContent_BR;

    [HideInInspector]
    public FriendUI_OptionList m_FriendOptionList;
    /// <summary>
    /// item中动态创建的sprite占用数量
    /// </summary>
    [HideInInspector]
    public int m_OccupyCount;
    /// <summary>
    /// Set by InitData. The line count drives the horn's y position and the VIP particle's height.
    /// </summary>
    [HideInInspector]
    public List<string> m_LineContents;
    /// <summary>
    /// 动态添加的sprite对象列表
    /// </summary>
    [HideInInspector]
    public List<UISprite> m_ItemSprites = new List<UISprite>();
    /// <summary>
    /// 聊天内容
    /// </summary>
    [HideInInspector]
    public UILabel ContentLabel
    {
        get { return contentLabel; }
    }

    ChatInfo m_CurChatInfo;
    /// <summary>
    /// An int, so the horn's y offset uses integer division: 3 lines at scale 25 give 3 * 25 / 2 =
    /// 37, not 37.5.
    /// </summary>
    int m_FontScale;
    /// <summary>
    /// Created on first need by SetVIPParticle, then reused and toggled.
    /// </summary>
    GameObject m_VIPParticle;

    [HideInInspector]
    /// <summary>
    /// 聊天信息
    /// </summary>
    public ChatInfo CurChatInfo 
    {
        get { return m_CurChatInfo; }
        // Picks the horn sprite, positions and text color from the channel. World and Global show
        // a horn sized by ChatParam, while System and other channels hide it. For World with 2
        // lines at scale 20, the horn's y is 2 + 20 - BigHornScale.y / 2 - 3. Only System and the
        // default branch reset effectStyle.
        set
        {
            m_CurChatInfo = value;
            switch (m_CurChatInfo.Channel)
            {
                case (byte)ChatChannel.World:
                    contentSprite.enabled = true;
                    contentSprite.spriteName = "dalaba";
                    contentSprite.transform.localPosition = 
                        new Vector3(ChatParam.BigHornScale.x, 2 + m_LineContents.Count * m_FontScale / 2 - ChatParam.BigHornScale.y / 2f - 3f, -1f);
                    contentSprite.transform.localScale = new Vector3(ChatParam.BigHornScale.x, ChatParam.BigHornScale.y, 1f);
                    contentLabel.transform.localPosition = new Vector3(ChatParam.BigHornScale.x, 0f, -2f);
                    contentLabel.color = GetColorHelp(88, 199, 255);
                    break;
                case (byte)ChatChannel.Global:
                    contentSprite.enabled = true;
                    contentSprite.spriteName = "xiaolaba";
                    contentSprite.transform.localPosition =
                        new Vector3(ChatParam.BigHornScale.x, m_LineContents.Count * m_FontScale / 2 - ChatParam.SmallHornScale.y / 2f - 3f, 0f);
                    contentSprite.transform.localScale = new Vector3(ChatParam.SmallHornScale.x, ChatParam.SmallHornScale.y, 1f);
                    contentLabel.transform.localPosition = new Vector3(ChatParam.BigHornScale.x, 0f, -2f);
                    contentLabel.color = GetColorHelp(255, 182, 46);
                    break;
                case (byte)ChatChannel.System:
                    contentSprite.enabled = false;
                    contentSprite.transform.localPosition = Vector3.zero;
                    contentLabel.transform.localPosition = new Vector3(0f, 0f, -2f);
                    contentLabel.effectStyle = UILabel.Effect.None;
                    contentLabel.color = GetColorHelp(98, 255, 0);
                    break;
                default:
                    contentSprite.enabled = false;
                    contentSprite.transform.localPosition = Vector3.zero;
                    contentLabel.transform.localPosition = new Vector3(0f, 0f, -2f);
                    contentLabel.effectStyle = UILabel.Effect.None;

                    // Private overrides the channel color with the message's own TxtColor.
                    // Channels not handled in SetChatChannelContColor keep the label's previous
                    // color.
                    SetChatChannelContColor(contentLabel, m_CurChatInfo.Channel);
                    if (m_CurChatInfo.Channel == (byte)ChatChannel.Private)
                    {
                        contentLabel.color = GlobalFunc.GetColor(m_CurChatInfo.TxtColor);
                    }

                    break;
            }
        }
    }

    /// <summary>
    /// True until InitData clears it through StopPlayVoice; StartPlayVoice sets it again.
    /// </summary>
    public bool AutoStop
    {
        get { return m_AutoStop; }
    }

    /// <summary>
    /// VIP标记
    /// </summary>
    public UISprite VIPSprite
    {
        get { return vipSprite; }
    }
    // 语音图片
    public UISprite VoiceBg
    {
        get { return m_VoiceBg; }
    }

    public GameObject VoiceSprite
    {
        get { return m_VoiceSprite; }
    }
    public GameObject VocieAnimation
    {
        get { return m_VocieAnimation; }
    }

    public UISprite HornSprite
    { 
        get { return contentSprite; } 
    }

    public UISprite HornContentSprite
    {
        get { return m_HornContentSprite; }
    }

    public UISprite HornContent_TL
    {
        get { return m_HornContent_TL; }
    }

    public UISprite HornContent_BR
    {
        get { return m_HornContent_BR; }
    }
    // 语音背景
    public GameObject VoiceGroup
    {
        get { return m_Voice; }
    }

    public string VoiceUrl
    {
        get { return m_VoiceUrl; }
    }

    void Start()
    {
        GlobalFunc.SetFont(gameObject);
    }

    /// <summary>
    /// Stores the url that EndVoice(url) compares against. InitVoice clears the url, so this must
    /// be called after InitData to take effect. needCollider turns clicking on the voice background
    /// on or off.
    /// </summary>
    public void SetVoiceInfo(string url, int seconds, bool needCollider)
    {
        m_VoiceUrl = url;
        m_VoiceSecond = seconds;

        m_VoiceBg.collider.enabled = needCollider;
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    /// <param name="info"></param>
    /// <param name="lineContents"></param>
    public void InitData(ChatInfo info, List<string> lineContents, int fontScale)
    {
        // Order matters: the line list and font scale must be set before the CurChatInfo setter
        // reads them, and InitVIP resets state that SetVIPParticle may set later.
        contentLabel.effectStyle = UILabel.Effect.None;

        StopPlayVoice();

        m_FontScale = fontScale;
        m_LineContents = lineContents;
        CurChatInfo = info;

        InitVIP();
        InitVoice();
    }

    /// <summary>
    /// Targets the receiver when set and not the main player, but a sender who is not the main
    /// player overrides it. If neither qualifies, the name stays empty and nothing opens. The faze
    /// channel never opens the list. Otherwise the list shows four options anchored to this item.
    /// </summary>
    private void OnChatShowItemClickEvent()
    {
        if (m_FriendOptionList != null)
        {
            if (m_CurChatInfo.Channel == (int)ChatChannel.faze)
            {
                return;
            }
            uint RoleId = 0;
            string RoleName = string.Empty;
            uint recRoleid = m_CurChatInfo.RecRoleId;
            if (recRoleid != 0 && !NewPlayer.IsMainPlayer(recRoleid))
            {
                RoleId = recRoleid;
                RoleName = m_CurChatInfo.RecRoleName;
            }
            uint sendRoleId = m_CurChatInfo.SendRoleId;
            if (!NewPlayer.IsMainPlayer(sendRoleId))
            {
                RoleId = sendRoleId;
                RoleName = m_CurChatInfo.SendRoleName;
            }

            if (string.IsNullOrEmpty(RoleName))
                return;

            FriendInfo curFriend = new FriendInfo();
            curFriend.m_nRoleID = RoleId;
            curFriend.m_strRoleName = RoleName;
            curFriend.m_nSex = m_CurChatInfo.ClickSex;
            curFriend.m_bIsVIP = m_CurChatInfo.m_bIsVIP;
            curFriend.m_nVIPLevel = m_CurChatInfo.m_nVIPLevel;
            

            m_FriendOptionList.m_CurSelFriend = curFriend;
            m_FriendOptionList.m_CurSelFriendType = FriendType.ChatContent;

            OptionType[] option;
            option = new OptionType[] { OptionType.Scan, OptionType.Private, OptionType.Add, OptionType.Forbid };
            m_FriendOptionList.Show(option, transform);
        }
    }

    /// <summary>
    /// 设置聊天内容文字颜色
    /// </summary>
    /// <param name="pLabel">聊天文字</param>
    /// <param name="nChannelID">聊天频道</param>
    private void SetChatChannelContColor(UILabel pLabel, byte nChannelID)
    {
        // 势力聊天内容的文字颜色
        if (nChannelID == (int)ChatChannel.faze)
        {
            // Sets a fixed color for the faze, Team and Current channels only; the Current color
            // 247/255 is about 0.969 in each channel.
            Color faze = new Color(185f / 255f, 20f / 255f, 98f / 255f, 1f);
            pLabel.color = faze;
        }

        // 队伍聊天内容的文字颜色
        if (nChannelID == (int)ChatChannel.Team)
        {
            Color teamcont = new Color(225f / 255f, 88f / 255f, 0.98f, 1f);
            pLabel.color = teamcont;
        }

        // 附近玩家聊天内容的文字颜色
        if (nChannelID == (int)ChatChannel.Current)
        {
            Color neighcont = new Color(247f / 255f, 247f / 255f, 247f / 255f, 1f);
            pLabel.color = neighcont;
        }
    }

    /// <summary>
    /// Converts 0 to 255 components to a fully opaque color: (88, 199, 255) becomes about (0.345,
    /// 0.780, 1).
    /// </summary>
    private Color GetColorHelp(float r, float g, float b)
    {
        float redColor = r / 255f;
        float greenColor = g / 255f;
        float blueColor = b / 255f;
        return new Color(redColor, greenColor, blueColor, 1);
    }

    #region Motion
    /// <summary>
    /// Hides every pooled sprite and marks all of them free, but keeps them in the list.
    /// </summary>
    public void DisableAll()
    {
        foreach(var itemSprite in m_ItemSprites)
        {
            itemSprite.gameObject.SetActive(false);
        }
        m_OccupyCount = 0;
    }
    #endregion

    #region VIP Font Effect
    /// <summary>
    /// 初始化VIP时屏蔽一切状态；
    /// </summary>
    public void InitVIP()
    {
        // Hides the VIP mark and particle and detaches the particle from m_ControlShow.
        vipSprite.gameObject.SetActive(false);
        if (m_VIPParticle != null)
        {
            m_VIPParticle.SetActive(false);
        }
        if (m_ControlShow != null)
        {
            m_ControlShow.SetVipParticle(null);
        }
    }
    /// <summary>
    /// 设置VIP特效；
    /// </summary>
    /// <param name="nVIPLevel"></param>
    public void SetVIPParticle(ushort nVIPLevel)
    {
        // Shows the particle only for levels 1 to VIPMaxLevel, only on the Global or World
        // channels, and only when that level's privilege has m_bSpeakerFontEffe. Its y scale is
        // the line count, so 3 lines give a scale of (1, 3, 1). This reads m_LineContents, so
        // InitData must run first.
        if (nVIPLevel <= 0 || nVIPLevel > VIPData.Instance.VIPMaxLevel) { return; }
        if (CurChatInfo.Channel == (int)ChatChannel.Global || CurChatInfo.Channel == (int)ChatChannel.World)
        {
            CVIPPrivilegeInfo info = VIPData.Instance.GetVIPPrivilegeInfoByLevel(nVIPLevel);
            if (info != null && info.m_bSpeakerFontEffe)
            {
                if (m_VIPParticle == null)
                    CreateVIPParticle();
                // 控制Particle特效大小；
                Vector3 scale = Vector3.one;
                scale.y *= m_LineContents.Count;
                m_VIPParticle.transform.localScale = scale;
                m_VIPParticle.SetActive(true);
                if (m_ControlShow != null && m_VIPParticle != null) m_ControlShow.SetVipParticle(m_VIPParticle);
            }
        }
    }
    /// <summary>
    /// 获取一个GameObject跟节点达到角色为Scale的倒数；
    /// </summary>
    /// <param name="go"></param>
    /// <returns></returns>
    private Vector3 GetRootScale(GameObject go)
    {
        // Multiplies the local scales of every ancestor and returns the reciprocal: a parent at
        // 0.5 under a grandparent at 0.01 gives a product of 0.005 and a result of 200.
        Vector3 scale = Vector3.one;
        Transform trans = go.transform;
        while (trans.parent != null)
        {
            trans = trans.parent;
            scale.x *= trans.localScale.x;
            scale.y *= trans.localScale.y;
            scale.z *= trans.localScale.z;
        }
        Vector3 result = new Vector3(1 / scale.x, 1 / scale.y, 1 / scale.z);
        return result;
    }
    /// <summary>
    /// 创建VIP粒子；
    /// </summary>
    private void CreateVIPParticle()
    {
        // Copies the prefab's local position and rotation after parenting; the scale is set by
        // SetVIPParticle.
        m_VIPParticle = (GameObject)Object.Instantiate(m_PrefabVIPParticle);
        m_VIPParticle.transform.parent = gameObject.transform;
        m_VIPParticle.transform.localPosition = m_PrefabVIPParticle.transform.localPosition;
        m_VIPParticle.transform.localRotation = m_PrefabVIPParticle.transform.localRotation;
    }
    #endregion

    #region Voice
    /// <summary>
    /// 播放语音
    /// </summary>
    void OnVoicePlayClick()
    {
        // Hands this item to the shared chat controller; nothing happens if there is none.
        if (ChatUI_Ctrl.Singletion != null)
        {
            ChatUI_Ctrl.Singletion.PlayVoice(this);
        }
    }

    /// <summary>
    /// 开始播放
    /// </summary>
    public void StartPlayVoice()
    {
        // Swaps the static icon for the animation and sets AutoStop.
        PlayVoiceAnimation();
        m_AutoStop = true;
    }

    /// <summary>
    /// 语音播放动效
    /// </summary>
    private void PlayVoiceAnimation()
    {
        // The static icon and the animation are shown one at a time; EndVoiceAnimation reverses
        // this.
        m_VoiceSprite.SetActive(false);
        m_VocieAnimation.SetActive(true);
    }

    /// <summary>
    /// 停止播放
    /// </summary>
    public void StopPlayVoice()
    {
        // Only clears the flag; the animation keeps running until an EndVoice call.
        m_AutoStop = false;
    }

    /// <summary>
    /// Stops the animation only when the url matches the one stored by SetVoiceInfo.
    /// </summary>
    public void EndVoice(string url)
    {
        if (url.Equals(m_VoiceUrl))
        {
            EndVoiceAnimation();
        }
    }

    /// <summary>
    /// 统一停止调用是否为当前item
    /// </summary>
    public void EndVoice()
    {
        // Stops the animation whatever url this item holds.
        EndVoiceAnimation();
    }

    /// <summary>
    /// 停止视频动效
    /// </summary>
    private void EndVoiceAnimation()
    {
        m_VocieAnimation.SetActive(false);
        m_VoiceSprite.SetActive(true);
    }

    /// <summary>
    /// Clears the stored url, shows the voice group only for voice messages, and resets it to the
    /// static icon.
    /// </summary>
    private void InitVoice()
    {
        m_VoiceUrl = string.Empty;
        m_Voice.SetActive(m_CurChatInfo.m_nIsVoice);

        m_VocieAnimation.SetActive(false);
        m_VoiceSprite.SetActive(true);

        
    }

    // 语音地址
    private string m_VoiceUrl = string.Empty;
    // 语音时长
    private int m_VoiceSecond;
    // 是否在播放语音
    private bool m_IsPlayVoice;
    /// <summary>
    /// Starts true, so AutoStop reads true before any playback call.
    /// </summary>
    private bool m_AutoStop = true;
    #endregion
}

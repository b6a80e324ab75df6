/*
 * Fills and maintains the detailed personal info panel. InitInfo loads name, level, signature,
 * sex, constellation, experience, buffs, dance group and couple data, then starts the photo
 * coroutine. PersonalBoard_Control calls the Update and Set methods as server replies arrive.
 * Click handlers forward to the control's Request methods. While signature input is active
 * (m_IsInput), a click instead commits the signature through OnFinishInput. The static Instance
 * refers to the last object that ran Awake and is cleared in OnDestroy.
 */
using UnityEngine;
using System.Collections;

public class PersonalBoard_Information : MonoBehaviour
{
    [SerializeField]
    PersonalBoard_Control m_Control;
    [SerializeField]
    GameObject m_ChangeName;
    [SerializeField]
    UILabel m_PlayerName;
    [SerializeField]
    UILabel m_PlayerConstellation;
    [SerializeField]
    UILabel m_PlayerLevel;
    [SerializeField]
    UILabel m_PlayerExp;
    [SerializeField]
    UILabel m_MyDanceGroup;

    [SerializeField]
    UILabel m_CoupleName;
    [SerializeField]
    UILabel m_CoupleDate;
    [SerializeField]
    UILabel m_CoupleWord;
    [SerializeField]
    UILabel m_CoupleDateWord;      // 情侣领取礼物和成为情侣时的日期前面的文字

    [SerializeField]
    UISprite m_PlayerSexBoy;
    [SerializeField]
    UISprite m_PlayerSexGirl;
    [SerializeField]
    UISprite m_ConsIcon;
    [SerializeField]
    UISprite m_ExpBar;
    [SerializeField]
    UISprite[] m_BuffIcon;
    [SerializeField]
    Transform m_BuffShowDock;
    [SerializeField]
    float m_BuffGapLength;

    // 修改昵称
    [SerializeField]
    UIInput m_PlayerNewName;
    [SerializeField]
    UIInput m_PlayerSignature;
    [SerializeField]
    UILabel m_PlayerSignCount;

    // 角色形象
    [SerializeField]
    GameObject m_PhotoObject;
    [SerializeField]
    UITexture m_PhotoTexture;
    [SerializeField]
    GameObject m_PhotoLoading;

    // 魅力贵族
    [SerializeField]
    GameObject m_btnVIP;

    // 玩家许愿
    [SerializeField]
    GameObject m_btnWish;

    /// <summary>
    /// Set by OnStartInput and cleared by OnFinishInput; while true, Update refreshes the counter
    /// and clicks commit the signature.
    /// </summary>
    bool m_IsInput;

    public static PersonalBoard_Information Instance
    {
        get
        {
            return m_Instance;
        }
    }
    static PersonalBoard_Information m_Instance;

    void Awake()
    {
        m_Instance = this;
    }

    void OnDestroy()
    {
        m_Instance = null;
    }

    /// <summary>
    /// The counter shows curCharCount/2 against 50 with integer division; for example, 37
    /// characters shows "18/50".
    /// </summary>
    void Update()
    {
        if (m_IsInput && m_PlayerSignature.text != null)
        {
            m_PlayerSignCount.text = (m_PlayerSignature.curCharCount / 2).ToString() + "/" + 50.ToString();
        }
    }

    // 打开基本信息面板时候的初始化工作
    public void InitInfo(PlayerAttr roleArrt, PlayerGene roleGene)
    {
        if (roleArrt != null)
        {
            m_PlayerName.text = roleArrt.RoleName;
            UpdatePlayerVIPNameColor();
            m_PlayerLevel.text = "Lv " + roleArrt.Level.ToString();
            m_PlayerSignature.text = roleArrt.Signature;
            m_PlayerSignCount.text = (m_PlayerSignature.curCharCount / 2).ToString() + "/" + 50.ToString();

            m_PlayerSexBoy.gameObject.SetActive(roleArrt.IsBoy);
            m_PlayerSexGirl.gameObject.SetActive(!roleArrt.IsBoy);

            m_PlayerConstellation.text = SystemTips.GetTipsContent(roleArrt.GetConstellationByID(roleArrt.Constellation));
            // The sprite index is the constellation value plus 2; for example, Constellation 3
            // selects "xingzuo_5".
            m_ConsIcon.spriteName = "xingzuo_" + (roleArrt.Constellation + 2).ToString();

            // The label shows raw experience over the level total, and the bar uses the same
            // total.
            float totalExp = roleArrt.GetTotalExpByLev(roleArrt.Level);
            m_PlayerExp.text = roleArrt.Exp.ToString() + "/" + totalExp.ToString();
            SetExpBarLength((float)roleArrt.Exp, totalExp);

            // 设置buff信息
            SetBuffInfo(roleGene);

            // 隐藏改名输入框
            m_ChangeName.SetActive(false);

            if (MyDanceGroupData.m_HasDanceGroup)
            {
                m_MyDanceGroup.text = MyDanceGroupData.m_MyGroupInfo.m_strGroupName;
            }
            else
            {
                m_MyDanceGroup.text = string.Empty;
            }

            UpdateCoupleInfo();

            // When m_bHideForIos is set, the wish and VIP buttons are hidden.
            HideForIOSReview();

            // 设置自己的照片
            StartCoroutine(SetImage(roleArrt.RoleID));
        }
    }

    public void HideChangeName()
    {
        m_ChangeName.SetActive(false);
    }

    public void UpdateNewName(string newName)
    {
        m_PlayerName.text = newName;
    }

    public void UpdateNewDanceGroup(string newDanceGroup)
    {
        m_MyDanceGroup.text = newDanceGroup;
    }

    public void UpdateNewSignature(string newSignature)
    {
        m_PlayerSignature.text = newSignature;
        m_PlayerSignCount.text = (m_PlayerSignature.curCharCount / 2).ToString() + "/" + 50.ToString();
    }

    /// <summary>
    /// The total comes from the given level through MainPlayer's attributes, not from the level
    /// already on screen.
    /// </summary>
    public void UpdateLevAndExp(ushort lev, uint exp)
    {
        // 设置玩家等级
        m_PlayerLevel.text = "Lv " + lev.ToString();

        // 设置当前经验值百分比
        float totalExp = NewPlayer.MainPlayer.RoleAttr.GetTotalExpByLev(lev);
        m_PlayerExp.text = exp.ToString() + "/" + totalExp.ToString();
        SetExpBarLength((float)exp, totalExp);
    }

    public void UpdateCoupleName()
    {
        m_CoupleName.text = CoupleData.m_MyCoupleInfo.m_CoupleName;
    }

    /// <summary>
    /// Dates are stored as seconds from 1970 and shown as yyyy-MM-dd. Married couples show the
    /// wedding date; otherwise the couple date is shown. Without a couple, name and date are
    /// cleared but the unmarried wording stays.
    /// </summary>
    public void UpdateCoupleInfo()
    {
        if (CoupleData.m_HasCouple)
        {
            m_CoupleName.text = CoupleData.m_MyCoupleInfo.m_CoupleName;
            if (CoupleData.m_MyCoupleInfo.m_HasMarried)
            {
                m_CoupleWord.text = SystemTips.GetTipsContent("Couple_WordHasMarried");
                m_CoupleDateWord.text = SystemTips.GetTipsContent("Couple_DateHasMarried");
                m_CoupleDate.text = GlobalFunc.GetDateTimeByInt32From1970((int)CoupleData.m_MyCoupleInfo.m_WeddingDate).ToString("yyyy-MM-dd");
            }
            else
            {
                m_CoupleWord.text = SystemTips.GetTipsContent("Couple_WordNotMarry");
                m_CoupleDateWord.text = SystemTips.GetTipsContent("Couple_DateNotMarry");
                m_CoupleDate.text = GlobalFunc.GetDateTimeByInt32From1970((int)CoupleData.m_MyCoupleInfo.m_CoupleDate).ToString("yyyy-MM-dd");
            }
        }
        else
        {
            m_CoupleName.text = string.Empty;
            m_CoupleDate.text = string.Empty;
            m_CoupleWord.text = SystemTips.GetTipsContent("Couple_WordNotMarry");
            m_CoupleDateWord.text = SystemTips.GetTipsContent("Couple_DateNotMarry");
        }

    }

    /// <summary>
    /// Slots 0, 1 and 2 are experience, transform and special, so m_BuffIcon needs at least three
    /// entries; any further slots stay false and hidden. The transform check reads MainPlayer, not
    /// roleGene.
    /// </summary>
    public void SetBuffInfo(PlayerGene roleGene)
    {
        // 处理buff
        bool hasExp = false; // buff栏第一个为经验类buff
        bool hasTransform = false;
        bool hasSpecial = false;    // 是否含有特殊基因

        // 经验类
        foreach (ushort geneId in roleGene.AllGene.Keys)
        {
            if (GlobalFunc.IsExpGene(geneId))    // 经验基因
            {
                hasExp = true;
                break;
            }
        }

        // VIP信息
        if (VIPData.Instance.VIPInfo.m_nLevel > 0 && VIPData.Instance.VIPInfo.m_bValid)
        {
            hasExp = true;
        }

        // 经验加成
        if (ExtraExpData.m_ExtraExpOpen)
        {
            hasExp = true;
        }

        // 变身类
        if (NewPlayer.MainPlayer.RoleAttr.TransformID > 0)
        {
            hasTransform = true;
        }

        // 特殊类
        foreach (ushort geneId in roleGene.AllGene.Keys)
        {
            if (GlobalFunc.IsSpecialGene(geneId)) 
            {
                hasSpecial = true;
                break;
            }
        }

        bool[] hasBuff = new bool[m_BuffIcon.Length];
        hasBuff[0] = hasExp;
        hasBuff[1] = hasTransform;
        hasBuff[2] = hasSpecial;

        // Visible icons are packed left to right from the dock, and hidden ones take no slot. For
        // example, with a gap of 30 and dock x at 0, transform only plus special gives transform
        // at 0 and special at 30.
        Vector3 currPos = m_BuffShowDock.localPosition;
        for (int idx = 0; idx < m_BuffIcon.Length; ++idx)
        {
            m_BuffIcon[idx].gameObject.SetActive(hasBuff[idx]);
            if (hasBuff[idx])
            {
                m_BuffIcon[idx].gameObject.transform.localPosition = currPos;
                currPos.x = currPos.x + m_BuffGapLength; 
            }  
        }
    }

    /// <summary>
    /// Shows the placeholder and loading marker first. The first opening in a session always
    /// downloads, passing the local file's MD5; later openings download only when nothing is
    /// cached. If a local texture can then be loaded it replaces the placeholder, otherwise the
    /// placeholder stays, and the loading marker is hidden at the end. Nested enumerators are
    /// stepped with MoveNext, one step per frame.
    /// </summary>
    public IEnumerator SetImage(uint roleId)
    {
        m_PhotoObject.SetActive(true);
        m_PhotoTexture.gameObject.SetActive(false);
        m_PhotoLoading.SetActive(true);

        IEnumerator itor = null;

        if (MainLogic.FirstOpenPersonalBoard)
        {
            PhotoLoader downloadSmall = new PhotoLoader();
            string imageName = roleId.ToString() + "_" + (byte)PhotoType.Small;
            string strMd5 = XQMD5.GetFileMd5String(GlobalValue.s_ImageDir + imageName + ".lwp");
            itor = downloadSmall.DownloadPhoto(roleId, PhotoType.Small, strMd5);
            while (itor.MoveNext())
            {
                yield return null;
            }
            // The flag is cleared only after the first download has run to completion.
            MainLogic.FirstOpenPersonalBoard = false;
        }
        else if (!PhotoLoader.JudgeHasTextureLocal(roleId, PhotoType.Small))
        {
            PhotoLoader downloadSmall = new PhotoLoader();
            string imageName = roleId.ToString() + "_" + (byte)PhotoType.Small;
            string strMd5 = XQMD5.GetFileMd5String(GlobalValue.s_ImageDir + imageName + ".lwp");
            itor = downloadSmall.DownloadPhoto(roleId, PhotoType.Small, strMd5);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        if (PhotoLoader.JudgeHasTextureLocal(roleId, PhotoType.Small))
        {
            itor = PhotoLoader.LoadTextureLocal(roleId, PhotoType.Small);
            while (itor.MoveNext())
            {
                yield return null;
            }

            PhotoInfo smallInfo = PhotoLoader.GetLocalTexture(roleId, PhotoType.Small);
            if (smallInfo != null)
            {
                m_PhotoObject.SetActive(false);
                m_PhotoTexture.gameObject.SetActive(true);

                m_PhotoTexture.mainTexture = smallInfo.m_Texture;
                m_PhotoTexture.MakePixelPerfect();
            }
            else
            {
                m_PhotoObject.SetActive(true);
                m_PhotoTexture.gameObject.SetActive(false);
            }
        }
        else
        {
            m_PhotoObject.SetActive(true);
            m_PhotoTexture.gameObject.SetActive(false);
        }

        m_PhotoLoading.SetActive(false);
    }

    ////////////////////////////////////////////////////////////////////////
    /// 处理经验条的效果
    void SetExpBarLength(float exp, float totalExp)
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
            if (exp > totalExp)
            {
                exp = totalExp;
            }
            mExpBarScaleToFull = exp / totalExp * 90.0f;
        }
        m_ExpBar.transform.localScale = new Vector3(mExpBarScaleToFull, 5.0F, 1.0F);
    }

    /// <summary>
    /// Each click handler below follows the same rule: an active signature edit is committed first
    /// and the click does nothing else.
    /// </summary>
    void OnClickWishBtn()
    {
        if (m_IsInput)
        {
            OnFinishInput();
        }
        else
        {
            m_Control.RequestShowWish();
        }
    }

    void OnClickBagBtn()
    {
        if (m_IsInput)
        {
            OnFinishInput();
        }
        else
        {
            m_Control.RequestShowBag();
        }
    }

    void OnClickQuestBtn()
    {
        if (m_IsInput)
        {
            OnFinishInput();
        }
        else
        {
            m_Control.RequestShowQuest();
        }
    }

    void OnClickMailBtn()
    {
        if (m_IsInput)
        {
            OnFinishInput();
        }
        else
        {
            m_Control.RequestShowMail();
        }
    }

    void OnClickSocialBtn()
    {
        if (m_IsInput)
        {
            OnFinishInput();
        }
        else
        {
            m_Control.RequestShowSocial();
        }
    }

    // 处理点击名称相关的信息
    void OnClickName()
    {
        if (m_IsInput)
        {
            OnFinishInput();
        }
        else
        {
            // 显示输入改名
            m_ChangeName.SetActive(true);
        }
    }

    void OnClickMyDanceGroup()
    {
        if (m_IsInput)
        {
            OnFinishInput();
        }
        else
        {
            m_Control.RequestShowDanceGroup();
        }
    }

    void OnClickCoupleName()
    {
        if (m_IsInput)
        {
            OnFinishInput();
        }
        else
        {
            m_Control.RequestShowCouple();
        }
    }

    void OnClickCoupleDate()
    {
        if (m_IsInput)
        {
            OnFinishInput();
        }
        else
        {
            m_Control.RequestShowCoupleInfo();
        }
    }

    void OnClickCoupleSeparate()
    {
        if (m_IsInput)
        {
            OnFinishInput();
        }
        else
        {
            m_Control.RequestCoupleSeparate();
        }
    }

    void OnClickVIP()
    {
        if (m_IsInput)
        {
            OnFinishInput();
        }
        else
        {
            m_Control.RequestShowVIP();
        }
    }

    void OnClickBuffBtn()
    {
        if (m_IsInput)
        {
            OnFinishInput();
        }
        else
        {
            m_Control.RequestShowBuff();
        }
    }

    /// <summary>
    /// Needs non-empty text and a change-name card item in the bag. The input box closes whether or
    /// not the card exists, but stays open for empty text.
    /// </summary>
    void OnChangeName()
    {
        if (m_PlayerNewName.text.Length > 0)
        {
            CItemBase item = NewPlayer.MainPlayer.RoleItem.GetItemByType((ushort)ITEM_TYPE.CHANGENAME_CARD);
            if (item != null)
            {
                m_Control.RequestChangeName(m_PlayerNewName.text);
            }
            else
            {
                string strTipsID = SystemTips.GetTipsContent("World_NoChangeNameCard");
                TipsBoxControl.ShowOKTipsBox(strTipsID);
            }
            m_ChangeName.SetActive(false);
        }
        else
        {
            string strTipsID = SystemTips.GetTipsContent("CreateRole_EmptyNick");
            TipsBoxControl.ShowOKTipsBox(strTipsID);
        }
    }

    void OnCancelChangeName()
    {
        // 改变状态
        m_ChangeName.SetActive(false);
    }

    void OnStartInput()
    {
        m_IsInput = true;
    }

    /// <summary>
    /// Guarded so that a repeat call does not resend; the control further skips sending an
    /// unchanged signature.
    /// </summary>
    void OnFinishInput()
    {
        if (m_IsInput)
        {
            m_Control.RequestChangeSignature(m_PlayerSignature.text);
            m_IsInput = false;
        }
    }

    void OnChangeImageClickEvent()
    {
        UIMgr.ShowUISync(UIFlag.UI_PhotoUpload);
    }

    // 相关VIP界面处理
    public void UpdatePlayerVIPNameColor()
    {
        ushort level = 0;
        if (VIPData.Instance.VIPInfo.m_bValid)
        {
            level = VIPData.Instance.VIPInfo.m_nLevel;
        }

        m_PlayerName.color = VIPData.GetVIPNameColor(level);
    }

    void HideForIOSReview()
    {
        if (StaticData.SysMgr.m_bHideForIos)
        {
            m_btnWish.SetActive(false);
            m_btnVIP.SetActive(false);
        }
    }
}

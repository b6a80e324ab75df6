/*
 * Shows the local player's couple profile from CoupleData.m_MyCoupleInfo: names, couple and
 * wedding dates, the love declaration with a word counter, the title and an intimacy bar.
 * OnShowWnd fills everything through SetCoupleShowInfo. The processors added in Start close the
 * window on separation and redraw the intimacy or the partner name on update messages. The
 * declaration input toggles m_IsInput through OnStartInput and OnFinishInput, which gates the live
 * counter in Update and the change check on finish.
 */
using UnityEngine;

public class CoupleUI_InfoControl : UIWnd
{
    [SerializeField]
    private UILabel m_RoleName;
    [SerializeField]
    private UILabel m_CoupleName;
    [SerializeField]
    private UILabel m_CoupleDate;
    [SerializeField]
    private UILabel m_WeddingDate;
    [SerializeField]
    private UIInput m_LoveDeclaration;
    [SerializeField]
    private UILabel m_WordCount;
    [SerializeField]
    private UILabel m_CopleTitle;
    [SerializeField]
    private UILabel m_CoupleIntimacy;
    [SerializeField]
    private UISprite m_IntimacyExp;
    [SerializeField]
    private UILabel m_CoupleWord;


    //声明是否获取焦点
    private bool m_IsInput = false;

    public override void OnShowWnd(WndData wndData)
    {
        SetCoupleShowInfo();

        base.OnShowWnd(wndData);
    }


    //请求修改情侣关系更改声明
    void RequestChangeLoveDeclaration(string newDeclaration)
    {
    }

    #region Msg

    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_BeSeparatedByMate, new NetMsgProcessor(NotifyBeSeparated));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshSelfSparation, new NetMsgProcessor(NotifyBeSeparated));

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CoupleAddIntimacySuc, new NetMsgProcessor(RefreshCoupleIntimacy));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CoupleReduceIntimacy, new NetMsgProcessor(RefreshCoupleIntimacy));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshCoupleName, new NetMsgProcessor(RefreshCoupleName));
    }


    void Update()
    {
        //输入框变化情况
        if (m_IsInput && m_LoveDeclaration.text != null)
        {
            // Runs every frame only while the input is focused; the count is halved with integer
            // division, so 7 characters show 3/50.
            m_WordCount.text = m_LoveDeclaration.curCharCount / 2 + "/" + 50;
        }
    }

    //设置情侣资料展示面板的信息
    void SetCoupleShowInfo()
    {
        m_RoleName.text = NewPlayer.MainPlayer.RoleAttr.RoleName;
        m_CoupleName.text = CoupleData.m_MyCoupleInfo.m_CoupleName;
        // Dates are cast to int, converted by GlobalFunc.GetDateTimeByInt32From1970 and shown as
        // yyyy-MM-dd.
        m_CoupleDate.text = GlobalFunc.GetDateTimeByInt32From1970((int)CoupleData.m_MyCoupleInfo.m_CoupleDate).ToString("yyyy-MM-dd");

        //是否是已经求婚
        if (CoupleData.m_MyCoupleInfo.m_HasMarried)
        {
            m_CoupleWord.text = SystemTips.GetTipsContent("Couple_WordHasMarried");
            m_WeddingDate.text = GlobalFunc.GetDateTimeByInt32From1970((int)CoupleData.m_MyCoupleInfo.m_WeddingDate).ToString("yyyy-MM-dd");
        }
        else
        {
            m_CoupleWord.text = SystemTips.GetTipsContent("Couple_WordNotMarry");
            m_WeddingDate.text = "-----"; 
        }

        m_LoveDeclaration.text = CoupleData.m_MyCoupleInfo.m_LoveDeclaration;
        m_WordCount.text = m_LoveDeclaration.curCharCount / 2 + "/" + 50;
        uint intimacyMax = 0;

        // A zero intimacy uses 100 as the maximum and shows 0/100; otherwise the maximum comes
        // from the intimacy table for the current title level.
        if (CoupleData.m_MyCoupleInfo.m_Intimacy == 0)
        {
            intimacyMax = 100;
        }
        else
        {
            intimacyMax = StaticData.CoupleIntiMgr.GetTotleIntimacyByLev(CoupleData.m_MyCoupleInfo.m_CoupleTitle);
        }

        m_CopleTitle.text = StaticData.CoupleIntiMgr.GetTitleByLev(CoupleData.m_MyCoupleInfo.m_CoupleTitle);
        m_CoupleIntimacy.text = CoupleData.m_MyCoupleInfo.m_Intimacy.ToString() + "/" + intimacyMax.ToString();
        SetIntimacyBarLength(CoupleData.m_MyCoupleInfo.m_Intimacy, intimacyMax);
    }

    //设置亲密度经验条长度
    void SetIntimacyBarLength(uint intimacy, uint totalInti)
    {
        // The bar width is the filled share of 136 units: 50 of 200 gives 0.25 times 136, an x
        // scale of 34, with y fixed at 4. At zero the bar is hidden and given a width of 0.01
        // instead of 0.
        float newLength = 0.0f;
        if (intimacy == 0)
        {
            newLength = 0.01f;
            m_IntimacyExp.gameObject.SetActive(false);
        }
        else
        {
            newLength = (float)intimacy / (float)totalInti * 136;
            m_IntimacyExp.gameObject.SetActive(true);
        }
        this.m_IntimacyExp.transform.localScale = new Vector3(newLength, 4f, 1f);
    }

    void OnStartInput()
    {
        m_IsInput = true;
    }

    void OnFinishInput()
    {
        // A finish without a matching start does nothing; the declaration counts as changed only
        // when its text differs from the stored one.
        if (m_IsInput)
        {
            m_IsInput = false;
            if (!m_LoveDeclaration.text.Equals(CoupleData.m_MyCoupleInfo.m_LoveDeclaration))
            {
                RequestChangeLoveDeclaration(m_LoveDeclaration.text);
            }
        }
    }

    void OnClickCloseBtn()
    {
        UIMgr.HideUI(UIID);
    }

    /// <summary>
    /// Both separation messages are routed here and close the window.
    /// </summary>
    void NotifyBeSeparated(GameMsgBase msg)
    {
        UIMgr.HideUI(UIID);
    }


    /// <summary>
    /// Repeats the maximum rule of SetCoupleShowInfo and reads CoupleData rather than the message,
    /// so it shows whatever CoupleData holds when the message is handled.
    /// </summary>
    void RefreshCoupleIntimacy(GameMsgBase msg)
    {
        uint intimacyMax = 0;
        if (CoupleData.m_MyCoupleInfo.m_Intimacy == 0)
        {
            intimacyMax = 100;
        }
        else
        {
            intimacyMax = StaticData.CoupleIntiMgr.GetTotleIntimacyByLev(CoupleData.m_MyCoupleInfo.m_CoupleTitle);
        }
        m_CoupleIntimacy.text = CoupleData.m_MyCoupleInfo.m_Intimacy.ToString() + "/" + intimacyMax.ToString();
        SetIntimacyBarLength(CoupleData.m_MyCoupleInfo.m_Intimacy, intimacyMax);
    }

    void RefreshCoupleName(GameMsgBase msg)
    {
        // Also reads the name from CoupleData rather than from the message.
        m_CoupleName.text = CoupleData.m_MyCoupleInfo.m_CoupleName;
    }

    void ChangeDeclarationSuc(GameMsgBase msg)
    {
        string strTip = SystemTips.GetTipsContent("Couple_ChangeDeclarationSuc");
        TipsBoxControl.ShowOKTipsBox(strTip, null);
    }
    void ChangeDeclarationFail(GameMsgBase msg)
    {
        GameMsg_S2C_ChangeLoveDeclarationFail fail = (GameMsg_S2C_ChangeLoveDeclarationFail)msg;

        string strTip = SystemTips.GetTipsContent(fail.m_Error);
        TipsBoxControl.ShowOKTipsBox(strTip, null);
    }
    #endregion
}

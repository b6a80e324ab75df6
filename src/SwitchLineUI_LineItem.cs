/*
 * Is one row of the line list. SetLineInfo hides the load icons, saves the row's default colours
 * on the first call, shows the name and a load level, and marks the current line white with its
 * button disabled. Any other line gets its default colours back and an enabled button. A click
 * forwards the line ID to m_EventReciv.
 */
using UnityEngine;

/// <summary>
/// 切换分线界面，条目界面
/// </summary>
public class SwitchLineUI_LineItem : MonoBehaviour
{

    //线名
    [SerializeField]
    private UILabel m_LineName;

    //流畅状态
    [SerializeField]
    private UILabel m_LineState;

    //线路状态图标
    [SerializeField]
    private UISprite[] m_StateIcon;

    //分线按钮
    [SerializeField]
    private UIImageButton m_LineButton;

    //试验线图标
    [SerializeField]
    private GameObject m_AuditionLine;

    //事件接收者
    public SwitchLineUI_Controle m_EventReciv;

    //线路ID
    private int m_LineId;

    //线路状态
    private byte m_LineStateLev = 0;

    //条目的默认颜色
    private bool m_DefaultColorsSaved = false;
    private Color m_DefaultNameColor;
    private Color m_DefaultStateColor;
    private Color m_DefaultButtonColor;

    //设置条目的信息
    public void SetLineInfo(CGameServerInfo info)
    {
        HideAllState();

        // The colours are saved before any white is applied, so a recycled row can always return
        // to its original look.
        if (!m_DefaultColorsSaved)
        {
            m_DefaultNameColor = m_LineName.color;
            m_DefaultStateColor = m_LineState.color;
            m_DefaultButtonColor = m_LineButton.target.color;
            m_DefaultColorsSaved = true;
        }

        m_LineId = info.m_nLineId;

        //线路名称
        m_LineName.text = info.m_strServerName;

        //线路状态
        ShowState(info.m_nOnlinePlayersNum, info.m_nLimitNum);

        //当前线路
        if (m_LineId == SwitchLineData.m_CurrentLineID)
        {
            SetAsCurrentLine();
        }
        else
        {
            m_LineName.color = m_DefaultNameColor;
            m_LineState.color = m_DefaultStateColor;
            m_LineButton.isEnabled = true;
            m_LineButton.target.color = m_DefaultButtonColor;
        }

        //是否试验线
        m_AuditionLine.SetActive(info.m_bIsAuditionLine);
    }

    /// <summary>
    /// 将此条目设为当前线路
    /// </summary>
    private void SetAsCurrentLine()
    {
        m_LineName.color = Color.white;
        m_LineState.color = Color.white;

        m_LineButton.target.color = Color.white;
        m_LineButton.isEnabled = false;
    }

    /// <summary>
    /// 隐藏所有的状态条
    /// </summary>
    private void HideAllState()
    {
        foreach (UISprite sprite in m_StateIcon)
        {
            sprite.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 显示线路流畅状态
    /// </summary>
    private void ShowState(int curLinePlayer, int curLineLimit)
    {
        // The level comes from the ratio of online players to the limit. For example, 450/500 =
        // 0.9 gives level 7, 300/500 = 0.6 gives level 4, and 100/500 = 0.2 gives level 1 because
        // the lower bands use a strict greater-than. A limit of 0 gives infinity, which is level
        // 7, or NaN when both values are 0; NaN matches no branch and keeps the previous level.
        float stateRate = (float)curLinePlayer / (float)curLineLimit;
        if (stateRate >= 0.9f)
        {
            m_LineStateLev = 7;
        }
        else if (stateRate >= 0.8)
        {
            m_LineStateLev = 6;
        }
        else if (stateRate >= 0.7f)
        {
            m_LineStateLev = 5;
        }
        else if (stateRate > 0.55f)
        {
            m_LineStateLev = 4;
        }
        else if (stateRate > 0.4f)
        {
            m_LineStateLev = 3;
        }
        else if (stateRate > 0.2f)
        {
            m_LineStateLev = 2;
        }
        else if (stateRate >= 0)
        {
            m_LineStateLev = 1;
        }

        string stateIconStr = string.Empty;
        // Levels 1 to 3 are smooth, levels 4 and 5 are busy, and levels 6 and 7 are crowded, each
        // with its own sprite and tip.
        if (m_LineStateLev < 4)
        {
            stateIconStr = "xuanxian_1";
            m_LineState.text = SystemTips.GetTipsContent("SwitchLine_LineSmooth");
        }
        else if (m_LineStateLev < 6)
        {
            stateIconStr = "xuanxian_2";
            m_LineState.text = SystemTips.GetTipsContent("SwitchLine_LineBusy");
        }
        else
        {
            stateIconStr = "xuanxian_3";
            m_LineState.text = SystemTips.GetTipsContent("SwitchLine_LineCrowd");
        }

        // The first m_LineStateLev icons are turned on. For example, level 4 shows icons 0 to 3,
        // so the array needs at least 7 entries.
        for (int i = 0; i < m_LineStateLev; i++)
        {
            m_StateIcon[i].gameObject.SetActive(true);
            m_StateIcon[i].spriteName = stateIconStr;
        }
    }

    #region 事件响应
    private void OnLineClick()
    {
        if (m_EventReciv != null)
        {
            m_EventReciv.RequestSwitchLine(m_LineId);
        }
    }
    #endregion
}

/*
 * Shows the detail of one announcement. List rows call ShowAnnounce through SendMessage; it fills
 * title and content, estimates how far the text reaches to place pictures and a hyperlink button
 * below it, and starts a coroutine that lays out icon pictures from a reusable pool. Each start
 * bumps a serial number that older layouts check after every yield, so a newer announcement ends
 * an older layout. The hyperlink type decides whether a mall button, a recharge button or neither
 * is shown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AnnounTab : MonoBehaviour
{
    [SerializeField]
    AnnounItemListInit m_AnnounceItemList;
    [SerializeField]
    private UIDraggablePanel m_ParentPanel;
    [SerializeField]
    private UILabel m_Title;
    [SerializeField]
    private UILabel m_Content;
    [SerializeField]
    private Transform m_Parent;
    [SerializeField]
    private GameObject m_PicPerfab;
    [SerializeField]
    private UIImageButton m_HyperMallBtn;
    [SerializeField]
    private UIImageButton m_HyperRechargeBtn;
    [SerializeField]
    private UILabel m_RechargeBtnLabel;
    [SerializeField]
    private GameObject m_RechageBtnCoin;
    [SerializeField]
    private ActivityUI_BriefList m_BriefList;
    // 记录原始位置，为调整图片显示位置做参考
    private Vector3 orgPosition = Vector3.zero;

    /// <summary>
    /// Count of pictures from m_picList in use by the current layout; the rest are hidden.
    /// </summary>
    private int mOccupyCount;
    private List<AnnounPicture> m_picList = new List<AnnounPicture>();
    /// <summary>
    /// Incremented at each layout start; a running SetAnnouncePic stops when it sees a newer value.
    /// </summary>
    private int m_PicSerial;

    //跳转按钮位置参考
    private Vector3 hyperlinkPos = Vector3.zero;

    public void InitAnnounceList(byte index)
	{
        // Rebuilds the list from AnnouncementData.ListAnnounce and selects the entry whose
        // m_nIndex equals index, or the first entry when index is 0.
        m_AnnounceItemList.InitAnnounceItemList(AnnouncementData.ListAnnounce, index);
	}

    public void FinishFirstRecharge()
    {
        m_RechargeBtnLabel.text = SystemTips.GetTipsContent("Goods_Recharge");
    }

    void ShowAnnounce(CAnnounceInfo pInfo)
    {
        if (pInfo != null)
        {
            m_Title.text = pInfo.m_strAnnounceTitle;
            m_Content.text = pInfo.m_strAnnounceContent;

            // 计算原始位置
            SetOrgPosition(pInfo.m_strAnnounceContent);

            // Must follow SetOrgPosition, since picture placement reads orgPosition and
            // hyperlinkPos; StartCoroutine runs the layout up to its first yield before returning.
            StartCoroutine(SetAnnouncePic(pInfo.m_listIcon));

            if (pInfo.m_nHyperlinkType == 1)
            {
                m_HyperMallBtn.gameObject.SetActive(true);
                m_HyperMallBtn.transform.localPosition = hyperlinkPos;
                m_HyperRechargeBtn.gameObject.SetActive(false);
            }
            else if (pInfo.m_nHyperlinkType == 2)
            {
                m_HyperRechargeBtn.gameObject.SetActive(true);
                m_HyperRechargeBtn.transform.localPosition = hyperlinkPos;
                m_HyperMallBtn.gameObject.SetActive(false);
                // The first-recharge label applies only while the feature is switched on and the
                // player has not recharged yet; FinishFirstRecharge swaps the label back later.
                if (StaticData.SysMgr.m_FirstRechargeOpen && !NewPlayer.MainPlayer.RoleAttr.HasFirstReCharge)
                {
                    m_RechargeBtnLabel.text = SystemTips.GetTipsContent("Goods_FirstRecharge");
                    m_RechageBtnCoin.SetActive(false);
                }
                else
                {
                    m_RechargeBtnLabel.text = SystemTips.GetTipsContent("Goods_Recharge");
                    m_RechageBtnCoin.SetActive(true);
                }
            }
            else
            {
                m_HyperMallBtn.gameObject.SetActive(false);
                m_HyperRechargeBtn.gameObject.SetActive(false);
            }
        }
        // Runs even for a null announcement, so the panel scroll always resets.
        m_ParentPanel.ResetPosition();
    }

    /// <summary>
    /// 公告文字字符总长度超过模块长度就换行，多计算换一次行
    /// </summary>

    void SetOrgPosition(string str)
    {
        // Counts display lines: each newline-separated piece takes its printed width times the
        // label's x scale, divided by lineWidth, plus one. Example: width 300, scale 1, lineWidth
        // 200 gives 1 + 1 = 2 lines; an empty piece counts as 1 line.
        int tmpCount = 0;
        string[] textArray = str.Split('\n');
        foreach (string text in textArray)
        {
            Vector2 tmpScale = new Vector2();
            tmpScale = !string.IsNullOrEmpty(text) ? m_Content.font.CalculatePrintedSize(text, m_Content.supportEncoding, m_Content.symbolStyle) : Vector2.one;
            int extLine = (int)((tmpScale.x * m_Content.cachedTransform.localScale.x / m_Content.lineWidth)) + 1;
            tmpCount += extLine;
        }

        // Example: content y 100, 3 lines and scale y 20 give posY 40, so pictures start at y -70
        // and the button at y -10.
        float posY = m_Content.transform.localPosition.y - tmpCount * m_Content.cachedTransform.localScale.y;

        // 图片从右起第一个有110的空间，可能超出界面就需要明确prefab中图片的大小了
        // 现设定图片为 100 * 100, 故留出外围空间 110
        orgPosition = new Vector3(-100, posY - 110, -2);
        hyperlinkPos = new Vector3(270, posY - 50, -5);
    }

    void HidePicture()
    {
        for (int i = mOccupyCount; i < m_picList.Count; ++i)
        {
            m_picList[i].gameObject.SetActive(false);
        }
    }

    void RecycleOccupyPicture()
    {
        mOccupyCount = 0;
    }

    AnnounPicture OccupyPicture()
    {
        AnnounPicture pItem = null;
        if (mOccupyCount < m_picList.Count)
        {
            pItem = m_picList[mOccupyCount];
            pItem.gameObject.SetActive(true);
            ++mOccupyCount;
        }
        else
        {
            GameObject obj = Instantiate(m_PicPerfab, m_PicPerfab.transform.position, m_PicPerfab.transform.rotation) as GameObject;
            if (obj != null)
            {
                obj.hideFlags = HideFlags.HideAndDontSave;
                pItem = obj.GetComponent<AnnounPicture>();
                if (pItem != null)
                {
                    m_picList.Add(pItem);
                    ++mOccupyCount;
                }
                else
                {
                    Destroy(obj);
                }
            }
        }

        return pItem;
    }

    IEnumerator SetAnnouncePic(List<string> pList)
    {
        // Captures this run's serial before any yield so a newer ShowAnnounce can end it.
        int serial = ++m_PicSerial;
        if(pList != null)
        {
            RecycleOccupyPicture();
            HidePicture();
            
            int index =  0;
            int line = 0;
            for (int i = 0; i < pList.Count; ++i)
            {
                AnnounPicture pItem = OccupyPicture();
                if(pItem != null)
                {
                    pItem.transform.parent = m_Parent;

                    // 每行放3张， 每张相距110
                    Vector3 position = new Vector3(110 * index, -110 * line, 0);
                    // Three pictures per row, 110 apart: picture 0 sits at offset (0, 0), picture
                    // 3 at (0, -110) and picture 4 at (110, -110).
                    pItem.transform.localPosition = orgPosition + position;
                    pItem.transform.localScale = new Vector3(1,1,1);

                    // 设定跳转按钮位置
                    Vector3 pos = hyperlinkPos;
                    // hyperlinkPos drops by line * 110 for each picture, so the drops add up: with
                    // four pictures it falls by 110 in total, and with seven by 550.
                    pos.y -= line * 110;
                    hyperlinkPos = pos;

                    var itor = pItem.SetIcon(pList[i]);
                    while (itor.MoveNext( )) 
                    {
                        yield return null;
                        // Checked after every yield; a layout with an older serial stops at once
                        // and leaves its later pictures unplaced.
                        if (serial != m_PicSerial)
                        {
                            yield break;
                        }
                    }
                }
                // index and line advance even when the pool gave no picture, so that slot stays
                // empty.
                ++index;
                if (index > 2)
                {
                    index = 0;
                    ++line;
                }
            }
        }
    }

    void OnClickReturn()
    { 
        // Starts the brief list moving, then hides this tab.
        m_BriefList.StartMoveBrief();
        this.gameObject.SetActive(false);
    }    
}

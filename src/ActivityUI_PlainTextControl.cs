/*
 * Fills the plain-text activity page with its title and body text, then a column of reward-level
 * rows below the body. SetOrgPosition estimates how many lines the body wraps to and sets
 * m_ItemRewardPos just below it. SetRewardLevInfo places each row at m_ItemRewardPos, and each
 * row, through SetItemRewardPos, pushes that position down by its own height before the next row
 * is placed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ActivityUI_PlainTextControl : MonoBehaviour
{
    #region Variable
    [SerializeField]
    private UILabel m_ActiveTitle;
    [SerializeField]
    private UILabel m_ActiveContent;
    [SerializeField]
    private Transform m_Parent;

    [SerializeField]
    private UIDraggablePanel m_RewardPanel;
    [SerializeField]
    private UISimpleGrid m_RewardLevGrid;
    [SerializeField]
    private GameObject m_RewardLevTitle;
    [SerializeField]
    private GameObject m_RewardLevPrefab;

    public Vector3 m_ItemRewardPos = Vector3.zero;

    private List<ActivityUI_PlainTextLevItem> m_RewardLevList = new List<ActivityUI_PlainTextLevItem>();

    private int mOccupyCount = 0;

    #endregion //Variable

    #region Function
    public void InitItemReward()
    {
        m_ActiveTitle.text = AllActivityData.m_PlainTextInfo.m_Title;
        m_ActiveContent.text = AllActivityData.m_PlainTextInfo.m_Content;

        m_RewardLevGrid.AddItemToGrid(m_RewardLevTitle);
        m_RewardLevTitle.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        // Must come after the content text is set, since the start position is measured from it.
        SetOrgPosition();

        StartCoroutine(SetRewardLevInfo());
    }

    /// <summary>
    /// Moves the next row's position down by offset.y, so a start at y -200 with an offset of 190
    /// puts the next row at -390.
    /// </summary>
    public void SetItemRewardPos(Vector3 offset)
    {
        Vector3 itemPos = m_ItemRewardPos;
        itemPos.y -= offset.y;
        m_ItemRewardPos = itemPos;
    }

    void SetOrgPosition()
    {
        int line = 0;
        string str = m_ActiveContent.text;
        string[] lineStr = str.Split('\n');
        foreach (string strElem in lineStr)
        {
            Vector2 size = Vector2.zero;
            if (!string.IsNullOrEmpty(strElem))
                size = m_ActiveContent.font.CalculatePrintedSize(strElem, m_ActiveContent.supportEncoding, m_ActiveContent.symbolStyle);
            else
                size = Vector2.one; // 表示为空行

            // Wrapped lines per segment are the scaled printed width divided by lineWidth, rounded
            // up. For example, width 250 at x scale 20 is 5000, and with lineWidth 1200 that is
            // 4.17, so 5 lines.
            int elemLines = ((size.x * m_ActiveContent.cachedTransform.localScale.x) % m_ActiveContent.lineWidth) == 0 ? ((int)((size.x * m_ActiveContent.cachedTransform.localScale.x) / m_ActiveContent.lineWidth)) : ((int)((size.x * m_ActiveContent.cachedTransform.localScale.x) / m_ActiveContent.lineWidth + 1));

            line += elemLines;
        }

        // Scale y serves as the height of one line. With content at y 100, 5 lines and scale 20, y
        // is 0, and the first row goes 30 below it, at -30.
        float y = m_ActiveContent.transform.localPosition.y - line * m_ActiveContent.cachedTransform.localScale.y;

        m_ItemRewardPos = new Vector3(0, y - 30.0f, 0f);
    } 

    IEnumerator SetRewardLevInfo()
    {
        RecycleOccupyItem();
        HideAllItem();

        for (int index = 0; index < AllActivityData.m_PlainTextInfo.m_ListRewardInfo.Count; ++index)
        {
            ActivityUI_PlainTextLevItem item = OccupyItem();
            if (item != null)
            {
                // Rows are re-parented under m_Parent and placed by hand, so the grid they were
                // added to does not set their position.
                item.transform.parent = m_Parent;
                item.transform.localPosition = m_ItemRewardPos;
                item.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                IEnumerator itor = item.SetRewardLevItem(AllActivityData.m_PlainTextInfo.m_ListRewardInfo[index], this);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }

        // The panel is reset only after every row has finished its frame-by-frame setup.
        m_RewardPanel.ResetPosition();

        yield break;
    }

    #region item action
    private void RecycleOccupyItem()
    {
        mOccupyCount = 0;
    }

    private void HideAllItem()
    {
        for (int index = mOccupyCount; index < m_RewardLevList.Count; ++index)
        {
            m_RewardLevList[index].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Reactivates the next pooled row or creates one from m_RewardLevPrefab. A clone without the
    /// row component is destroyed and null is returned, which SetRewardLevInfo skips.
    /// </summary>
    private ActivityUI_PlainTextLevItem OccupyItem()
    {
        ActivityUI_PlainTextLevItem item = null;
        if (mOccupyCount < m_RewardLevList.Count)
        {
            item = m_RewardLevList[mOccupyCount];
            item.gameObject.SetActive(true);
            mOccupyCount++;
        }
        else
        {
            GameObject obj = Object.Instantiate(m_RewardLevPrefab, m_RewardLevPrefab.transform.position, m_RewardLevPrefab.transform.rotation) as GameObject;
            if (obj != null)
            {
                obj.hideFlags = HideFlags.DontSave;

                item = obj.GetComponent<ActivityUI_PlainTextLevItem>();
                if (item != null)
                {
                    m_RewardLevGrid.AddItemToGrid(obj);
                    m_RewardLevList.Add(item);
                    mOccupyCount++;
                    GlobalFunc.SetFont(item.gameObject);
                }
                else
                {
                    Destroy(obj);
                }
            }
        }
        return item;
    }
    #endregion //item action

    #endregion //Function
}

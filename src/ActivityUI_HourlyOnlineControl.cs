/*
 * Fills the hourly-online activity panel from AllActivityData.m_HourlyOnlineInfo. It sets the
 * title and content labels, then builds one pooled row for each entry in m_ListHourlyOnlineInfo.
 * InitHourlyOnline resets the shared m_RewardPos to m_OrgPosition and starts the SetRewardInfo
 * coroutine. Each row is placed at m_RewardPos and, while filling itself, calls SetRewardPos so
 * the next row sits lower. Rows are reused across calls: mOccupyCount counts how many rows of
 * m_listHourlyOnline are in use, and new rows are cloned from m_PrefabItem only when the pool runs
 * out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ActivityUI_HourlyOnlineControl : MonoBehaviour
{
    [SerializeField]
    private UILabel m_ActiveTitle;

	[SerializeField]
	private UILabel m_ActiveContent;

	[SerializeField]
	private Transform m_Parent;

    [SerializeField]
    private UIDraggablePanel m_RewardPanel;

    [SerializeField]
	private UISimpleGrid m_RewardGrid;

    [SerializeField]
	private GameObject m_ActivityTitle;

	[SerializeField]
	private GameObject m_PrefabItem;

    /// <summary>
    /// Starting point for the row layout. It is copied into m_RewardPos on every InitHourlyOnline,
    /// so a refill stacks rows from the top again.
    /// </summary>
    private Vector3 m_OrgPosition = new Vector3(0, 0, 0);
    /// <summary>
    /// Local position for the next row. It only moves downward, through SetRewardPos.
    /// </summary>
    public Vector3 m_RewardPos = Vector3.zero;

    /// <summary>
    /// Number of pooled rows handed out in the current fill; rows at or past this index are hidden.
    /// </summary>
    private int mOccupyCount;
    private List<ActivityUI_HourlyOnlineItem> m_listHourlyOnline = new List<ActivityUI_HourlyOnlineItem>();

	public void InitHourlyOnline(bool reposition)
	{
        m_ActiveTitle.text = AllActivityData.m_HourlyOnlineInfo.m_strTitle;
        m_ActiveContent.text = AllActivityData.m_HourlyOnlineInfo.m_strContent;
        
        m_RewardGrid.AddItemToGrid(m_ActivityTitle);
        m_ActivityTitle.transform.localScale = new Vector3(1f, 1f, 1f);

        m_RewardPos = m_OrgPosition;

        StartCoroutine(SetRewardInfo(reposition));
	}

    /// <summary>
    /// Subtracts only offset.y and ignores x and z. Example: m_RewardPos.y of 0 and offset.y of 180
    /// place the next row at y -180.
    /// </summary>
    public void SetRewardPos(Vector3 offset)
    {
        Vector3 temp = m_RewardPos;
        temp.y -= offset.y;
        m_RewardPos = temp;
    }

    private IEnumerator SetRewardInfo(bool reposition)
    {
        RecycleOccupyItem();
        HideAllItem();

        // Both start at default(DateTime), so the first row shows its dates unless its range
        // equals that default.
        System.DateTime dtStart = new System.DateTime();
        System.DateTime dtEnd = new System.DateTime();

        for (int i = 0; i < AllActivityData.m_HourlyOnlineInfo.m_ListHourlyOnlineInfo.Count; i++)
        {
            ActivityUI_HourlyOnlineItem item = OccupyItem();
            if (item != null)
            {
                item.transform.parent = m_Parent;
                item.transform.localPosition = m_RewardPos;
                item.transform.localScale = new Vector3(1f, 1f, 1f);

                bool bShowDatetime = true;
                HourlyOnlineItem itemInfo = AllActivityData.m_HourlyOnlineInfo.m_ListHourlyOnlineInfo[i];

                // Hides the date label when this entry has exactly the same start and end as the
                // entry before it, so a run of rows sharing one range shows its dates once. Only
                // neighbouring entries are compared.
                if (dtStart == itemInfo.m_datetimeStart && dtEnd == itemInfo.m_datetimeEnd)
                {
                    bShowDatetime = false;
                }

                dtStart = itemInfo.m_datetimeStart;
                dtEnd = itemInfo.m_datetimeEnd;

                // Steps the row's enumerator by hand and waits one frame per step. Whatever the
                // inner routine yields is replaced by null, so it never waits longer than one
                // frame at a time.
                IEnumerator itor = item.SetItemInfo(itemInfo, this, bShowDatetime);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }
        
        // The scroll panel is reset only after every row is filled, so the reset sees the final
        // layout.
        if (reposition)
        {
            m_RewardPanel.ResetPosition();
        }
    }

    private void RecycleOccupyItem()
    {
        mOccupyCount = 0;
    }

    /// <summary>
    /// Runs right after RecycleOccupyItem, so it starts at zero and hides the whole pool;
    /// OccupyItem then reactivates rows one by one.
    /// </summary>
    private void HideAllItem()
    {
        for (int i = mOccupyCount; i < m_listHourlyOnline.Count; i++)
        { 
            m_listHourlyOnline[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Returns the next pooled row, or clones a new one and adds it to the grid and the pool. It
    /// returns null if the clone lacks the row component, and the caller skips that entry.
    /// </summary>
    private ActivityUI_HourlyOnlineItem OccupyItem()
    {
        ActivityUI_HourlyOnlineItem rewardItem = null;
        if (mOccupyCount < m_listHourlyOnline.Count)
        {
            rewardItem = m_listHourlyOnline[mOccupyCount];
            rewardItem.gameObject.SetActive(true);
            mOccupyCount++;
        }
        else
        {
            GameObject copy = (GameObject)Object.Instantiate(m_PrefabItem, m_PrefabItem.transform.position, m_PrefabItem.transform.rotation);
            if (copy != null)
            {
                // DontSave keeps the clone out of the saved scene.
                copy.hideFlags = HideFlags.DontSave;
                
                rewardItem = copy.GetComponent<ActivityUI_HourlyOnlineItem>();
                if (rewardItem != null)
                {
                    m_RewardGrid.AddItemToGrid(copy);
                    m_listHourlyOnline.Add(rewardItem);
                    mOccupyCount++;
                    GlobalFunc.SetFont(rewardItem.gameObject);
                }
                else
                {
                    Object.Destroy(copy);
                }
            }
        }
        return rewardItem;
    }
}

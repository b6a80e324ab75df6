/*
 * Builds the item-reward activity panel from AllActivityData.m_ItemRewardInfo. It shows the date
 * range, title, content and a line with the player's coin count and the coin item's name. It then
 * builds one pooled reward-level row for each entry in m_ListRewardInfo. Rows stack down from
 * m_OrgPosition: each is placed at m_ItemRewardPos and lowers it through SetItemRewardPos while
 * filling itself. Claim clicks come back from the rows through ClickGetReward and go to
 * ActivityCenterUI_Control with the row's level index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ActivityUI_ItemRewardControl : MonoBehaviour
{
    [SerializeField]
    private ActivityCenterUI_Control m_Control;

	[SerializeField]
	private UILabel m_ActiveTime;

	[SerializeField]
	private UILabel m_ActiveTitle;

	[SerializeField]
	private UILabel m_ActiveContent;

    [SerializeField]
    private UILabel m_MyCoinCount;

    [SerializeField]
	private Transform m_Parent;

	/// <summary>
	/// Serialized start of the row layout. InitItemReward copies it into m_ItemRewardPos each time,
	/// so a rebuild starts from the top.
	/// </summary>
	[SerializeField]
	private Vector3 m_OrgPosition;

    [SerializeField]
    private UIDraggablePanel m_RewardPanel;

	[SerializeField]
	private UISimpleGrid m_RewardLevGrid;

    [SerializeField]
    private GameObject m_RewardLevTitle;

	[SerializeField]
	private GameObject m_RewardLevPrefab;

	private int mOccupyCount;

    public Vector3 m_ItemRewardPos = Vector3.zero;
	private List<ActivityUI_ItemRewardLevItem> m_RewardLevList = new List<ActivityUI_ItemRewardLevItem>();

    public void InitItemReward(bool reposition)
	{
		// Slots 1 and 2 carry the start and end dates as yyyy-MM-dd; slot 0 stays null. The stored
		// times are cast to int before conversion.
		string[] strs = new string[3];
		strs[1] = GlobalFunc.GetDateTimeByInt32From1970((int)AllActivityData.m_ItemRewardInfo.m_nStartTime).ToString("yyyy-MM-dd");
		strs[2] = GlobalFunc.GetDateTimeByInt32From1970((int)AllActivityData.m_ItemRewardInfo.m_nEndTime).ToString("yyyy-MM-dd");

		m_ActiveTime.text = SystemTips.GetTipsContent("ChargeReward_AcitveTime", strs);
		m_ActiveTitle.text = AllActivityData.m_ItemRewardInfo.m_strTitle;
		m_ActiveContent.text = AllActivityData.m_ItemRewardInfo.m_strContent;

        string[] str2 = new string[3];
        // Looks up the coin item definition by type. If none is found, the name slot is an empty
        // string so the label still formats.
        CItemInfo item = StaticData.ItemDataMgr.GetByID(AllActivityData.m_ItemRewardInfo.m_ItemType);
        if (item != null)
        {
            str2[1] = item.m_strName;
        }
        else
        {
            str2[1] = string.Empty;
        }

        str2[2] = AllActivityData.m_ItemRewardInfo.m_CoinCount.ToString();

        m_MyCoinCount.text = SystemTips.GetTipsContent("ItemReward_MyCoinCount", str2);
        
        m_RewardLevGrid.AddItemToGrid(m_RewardLevTitle);
        m_RewardLevTitle.transform.localScale = new Vector3(1f, 1f, 1f);

        m_ItemRewardPos = m_OrgPosition;

        StartCoroutine(SetRewardLevInfo(reposition));
	}

    /// <summary>
    /// Moves only the y coordinate down by offset.y; the x and z of m_ItemRewardPos are kept.
    /// </summary>
    public void SetItemRewardPos(Vector3 offset)
    {
        Vector3 temp = m_ItemRewardPos;
        temp.y -= offset.y;
        m_ItemRewardPos = temp;
    }

    /// <summary>
    /// Called by the rows' claim buttons; the index is the row's m_nIndex.
    /// </summary>
    public void ClickGetReward(byte index)
    {
        m_Control.RequestGetItemReward(index);
    }

	/// <summary>
	/// Rows are filled one after another, each driven frame by frame. The panel reset waits until
	/// every row is placed.
	/// </summary>
	private IEnumerator SetRewardLevInfo(bool reposition)
	{
		RecycleOccupyItem();
		HideAllItem();
		
		for (int i = 0; i < AllActivityData.m_ItemRewardInfo.m_ListRewardInfo.Count; i++)
		{
			ActivityUI_ItemRewardLevItem item = OccupyItem();
			if (item != null)
			{
				// Reparents the row under m_Parent after it is in the grid, then sets its position
				// in m_Parent's local space.
				item.transform.parent = m_Parent;
				item.transform.localPosition = m_ItemRewardPos;
				item.transform.localScale = new Vector3(1f, 1f, 1f);
				
				IEnumerator itor = item.SetRewardLevItem(AllActivityData.m_ItemRewardInfo.m_ListRewardInfo[i], this);
				while (itor.MoveNext())
				{
					yield return null;
				}
			}
		}

        if (reposition)
        {
            m_RewardPanel.ResetPosition();
        }
	}

	private void RecycleOccupyItem()
	{
		mOccupyCount = 0;
	}

	private void HideAllItem()
	{
        for (int i = mOccupyCount; i < m_RewardLevList.Count; i++)
		{
            m_RewardLevList[i].gameObject.SetActive(false);
		}
		
	}

	/// <summary>
	/// Returns the next pooled row or a fresh clone of m_RewardLevPrefab. A clone without
	/// ActivityUI_ItemRewardLevItem is destroyed and null is returned, which the caller skips.
	/// </summary>
	private ActivityUI_ItemRewardLevItem OccupyItem()
	{
        ActivityUI_ItemRewardLevItem rewardItem = null;
        if (mOccupyCount < m_RewardLevList.Count)
		{
            rewardItem = m_RewardLevList[mOccupyCount];
            rewardItem.gameObject.SetActive(true);
			mOccupyCount++;
		}
		else
		{
			GameObject copy = (GameObject)Object.Instantiate(m_RewardLevPrefab, m_RewardLevPrefab.transform.position, m_RewardLevPrefab.transform.rotation);
			if (copy != null)
			{
				copy.hideFlags = HideFlags.DontSave;
				
                rewardItem = copy.GetComponent<ActivityUI_ItemRewardLevItem>();
                if (rewardItem != null)
				{
					m_RewardLevGrid.AddItemToGrid(copy);
					m_RewardLevList.Add(rewardItem);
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

/*
 * Builds the online-time reward panel from AllActivityData.m_OnLineTimeInfo. It shows the date
 * range, title and content, then builds one pooled row for each entry in m_OnLineTimeList, stacked
 * downward from m_OrgPosition through m_RewardPos and SetRewardPos. After the rows are filled, the
 * coroutine either scrolls the panel so the row matching m_CurIndex lines up with m_Dock, or
 * resets the scroll. ClickGetReward passes claim clicks to ActivityCenterUI_Control without an
 * index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ActivityUI_OnLineTimeRewardControl : MonoBehaviour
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
	private Transform m_Parent;

	[SerializeField]
	private Vector3 m_OrgPosition;

	/// <summary>
	/// Target point for the jump: the current row is scrolled to this height.
	/// </summary>
	[SerializeField]
	private Transform m_Dock;

    [SerializeField]
    private UIDraggablePanel m_RewardPanel;

    [SerializeField]
	private UISimpleGrid m_RewardGrid;

    [SerializeField]
    private GameObject m_RewardTitle;

	[SerializeField]
	private GameObject m_RewardPrefab;

	private int mOccupyCount;

    public Vector3 m_RewardPos = Vector3.zero;
    private List<ActivityUI_OnLineTimeRewardItem> m_OnLineRewardList = new List<ActivityUI_OnLineTimeRewardItem>();

    public void InitOnLineReward(bool reposition, bool needJump)
	{
		string[] strs = new string[3];
		strs[1] = GlobalFunc.GetDateTimeByInt32From1970((int)AllActivityData.m_OnLineTimeInfo.m_nStartTime).ToString("yyyy-MM-dd");
		strs[2] = GlobalFunc.GetDateTimeByInt32From1970((int)AllActivityData.m_OnLineTimeInfo.m_nEndTime).ToString("yyyy-MM-dd");

		m_ActiveTime.text = SystemTips.GetTipsContent("ChargeReward_AcitveTime", strs);
		m_ActiveTitle.text = AllActivityData.m_OnLineTimeInfo.m_strTitle;
		m_ActiveContent.text = AllActivityData.m_OnLineTimeInfo.m_strContent;

        m_RewardGrid.AddItemToGrid(m_RewardTitle);
        m_RewardTitle.transform.localScale = new Vector3(1f, 1f, 1f);

        m_RewardPos = m_OrgPosition;

        // needJump takes precedence over reposition; reposition applies only when no jump is
        // requested.
        StartCoroutine(SetRewardInfo(reposition,needJump));
	}

    /// <summary>
    /// Only y changes: each row subtracts its own height here, so the next row is placed below it.
    /// </summary>
    public void SetRewardPos(Vector3 offset)
    {
        Vector3 temp = m_RewardPos;
        temp.y -= offset.y;
        m_RewardPos = temp;
    }

    public void ClickGetReward()
    {
        m_Control.RequestGetOnLineTimeReward();
    }

    private IEnumerator SetRewardInfo(bool reposition,bool needJump)
	{
		RecycleOccupyItem();
		HideAllItem();

        // World position of the row whose index equals m_CurIndex. It stays at the world origin if
        // no row matches, and the last match wins if several do.
        Vector3 temp = Vector3.zero;

		for (int i = 0; i < AllActivityData.m_OnLineTimeInfo.m_OnLineTimeList.Count; i++)
		{
			ActivityUI_OnLineTimeRewardItem item = OccupyItem();
			if (item != null)
			{
				item.transform.parent = m_Parent;
				item.transform.localPosition = m_RewardPos;
				item.transform.localScale = new Vector3(1f, 1f,1f);

                IEnumerator itor = item.SetRewardItem(AllActivityData.m_OnLineTimeInfo.m_OnLineTimeList[i], this);
                while (itor.MoveNext())
                {
                    yield return null;
                }

                // Read after the row has been filled, from its world position.
                if (AllActivityData.m_OnLineTimeInfo.m_OnLineTimeList[i].m_nIndex == AllActivityData.m_OnLineTimeInfo.m_CurIndex)
                {
                    temp = item.transform.position;
                }
			}
		}

		if (needJump)
		{
			// Both points are converted into the panel's local space, so their difference is a
			// scroll offset. Example: a row at local y -300 and the dock at -100 give offset y
			// 200, which moves the content up by 200.
			Vector3 srcPos = m_RewardPanel.transform.InverseTransformPoint(temp);
			Vector3 desPos = m_RewardPanel.transform.InverseTransformPoint(m_Dock.position);
			Vector3 offset = new Vector3(0 , desPos.y - srcPos.y, 0);
			// The spring is disabled before the move, and RestrictWithinBounds then clamps the
			// content inside the panel's bounds.
			m_RewardPanel.DisableSpring();
			m_RewardPanel.MoveRelative(offset, true);
			m_RewardPanel.RestrictWithinBounds(true);
		}
        else if (reposition)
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
		for (int i = mOccupyCount; i < m_OnLineRewardList.Count; i++)
		{
            m_OnLineRewardList[i].gameObject.SetActive(false);
		}

	}

	/// <summary>
	/// Same pool lookup as the other controls: reuse the next hidden row, or clone m_RewardPrefab
	/// into m_RewardGrid. It returns null if the clone lacks the row component.
	/// </summary>
	private ActivityUI_OnLineTimeRewardItem OccupyItem()
	{
        ActivityUI_OnLineTimeRewardItem rewardItem = null;
        if (mOccupyCount < m_OnLineRewardList.Count)
		{
            rewardItem = m_OnLineRewardList[mOccupyCount];
            rewardItem.gameObject.SetActive(true);
			mOccupyCount++;
		}
		else
		{
			GameObject copy = (GameObject)Object.Instantiate(m_RewardPrefab, m_RewardPrefab.transform.position, m_RewardPrefab.transform.rotation);
			if (copy != null)
			{
				copy.hideFlags = HideFlags.DontSave;

                rewardItem = copy.GetComponent<ActivityUI_OnLineTimeRewardItem>();
                if (rewardItem != null)
				{
					m_RewardGrid.AddItemToGrid(copy);
					m_OnLineRewardList.Add(rewardItem);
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

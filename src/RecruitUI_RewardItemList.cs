/*
 * Reusable pool of reward tier rows under a UIGrid. InitRewardList resets the cursor, hides every
 * pooled row, then fills one row for each non-null entry in the dictionary's value order, and
 * finally repositions the grid. New rows are cloned from the prefab only when the pool runs out.
 * RefreshRewardItem updates the button of each active row whose tier level matches.
 */
using UnityEngine;
using System.Collections.Generic;

public class RecruitUI_RewardItemList : MonoBehaviour
{
    [SerializeField]
    private UIGrid m_RewardItemGrid;
    [SerializeField]
    private GameObject m_RewardItemPrefab;

    private int mOccupyCount = 0;
    private List<RecruitUI_RewardItem> m_RewardList = new List<RecruitUI_RewardItem>();

    /// <summary>
    /// Rows beyond the number of non-null entries stay hidden. For example, with five pooled rows
    /// and three entries, rows 3 and 4 stay inactive.
    /// </summary>
    public void InitRewardList(RecruitRewardType rewardType, Dictionary<byte, BindInvCodeRewardInfo> rewardData)
    {
        RecycleOccupyItem();
        HideAllItem();

        foreach (BindInvCodeRewardInfo info in rewardData.Values)
        {
            if (info != null)
            {
                RecruitUI_RewardItem item = OccupyItem();
                if (item != null)
                {
                    item.InitRecruitItem(info, rewardType);
                }
            }
        }

        // Lays out the grid again once every row is active, so hidden rows leave no gaps.
        m_RewardItemGrid.Reposition();
    }

    public void RefreshRewardItem(RecruitRewardType recruitRewardType, byte level)
    {
        foreach (RecruitUI_RewardItem item in m_RewardList)
        {
            // Matches by level only among active rows; the reward type argument is not compared.
            if (item.CurrentRewardInfo != null && item.gameObject.activeSelf && item.CurrentRewardInfo.m_nLevel == level)
            {
                item.RefreshItem();
            }
        }
    }

    RecruitUI_RewardItem OccupyItem()
    {
        RecruitUI_RewardItem occupyItem = null;
        if (mOccupyCount < m_RewardList.Count)
        {
            occupyItem = m_RewardList[mOccupyCount];
            occupyItem.gameObject.SetActive(true);

            mOccupyCount++;
        }
        else
        {
            GameObject itemObj = Instantiate(m_RewardItemPrefab, m_RewardItemPrefab.transform.position, m_RewardItemPrefab.transform.rotation) as GameObject;
            if (itemObj != null)
            {
                itemObj.hideFlags = HideFlags.DontSave;
                // Parented to the grid with scale and rotation reset, so the clone matches the
                // grid's space before Reposition.
                itemObj.transform.parent = m_RewardItemGrid.transform;
                itemObj.transform.localScale = Vector3.one;
                itemObj.transform.localRotation = Quaternion.identity;

                occupyItem = itemObj.GetComponent<RecruitUI_RewardItem>();
                if (occupyItem != null)
                {
                    m_RewardList.Add(occupyItem);

                    ++mOccupyCount;

                    GlobalFunc.SetFont(occupyItem.gameObject);
                }
                else
                {
                    Destroy(itemObj);
                }
            }
        }

        return occupyItem;
    }

    void RecycleOccupyItem()
    {
        mOccupyCount = 0;
    }

    void HideAllItem()
    {
        for (int i = mOccupyCount; i < m_RewardList.Count; ++i)
        {
            m_RewardList[i].gameObject.SetActive(false);
        }
    }
}

/*
 * Shows a scrolling list of star reward boxes, built once in Start from
 * LanternData.m_StarRewardList with spacer blocks at both ends, and a detail area for the selected
 * reward. m_CurRewardIndex is the selection and m_DockRewardIndex the reward currently scrolled
 * onto the dock point; MoveToScene scrolls the panel so a given reward sits on the dock.
 * InitRewardList can arrive before Start has run, so mStart and mIgnore carry the requested index
 * into Start instead of letting the first item overwrite it. Box clicks, claim replies and the
 * detail button all look rewards up in LanternData by index.
 */
using System.Collections.Generic;
using UnityEngine;

public class LanternInfo_StarRewardList : MonoBehaviour
{
    [SerializeField]
    private UIDraggablePanel m_ParentPanel;
    [SerializeField]
    private UISimpleGrid m_Grid;
    [SerializeField]
    private Transform m_Dock;
    [SerializeField]
    private GameObject m_ElemPreb;
    [SerializeField]
    private GameObject m_BlockLeft;
    [SerializeField]
    private GameObject m_BlockRight;

    [SerializeField]
    private UILabel m_RewardTips;
    [SerializeField]
    private UIImageButton m_RewardDetial;

    private List<LanternInfo_StarRewardItem> m_RewardItemList = new List<LanternInfo_StarRewardItem>();
    /// <summary>
    /// True once Start has built the items; InitRewardList branches on it.
    /// </summary>
    private bool mStart = false;
    /// <summary>
    /// Set when InitRewardList arrives before Start, so Start keeps that index as the selection.
    /// </summary>
    private bool mIgnore = false;
    private byte m_CurRewardIndex;
    /// <summary>
    /// Reward index assumed to sit on the dock; MoveToScene skips scrolling when asked for this
    /// index.
    /// </summary>
    private byte m_DockRewardIndex;

	// Use this for initialization
	void Start () 
    {
        mStart = true;
        // Items are built only here, so reopening the list reuses them and only redraws through
        // ResetRewardInfo.
        if (m_ElemPreb != null && m_Grid != null)
        {
            bool isDockItem = true;
            List<LanternStarRewardInfo> rewardList = LanternData.m_StarRewardList;
            // Spacers first and last let the edge items scroll to the dock.
            m_Grid.AddItemToGrid(m_BlockLeft);
            m_BlockLeft.transform.localScale = new Vector3(1f, 1f, 1f);
            foreach (LanternStarRewardInfo rewardInfo in rewardList)
            {
                GameObject elemObj = (GameObject)Instantiate(m_ElemPreb, m_ElemPreb.transform.position, m_ElemPreb.transform.rotation);
                if (elemObj != null)
                {
                    elemObj.hideFlags = HideFlags.DontSave;

                    LanternInfo_StarRewardItem rewardItem = elemObj.GetComponent<LanternInfo_StarRewardItem>();
                    if (rewardItem != null)
                    {
                        m_Grid.AddItemToGrid(elemObj);

                        rewardItem.InitRewardItem(rewardInfo);
                        m_RewardItemList.Add(rewardItem);

                        // The first built item is recorded as docked, matching the panel's
                        // starting scroll.
                        if (isDockItem)
                        {
                            isDockItem = false;
                            m_DockRewardIndex = rewardItem.RewardIndex;
                            if (!mIgnore)
                            {
                                m_CurRewardIndex = m_DockRewardIndex;
                            }
                        }

                        GlobalFunc.SetFont(rewardItem.gameObject);
                    }
                    else
                    {
                        // Objects without the item component are discarded and never listed.
                        Destroy(elemObj);
                    }
                }
            }
            m_Grid.AddItemToGrid(m_BlockRight);
            m_BlockRight.transform.localScale = new Vector3(1f, 1f, 1f);

            // Scrolls to the stored selection; no move if it is the first item.
            MoveToScene(m_CurRewardIndex);
        }
	}

    void MoveToScene(byte rewardIndex)
    {
        // Items without the reward component, such as the spacers, are skipped in the search.
        if (m_DockRewardIndex != rewardIndex)
        {
            foreach (GameObject item in m_Grid.GridItems)
            {
                LanternInfo_StarRewardItem rewardItem = item.GetComponent<LanternInfo_StarRewardItem>();
                if (rewardItem != null && rewardItem.RewardIndex == rewardIndex)
                {

                    // The offset is taken in panel space and then clamped to the panel bounds, so
                    // an item near either end can stop short of the dock even though it is
                    // recorded as docked.
                    Vector3 localPos = m_ParentPanel.transform.InverseTransformPoint(item.transform.position);
                    Vector3 dockPos = m_ParentPanel.transform.InverseTransformPoint(m_Dock.position);
                    Vector3 offset = dockPos - localPos;
                    m_ParentPanel.MoveRelative(offset);
                    m_ParentPanel.RestrictWithinBounds(true);
                    

                    m_DockRewardIndex = rewardIndex;
                    break;
                }
            }
        }
    }

    void SetRewardDetial()
    {
        // reward tips
        LanternStarRewardInfo info = LanternData.GetStarRewardInfoByIndex(m_CurRewardIndex);
        // An unknown index leaves the detail area unchanged.
        if (info != null)
        {
            if (info.m_HasGained)
            {
                m_RewardDetial.gameObject.SetActive(false);
                m_RewardTips.text = SystemTips.GetTipsContent("LanternStar_RewardGained");
            }
            else
            {
                // Unclaimed rewards show the star count required and the detail button; claimed
                // ones hide the button.
                m_RewardDetial.gameObject.SetActive(true);
                m_RewardTips.text = SystemTips.GetTipsContent("LanternStar_RewardNeed", new string[2] { string.Empty, info.m_StarDemanded.ToString() });
            }
        }
    }

    void OnClickCloseBtn()
    {
        // Resetting to 0 makes the next MoveToScene scroll for any index other than 0.
        m_DockRewardIndex = 0;
        this.gameObject.SetActive(false);
    }

    void OnClickDetialBtn()
    {
        LanternStarRewardInfo info = LanternData.GetStarRewardInfoByIndex(m_CurRewardIndex);
        if (info != null)
        {
            // The reward window gets the money and item rewards of the current selection.
            RewardWndParam param = new RewardWndParam();
            param.m_type = RewardWndType.LanternStarReward;
            param.m_money = info.m_Money;
            param.m_rewards = info.m_Reward;
            UIMgr.ShowUISync(UIFlag.UI_Reward, param);
        }
    }

    void OnClickRewardBox(GameObject go)
    {
        if (go != null)
        {
            // The clicked object must carry the item component; clicks elsewhere are ignored.
            LanternInfo_StarRewardItem rewardItem = go.GetComponent<LanternInfo_StarRewardItem>();
            if (rewardItem != null)
            {
                MoveToScene(rewardItem.RewardIndex);

                m_CurRewardIndex = rewardItem.RewardIndex;
                SetRewardDetial();
            }
        }
    }

    public void InitRewardList(byte index)
    {
        // After Start: scroll, select and redraw the detail. Before Start: only store the index
        // for Start to use.
        if (mStart)
        {
            MoveToScene(index);

            m_CurRewardIndex = index;
            SetRewardDetial();
        }
        else
        {
            mIgnore = true;
            m_CurRewardIndex = index;
        }
    }

    public void ResetRewardInfo(byte index)
    {
        // The detail shows the current selection, which may differ from the claimed index; the
        // claimed box is then redrawn from fresh data.
        SetRewardDetial();

        LanternStarRewardInfo info = LanternData.GetStarRewardInfoByIndex(index);
        if (info != null)
        {
            foreach (LanternInfo_StarRewardItem rewardItem in m_RewardItemList)
            {
                if (rewardItem.RewardIndex == index)
                {
                    rewardItem.InitRewardItem(info);
                    break;
                }
            }
        }
    }
}

/*
 * One recruit reward tier row: a title with the tier's cumulation count, a claim button, and a
 * grid of goods icons taken from a reusable pool. InitRecruitItem stores the info and type, sets
 * the button from the received flag and fills the icons in a coroutine. OccupyItem hands out
 * pooled icons by the cursor mOccupyCount and clones the prefab when the pool is used up. Claiming
 * sends the stored type and level to the server.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class RecruitUI_RewardItem : MonoBehaviour
{
    [SerializeField]
    private UILabel m_ItemTitleLabel;
    [SerializeField]
    private UILabel m_RewardBtnLabel;
    [SerializeField]
    private UIImageButton m_RewardBtn;
    [SerializeField]
    private UISimpleGrid m_ItemGrid;
    [SerializeField]
    private GameObject m_ItemPrefab;

    private BindInvCodeRewardInfo m_CurrentInfo;
    private RecruitRewardType m_CurrentRewardType;
    private List<GlobUI_GoodsItem> m_RewardList = new List<GlobUI_GoodsItem>();

    /// <summary>
    /// Cursor into m_RewardList: icons below it are in use and those from it onward are spare.
    /// </summary>
    private int mOccupyCount = 0;

    /// <summary>
    /// Running icon-fill coroutine, kept so a new InitRecruitItem can stop it before refilling the
    /// same pool.
    /// </summary>
    private Coroutine m_InitItemCoroutine = null;

    public BindInvCodeRewardInfo CurrentRewardInfo
    {
        get { return m_CurrentInfo; }
    }

    public void InitRecruitItem(BindInvCodeRewardInfo info, RecruitRewardType rewardType)
    {
        // A null info leaves the row unchanged, including its previous info, type and icons.
        if (info != null)
        {
            m_CurrentRewardType = rewardType;
            m_CurrentInfo = info;

            if (rewardType == RecruitRewardType.Acclumulate)
            {
                m_ItemTitleLabel.text = SystemTips.GetTipsContent("Recruit_AccumulateRewardTitle", new string[] { string.Empty, info.m_nCumulation.ToString() });
            }
            else if (rewardType == RecruitRewardType.Cycle)
            {
                m_ItemTitleLabel.text = SystemTips.GetTipsContent("Recruit_CycleRewardTitle", new string[] { string.Empty, info.m_nCumulation.ToString() });
            }

            SetRewardButton((RecruitRewardFlag)info.m_nReceivedFlag);

            if (m_InitItemCoroutine != null)
            {
                StopCoroutine(m_InitItemCoroutine);
            }
            m_InitItemCoroutine = StartCoroutine(InitItemList(info.m_listItem, info.m_nMoney));            
        }
    }

    /// <summary>
    /// Reads the flag again from the stored info object, so it shows any change made to that object
    /// since InitRecruitItem. It needs InitRecruitItem to have been called with non-null info
    /// first.
    /// </summary>
    public void RefreshItem()
    {
        SetRewardButton((RecruitRewardFlag)m_CurrentInfo.m_nReceivedFlag);
    }

    /// <summary>
    /// UnRecivied shows the claim caption but disabled, UnReward enables claiming, and HaveReward
    /// shows the claimed caption disabled. Any other value leaves the button as it was.
    /// </summary>
    private void SetRewardButton(RecruitRewardFlag flag)
    {
        if (flag == RecruitRewardFlag.UnRecivied)
        {
            m_RewardBtnLabel.text = SystemTips.GetTipsContent("Recruit_Reward_Button_Reward");
            m_RewardBtn.isEnabled = false;
        }
        else if (flag == RecruitRewardFlag.UnReward)
        {
            m_RewardBtnLabel.text = SystemTips.GetTipsContent("Recruit_Reward_Button_Reward");
            m_RewardBtn.isEnabled = true;
        }
        else if (flag == RecruitRewardFlag.HaveReward)
        {
            m_RewardBtnLabel.text = SystemTips.GetTipsContent("Recruit_Reward_Button_HaveReward");
            m_RewardBtn.isEnabled = false;
        }
    }

    private IEnumerator InitItemList(List<RewardItemElem> itemList, int money)
    {
        // Resets the cursor to zero before hiding, so HideAllItem hides every pooled icon.
        RecycleOccupyItem();
        HideAllItem();

        if (itemList != null)
        {
            for (int i = 0; i < itemList.Count; ++i)
            {
                GlobUI_GoodsItem item = OccupyItem();
                if (item != null)
                {
                    // Each icon's own init enumerator is stepped one step per frame before the
                    // next icon starts.
                    IEnumerator itor = item.InitGlobItem(itemList[i].m_nItemID, itemList[i].m_nCount, itemList[i].m_nMatune);

                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }
            }
        }

        // A nonzero money amount takes one extra icon after the items, so three items plus money
        // use four icons.
        if (money != 0)
        {
            GlobUI_GoodsItem item = OccupyItem();
            if (item != null)
            {
                item.InitMoney(money);
            }
        }
    }

    GlobUI_GoodsItem OccupyItem()
    {
        GlobUI_GoodsItem occupyItem = null;
        if (mOccupyCount < m_RewardList.Count)
        {
            occupyItem = m_RewardList[mOccupyCount];
            occupyItem.gameObject.SetActive(true);

            mOccupyCount++;
        }
        else
        {
            GameObject itemObj = Instantiate(m_ItemPrefab, m_ItemPrefab.transform.position, m_ItemPrefab.transform.rotation) as GameObject;
            if (itemObj != null)
            {
                // DontSave keeps runtime clones from being saved with the scene.
                itemObj.hideFlags = HideFlags.DontSave;

                occupyItem = itemObj.GetComponent<GlobUI_GoodsItem>();
                if (occupyItem != null)
                {
                    m_ItemGrid.AddItemToGrid(itemObj);

                    m_RewardList.Add(occupyItem);

                    ++mOccupyCount;

                    GlobalFunc.SetFont(occupyItem.gameObject);
                }
                else
                {
                    // A clone without the component is destroyed, and null is returned so callers
                    // skip that entry.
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

    void OnRewardClickEvent()
    {
        if (m_CurrentInfo != null)
        {
            MainLogic.SendMsg(new GameMsg_C2S_GetInvitationInviterReward()
            {
                m_nType = (byte)m_CurrentRewardType,
                m_nLevel = m_CurrentInfo.m_nLevel,
            });
        }
    }
}

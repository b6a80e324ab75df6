/*
 * Fills one reward level of the item-reward activity. It shows a target label, a claim button
 * enabled only when the player's coin count reaches the level target, a coin icon showing that
 * target, and a grid of pooled reward icons. SetRewardLevItem stores the control and info that
 * OnClickGetBtn later uses, so it must run before the button can be clicked.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ActivityUI_ItemRewardLevItem : MonoBehaviour 
{
	[SerializeField]
	private UILabel m_RewardTarget;

	[SerializeField]
    private UIImageButton m_GetRewardBtn;

	[SerializeField]
	private UILabel m_BtnWord;

	[SerializeField]
	private Color32 m_BtnColor;

    [SerializeField]
    private UISimpleGrid m_RewardsGrid;

    [SerializeField]
    private GameObject m_ItemPrefab;

    [SerializeField]
    private GlobUI_GoodsItem m_CoinItem;

    private ActivityUI_ItemRewardControl m_Control;
    private ItemRewardInfo m_info;

    private int mOccupyCount;
    private List<GlobUI_GoodsItem> m_ItemList = new List<GlobUI_GoodsItem>();

    public IEnumerator SetRewardLevItem(ItemRewardInfo info, ActivityUI_ItemRewardControl control)
    {
        m_Control = control;
        m_info = info;

        // Two slots: slot 1 holds the level index and slot 0 is left null.
        string[] strs = new string[2];
        strs[1] = info.m_nIndex.ToString();

        m_RewardTarget.text = SystemTips.GetTipsContent("ItemReward_TargetLev", strs);

		// A coin count equal to the target already unlocks the button. Below the target, the
		// button is disabled and its text turns white.
		if (AllActivityData.m_ItemRewardInfo.m_CoinCount >= info.m_nTarget)
		{
			m_GetRewardBtn.isEnabled = true;
			m_BtnWord.color = m_BtnColor;
		}
		else
		{
			m_GetRewardBtn.isEnabled = false;
			m_BtnWord.color = Color.white;
		}

        int itemCount = info.m_listItem.Count;
        if (info.m_nMoney > 0)
        {
            itemCount++;
        }

        int line = itemCount / m_RewardsGrid.MaxPerLine;
        if (itemCount % m_RewardsGrid.MaxPerLine != 0)
        {
            line++;
        }

        // Same ceiling line count as the hourly rows, but with 80 added. Example: 2 lines at
        // CellHeight 100 give 2*100*0.8+80 = 240, which is subtracted from the next row's y.
        Vector3 offset = new Vector3(0, line * m_RewardsGrid.CellHeight * 0.8f, 0);
        offset.y += 80;

        m_Control.SetItemRewardPos(offset);

        // The target is cast to ushort for the icon count, so values above 65535 wrap; the third
        // argument is 0.
        IEnumerator itor = m_CoinItem.InitGlobItem(info.m_nItemType, (ushort)info.m_nTarget, 0);
        while (itor.MoveNext())
        {
            yield return null;
        }

        // Item icons are filled only after the coin icon's enumerator finishes.
        itor = InitItemList(info.m_listItem, info.m_nMoney);
        while (itor.MoveNext())
        {
            yield return null;
        }
    }

	/// <summary>
	/// Sends this level's index to the control, which passes it to ActivityCenterUI_Control.
	/// </summary>
	private void OnClickGetBtn()
	{
        m_Control.ClickGetReward(m_info.m_nIndex);
	}

    private IEnumerator InitItemList(List<RewardItemElem> itemList, int money)
    {
        RecycleOccupyItem();
        HideAllItem();

        for (int i = 0; i < itemList.Count; i++)
        {
            GlobUI_GoodsItem item = OccupyItem();
            if (item != null)
            {
                IEnumerator itor = item.InitGlobItem(itemList[i].m_nItemID, itemList[i].m_nCount, itemList[i].m_nMatune);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }

        // A nonzero money amount gets one more pooled icon after the items.
        if (money != 0)
        {
            GlobUI_GoodsItem item = OccupyItem();
            if (item != null)
            {
                item.InitMoney(money);
            }
        }
    }

	private void RecycleOccupyItem()
	{
        mOccupyCount = 0;
	}

    /// <summary>
    /// Runs after the counter is reset to zero, so every pooled icon is hidden before refilling.
    /// </summary>
    private void HideAllItem()
	{
        for (int i = mOccupyCount; i < m_ItemList.Count; i++)
		{
            m_ItemList[i].gameObject.SetActive(false);
		}

	}

	private GlobUI_GoodsItem OccupyItem()
	{
		GlobUI_GoodsItem rewardItem = null;
        if (mOccupyCount < m_ItemList.Count)
		{
            rewardItem = m_ItemList[mOccupyCount];
			rewardItem.gameObject.SetActive(true);
			mOccupyCount++;
		}
		else
		{
			GameObject copy = (GameObject)Object.Instantiate(m_ItemPrefab, m_ItemPrefab.transform.position, m_ItemPrefab.transform.rotation);
			if (copy != null)
			{
				copy.hideFlags = HideFlags.DontSave;

				rewardItem = copy.GetComponent<GlobUI_GoodsItem>();
				if (rewardItem != null)
				{
					m_RewardsGrid.AddItemToGrid(copy);
					m_ItemList.Add(rewardItem);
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

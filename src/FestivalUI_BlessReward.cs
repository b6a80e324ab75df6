/*
 * Shows the first blessing reward, in list order, that has not been taken, and enables the get
 * button only once the player has been blessed at least as often as that reward needs. When every
 * reward is taken, the labels are blanked, the item slots are hidden and the button is disabled.
 * SetRewardInfo is a coroutine that sets up each reward item in turn, and the get button sends the
 * shown reward's index to the festival control.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Shows the first blessing reward not yet taken: how many blessings it needs, its money and
/// items; the get button asks for it once the player has been blessed often enough.
/// </summary>
public class FestivalUI_BlessReward : MonoBehaviour
{
    [SerializeField]
    private FestivalUI_Control m_Control;
    [SerializeField]
    private UILabel m_NeedLabel;
    [SerializeField]
    private UILabel m_MoneyLabel;
    [SerializeField]
    private GlobUI_GoodsItem[] m_GoodsItems;
    [SerializeField]
    private UIImageButton m_GetBtn;

    private FestivalBlessGiftItem m_CurGift;

    public IEnumerator SetRewardInfo()
    {
        m_CurGift = null;
        // Takes the first gift in list order that has not been taken, even if a later one needs
        // fewer blessings.
        foreach (FestivalBlessGiftItem gift in AllActivityData.m_BlessInfo.m_BlessGiftItemList)
        {
            if (!gift.m_AlreadyGet)
            {
                m_CurGift = gift;
                break;
            }
        }

        m_GetBtn.isEnabled = m_CurGift != null && AllActivityData.m_BlessInfo.m_BeBlessed >= m_CurGift.m_BeBlessed;
        m_NeedLabel.text = m_CurGift != null ? m_CurGift.m_BeBlessed.ToString() : string.Empty;
        m_MoneyLabel.text = m_CurGift != null ? m_CurGift.m_Money.ToString() : string.Empty;
        for (int i = 0; i < m_GoodsItems.Length; i++)
        {
            // Only as many slots as the gift has items are shown; with 4 slots and 2 items, slots
            // 2 and 3 are hidden, and items beyond the last slot are not shown.
            bool show = m_CurGift != null && i < m_CurGift.m_GiftList.Count;
            m_GoodsItems[i].gameObject.SetActive(show);
            if (show)
            {
                RewardItemElem item = m_CurGift.m_GiftList[i];
                IEnumerator itor = m_GoodsItems[i].InitGlobItem(item.m_nItemID, item.m_nCount, item.m_nMatune);
                // Each item's setup is driven one step per frame, so the items are prepared one
                // after another.
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }
    }

    void OnClickGetBtn()
    {
        if (m_CurGift != null)
        {
            m_Control.RequestGetBlessReward(m_CurGift.m_Index);
        }
    }

    void OnClickCloseBtn()
    {
        gameObject.SetActive(false);
    }
}

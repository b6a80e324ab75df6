/*
 * One tier row of the recharge reward. It labels the tier index and target, sets the claim button,
 * and fills a pooled grid of reward goods plus money. It also works out the row's height from the
 * number of reward cells and reports it to its control, so that the next row is placed below it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ActivityUI_ChargeRewardLevItem : MonoBehaviour {
    [SerializeField] private UILabel m_RewardTarget;
    [SerializeField] private UIImageButton m_GetRewardBtn;
    [SerializeField] private UILabel m_BtnWord;
    [SerializeField] private Color32 m_BtnColor;
    [SerializeField] private UISimpleGrid m_RewardsGrid;
    [SerializeField] private GameObject m_ItemPrefab;

    private ActivityUI_ChargeRewardControl m_Control;
    private ChargeRewardInfo m_info;
    private int mOccupyCount;
    private List<GlobUI_GoodsItem> m_ItemList = new List<GlobUI_GoodsItem>();

    public IEnumerator SetRewardLevItem(ChargeRewardInfo info, ActivityUI_ChargeRewardControl control) {
        m_Control = control;
        m_info = info;
        m_RewardTarget.text = SystemTips.GetTipsContent("ChargeReward_TargetLev",new string[]{null,info.m_nIndex.ToString(),info.m_nTarget.ToString()});
        // There are three states. An already claimed tier gets a disabled button with white text.
        // A reached tier gets an enabled button in m_BtnColor. Otherwise the button is disabled
        // with white text.
        if (info.m_bAlreadyGet) {
            m_GetRewardBtn.isEnabled = false;
            m_BtnWord.text = SystemTips.GetTipsContent("ChargeReward_AlreadyGet");
            m_BtnWord.color = Color.white;
        } else {
            if (AllActivityData.m_ChargeRewardInfo.m_nChargeGrandTotal >= info.m_nTarget) {
                m_GetRewardBtn.isEnabled = true;
                m_BtnWord.text = SystemTips.GetTipsContent("ChargeReward_GetReward");
                m_BtnWord.color = m_BtnColor;
            } else {
                m_GetRewardBtn.isEnabled = false;
                m_BtnWord.text = SystemTips.GetTipsContent("ChargeReward_GetReward");
                m_BtnWord.color = Color.white;
            }
        }
        //计算上移距离
        int itemCount = info.m_listItem.Count;
        if (info.m_nMoney > 0) {
            itemCount += 1;
        }
        // Ceiling division; for example, five cells at four per line give 1 line plus 1 for the
        // remainder, so 2 lines.
        int line = itemCount / m_RewardsGrid.MaxPerLine;
        if (itemCount % m_RewardsGrid.MaxPerLine != 0) {
            line += 1;
        }
        // For example, 2 lines with a CellHeight of 100 give 160, and the added 80 makes an offset
        // of 240.
        Vector3 offset = new Vector3(0, line * m_RewardsGrid.CellHeight * 0.8f, 0);
        offset.y += 80f;
        // The offset is reported before the items load, so the control's position has already
        // moved when the next row is placed.
        m_Control.SetChargeRewardPos(offset);

        IEnumerator itor = InitItemList(info.m_listItem, info.m_nMoney);
        while (itor.MoveNext()) {
            yield return null;
        }
    }

    private void OnClickGetBtn() {
        // Passes this tier's index back through the control to request the reward.
        m_Control.ClickGetReward(m_info.m_nIndex);
    }

    private IEnumerator InitItemList(List<RewardItemElem> itemList, int money) {
        RecycleOccupyItem();
        HideAllItem();
        // Each goods item is loaded by stepping its coroutine one frame at a time.
        for (int i = 0; i < itemList.Count; i++) {
            GlobUI_GoodsItem item = OccupyItem();
            if (item != null) {
                IEnumerator itor = item.InitGlobItem(itemList[i].m_nItemID, itemList[i].m_nCount, itemList[i].m_nMatune);
                while (itor.MoveNext()) {
                    yield return null;
                }
            }
        }
        // Any non-zero money takes one more pooled cell after the goods.
        if (money != 0) {
            GlobUI_GoodsItem item = OccupyItem();
            if (item != null) {
                item.InitMoney(money);
            }
        }
    }

    private void RecycleOccupyItem() {
        mOccupyCount = 0;
    }

    private void HideAllItem() {
        // After recycling, this hides every pooled cell until it is taken again.
        for (int i = mOccupyCount; i < m_ItemList.Count; i++) {
            m_ItemList[i].gameObject.SetActive(false);
        }
    }

    private GlobUI_GoodsItem OccupyItem() {
        GlobUI_GoodsItem item = null;
        if (mOccupyCount < m_ItemList.Count) {
            item = m_ItemList[mOccupyCount];
            item.gameObject.SetActive(true);
            mOccupyCount += 1;
        } else {
            GameObject go = (GameObject)Instantiate(m_ItemPrefab, m_ItemPrefab.transform.position, m_ItemPrefab.transform.rotation);
            if (go != null) {
                go.hideFlags = HideFlags.DontSave;
                item = go.GetComponent<GlobUI_GoodsItem>();
                if (item != null) {
                    m_RewardsGrid.AddItemToGrid(go);
                    m_ItemList.Add(item);
                    mOccupyCount += 1;
                    GlobalFunc.SetFont(item.gameObject);
                } else {
                    // A copy without GlobUI_GoodsItem is destroyed and null is returned.
                    GameObject.Destroy(go);
                }
            }
        }
        return item;
    }
}

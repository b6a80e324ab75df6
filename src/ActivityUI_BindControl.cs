/*
 * Shows the invitation-code binding activity: its title, its text and a grid of reward goods, plus
 * an extra money entry. Goods items are pooled and refilled by a coroutine that loads them one
 * after another across frames. The bind click sends the typed code to the server and clears the
 * input.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ActivityUI_BindActivationControl : MonoBehaviour {
    [SerializeField] private UILabel m_TitleLabel;
    [SerializeField] private UILabel m_ContentLabel;
    [SerializeField] private UIInput m_InvCodeInput;
    [SerializeField] private UIImageButton m_BindBtn;
    [SerializeField] private UILabel m_BindBtnLabel;
    [SerializeField] private UIDraggablePanel m_RewardPanel;
    [SerializeField] private UISimpleGrid m_RewardGrid;
    [SerializeField] private GameObject m_RewardPrefab;

    private int mOccupyCount;
    private List<GlobUI_GoodsItem> m_RewardList = new List<GlobUI_GoodsItem>();
    /// <summary>
    /// 禁用绑定按钮
    /// </summary>
    public void DisableBindButton() {
        // Also swaps the label to the already-bound text, so the button stays disabled until some
        // other code re-enables it.
        m_BindBtn.isEnabled = false;
        m_BindBtnLabel.text = SystemTips.GetTipsContent("Bind_Button_HaveBind");
    }
    /// <summary>
    /// 初始化绑定
    /// </summary>
    public void InitBindActivation(bool reposition) {
        BindInvCodeActivityInfo data = AllActivityData.m_BindInvCodeInfo;
        // With no data, the labels and reward grid keep whatever they showed before.
        if (data != null) {
            m_TitleLabel.text = data.m_Title;
            m_ContentLabel.text = data.m_Content;
            StartCoroutine(SetRewardInfo(reposition, data));
        }
    }

    private IEnumerator SetRewardInfo(bool resposition, BindInvCodeActivityInfo info) {
        // With the counter reset first, HideAllItem hides the whole pool before items are taken
        // again.
        RecycleOccupyItem();
        HideAllItem();
        foreach (RewardItemElem el in info.m_ListRewardInfo) {
            GlobUI_GoodsItem item = OccupyItem();
            IEnumerator itor = item.InitGlobItem(el.m_nItemID, el.m_nCount, el.m_nMatune);
            // Steps the item's own coroutine by hand, waiting one frame per step and discarding
            // its yielded values, so each item finishes loading before the next begins.
            while (itor.MoveNext()) {
                yield return null;
            }
        }
        // Any non-zero money adds one more pooled entry after the goods.
        if (info.m_nMoney != 0) {
            GlobUI_GoodsItem item = OccupyItem();
            if (item != null) {
                item.InitMoney(info.m_nMoney);
            }
        }
        if (resposition) {
            // The panel is reset only after every entry has been placed, so it measures the full
            // grid.
            m_RewardPanel.ResetPosition();
        }
    }

    private GlobUI_GoodsItem OccupyItem() {
        GlobUI_GoodsItem item = null;
        // Reuses a pooled item when one is free; otherwise it instantiates the prefab, adds it to
        // the grid and the pool, and advances the counter.
        if (mOccupyCount < m_RewardList.Count) {
            item = m_RewardList[mOccupyCount];
            item.gameObject.SetActive(true);
            mOccupyCount += 1;
        } else {
            GameObject go = (GameObject)Instantiate(m_RewardPrefab, m_RewardPrefab.transform.position, m_RewardPrefab.transform.rotation);
            if (go != null) {
                go.hideFlags = HideFlags.DontSave;
                item = go.GetComponent<GlobUI_GoodsItem>();
                if (item != null) {
                    m_RewardGrid.AddItemToGrid(go);
                    m_RewardList.Add(item);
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

    private void RecycleOccupyItem() {
        mOccupyCount = 0;
    }

    private void HideAllItem() {
        for (int i = mOccupyCount; i < m_RewardList.Count; i++) {
            m_RewardList[i].gameObject.SetActive(false);
        }
    }

    private void OnBindCodeClickEvent() {
        string code = m_InvCodeInput.text;
        // An empty or null code shows a tip and sends nothing.
        if (!string.IsNullOrEmpty(code)) {
            GameMsg_C2S_BindInvitationCode msg = new GameMsg_C2S_BindInvitationCode() { m_strInvitationCode = m_InvCodeInput.text };
            MainLogic.SendMsg(msg);
            // The input is reset to its default text right after sending, without waiting for any
            // reply.
            m_InvCodeInput.text = m_InvCodeInput.defaultText;
        } else {
            TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("Recruit_BindCode_EmptyCode"), null);
        }
    }
}

public class ActivityUI_BindActivationItem : MonoBehaviour {

    public IEnumerator InitActivationItemList(List<RewardItemElem> itemList, int money) {
        yield return null;
    }
}

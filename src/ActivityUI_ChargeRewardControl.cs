/*
 * Shows the cumulative recharge activity: its dates, title, text and the player's total, plus one
 * tier row per reward level. Rows are pooled and placed by hand under m_Parent. As each row is set
 * up, it calls SetChargeRewardPos to lower the shared position by its own height, so the next row
 * sits below it. A coroutine builds the rows in order, and each row's items finish loading before
 * the next row is placed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ActivityUI_ChargeRewardControl : MonoBehaviour {
    [SerializeField] private ActivityCenterUI_Control m_Control;
    [SerializeField] private UILabel m_ActiveTime;
    [SerializeField] private UILabel m_ActiveTitle;
    [SerializeField] private UILabel m_ActiveContent;
    [SerializeField] private UILabel m_MyGroundTotal;
    [SerializeField] private Transform m_Parent;
    [SerializeField] private Vector3 m_OrgPosition;

    [SerializeField] private UIDraggablePanel m_RewardPanel;
    [SerializeField] private UISimpleGrid m_RewardLevGrid;
    [SerializeField] private GameObject m_RewardLevTitle;
    [SerializeField] private GameObject m_RewardLevPrefab;

    private int mOccupyCount;
    public Vector3 m_ChargeRewardPos = Vector3.zero;
    private List<ActivityUI_ChargeRewardLevItem> m_RewardLevList = new List<ActivityUI_ChargeRewardLevItem>();

    public void InitChargeReward(bool reposition) {
        // Start and end are seconds since 1970, cast to int and shown as year-month-day; the first
        // format argument is left null.
        m_ActiveTime.text = SystemTips.GetTipsContent("ChargeReward_AcitveTime", new string[] {
            null,GlobalFunc.GetDateTimeByInt32From1970((int)AllActivityData.m_ChargeRewardInfo.m_nStartTime).ToString("yyyy-MM-dd"),
            GlobalFunc.GetDateTimeByInt32From1970((int)AllActivityData.m_ChargeRewardInfo.m_nEndTime).ToString("yyyy-MM-dd")});
        m_ActiveTitle.text = AllActivityData.m_ChargeRewardInfo.m_strTitle;
        m_ActiveContent.text = AllActivityData.m_ChargeRewardInfo.m_strContent;
        m_MyGroundTotal.text = SystemTips.GetTipsContent("ChargeReward_MyGroundTotal", new string[] { 
            null,AllActivityData.m_ChargeRewardInfo.m_nChargeGrandTotal.ToString()});
        // The title object is added to the grid and rescaled on every call.
        m_RewardLevGrid.AddItemToGrid(m_RewardLevTitle);
        m_RewardLevTitle.transform.localScale = new Vector3(1, 1, 1);
        // Each rebuild starts placing rows again from m_OrgPosition.
        m_ChargeRewardPos = m_OrgPosition;
        StartCoroutine(SetRewardLevInfo(reposition));
    }

    public void SetChargeRewardPos(Vector3 offset) {
        Vector3 pos = m_ChargeRewardPos;
        // For example, a position at y 0 and an offset of 240 leave the next row at y -240.
        pos.y -= offset.y;
        m_ChargeRewardPos = pos;
    }

    public void ClickGetReward(byte index) {
        // Forwards the tier index to the activity center control.
        m_Control.RequestGetChargeReward(index);
    }

    private IEnumerator SetRewardLevInfo(bool reposition) {
        RecycleOccupyItem();
        HideAllItem();
        for (int i = 0; i < AllActivityData.m_ChargeRewardInfo.m_ListRewardInfo.Count; i++) {
            ActivityUI_ChargeRewardLevItem item = OccupyItem();
            if (item != null) {
                item.transform.parent = m_Parent;
                // The row is placed before SetRewardLevItem runs, because that call moves
                // m_ChargeRewardPos down for the following row.
                item.transform.localPosition = m_ChargeRewardPos;
                item.transform.localScale = new Vector3(1, 1, 1);
                IEnumerator itor = item.SetRewardLevItem(AllActivityData.m_ChargeRewardInfo.m_ListRewardInfo[i], this);
                // Waits on each row's coroutine one frame per step, so rows load in order.
                while (itor.MoveNext()) {
                    yield return null;
                }
            }
        }
        if (reposition) {
            // The panel is reset only after every row has been built.
            m_RewardPanel.ResetPosition();
        }
    }

    private void RecycleOccupyItem() {
        mOccupyCount = 0;
    }

    private void HideAllItem() {
        // With the counter at zero after recycling, every pooled row is hidden until it is taken
        // again.
        for (int i = mOccupyCount; i < m_RewardLevList.Count; i++) {
            m_RewardLevList[i].gameObject.SetActive(false);
        }
    }

    private ActivityUI_ChargeRewardLevItem OccupyItem() {
        ActivityUI_ChargeRewardLevItem item = null;
        if (mOccupyCount < m_RewardLevList.Count) {
            item = m_RewardLevList[mOccupyCount];
            item.gameObject.SetActive(true);
            mOccupyCount += 1;
        } else {
            GameObject go = (GameObject)Instantiate(m_RewardLevPrefab, m_RewardLevPrefab.transform.position, m_RewardLevPrefab.transform.rotation);
            if (go != null) {
                go.hideFlags = HideFlags.DontSave;
                item = go.GetComponent<ActivityUI_ChargeRewardLevItem>();
                if (item != null) {
                    m_RewardLevGrid.AddItemToGrid(go);
                    m_RewardLevList.Add(item);
                    mOccupyCount += 1;
                    GlobalFunc.SetFont(item.gameObject);
                } else {
                    // A copy without ActivityUI_ChargeRewardLevItem is destroyed and null is
                    // returned, which the caller skips.
                    GameObject.Destroy(go);
                }
            }
        }
        return item;
    }
}

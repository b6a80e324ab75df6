/*
 * Builds the activity center list from m_AllActList using a pool of items that grows by
 * instantiating a prefab and is hidden rather than shrunk. Each rebuild resets the pool counter
 * and hides every item. It then fills one item per activity and fires the button of the item whose
 * type matches the requested one. Finally it scrolls the panel so that item lines up vertically
 * with the dock transform.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class ActivityItemListInit : MonoBehaviour {
    [SerializeField] private ActivityCenterUI_Control m_Control;
    [SerializeField] private UIDraggablePanel m_DragPanel;
    [SerializeField] private UISimpleGrid m_ActGrid;
    [SerializeField] private GameObject m_Preb;
    [SerializeField] private Transform m_Dock;

    private int mOccupyCount;
    private List<ActivityItem> m_ActList = new List<ActivityItem>();

    public void InitActivityItemList(byte type) {
        // Resetting the counter first makes HideAct hide the whole pool; OccupyActItem then
        // reactivates items one by one as they are reused.
        RecycleOccupyAct();
        HideAct();
        // Stays zero if no activity matches the type, so the scroll below then aims at the world
        // origin; if several match, the last one wins.
        Vector3 pos = Vector3.zero;
        for (int i = 0; i < AllActivityData.m_AllActList.Count; i++) {
            ActivityItem item = OccupyActItem();
            if (item != null) {
                item.SetActItem(AllActivityData.m_AllActList[i]);
                if (AllActivityData.m_AllActList[i].m_ActivityType == type) {
                    item.AnnounceRadio.CheckedInstantly = true;
                    UIButtonMessage btnMsg = item.AnnounceButton;
                    // Calls the button's configured function on its target, passing the item, just
                    // as a click would, so the matching activity's content opens.
                    btnMsg.target.SendMessage(btnMsg.functionName, btnMsg.gameObject, SendMessageOptions.DontRequireReceiver);
                    pos = item.transform.position;
                }
            }
        }
        //选中活动的位置
        Vector3 _targetPos = m_DragPanel.transform.InverseTransformPoint(pos);
        Vector3 _dockPos = m_DragPanel.transform.InverseTransformPoint(m_Dock.position);
        // Only y moves. For example, a dock at local y -100 and a target at y 40 give a move of
        // -140.
        Vector3 move = new Vector3(0, _dockPos.y - _targetPos.y, 0);
        // With the spring off the jump is immediate, and RestrictWithinBounds then clamps it to
        // the panel's limits.
        m_DragPanel.DisableSpring();
        m_DragPanel.MoveRelative(move, true);
        m_DragPanel.RestrictWithinBounds(true);
    }

    public void RefreshActivityItemList() {
        // Updates every pooled item by position, hidden ones included, so m_AllActList must have
        // at least as many entries as the pool.
        for (int i = 0; i < m_ActList.Count; i++) {
            m_ActList[i].SetActItem(AllActivityData.m_AllActList[i]);
        }
    }

    private void HideAct() {
        for (int i = mOccupyCount; i < m_ActList.Count; i++) {
            m_ActList[i].gameObject.SetActive(false);
        }
    }

    private void RecycleOccupyAct() {
        mOccupyCount = 0;
    }

    private ActivityItem OccupyActItem() {
        ActivityItem item = null;
        if (mOccupyCount < m_ActList.Count) {
            item = m_ActList[mOccupyCount];
            item.gameObject.SetActive(true);
            mOccupyCount += 1;
        } else {
            GameObject go = (GameObject)Instantiate(m_Preb, m_Preb.transform.position, m_Preb.transform.rotation);
            if (go != null) {
                go.hideFlags = HideFlags.DontSave;
                item = go.GetComponent<ActivityItem>();
                if (item != null) {
                    m_ActGrid.AddItemToGrid(go);
                    // Rooting the checkbox at this transform groups all entries into one radio
                    // group, and the button sends its message to the activity center control.
                    item.AnnounceRadio.startsChecked = false;
                    item.AnnounceRadio.radioButtonRoot = base.transform;
                    item.AnnounceButton.target = m_Control.gameObject;
                    m_ActList.Add(item);
                    mOccupyCount += 1;
                    GlobalFunc.SetFont(item.gameObject);
                } else {
                    // A prefab copy without ActivityItem is destroyed and null is returned, which
                    // callers skip.
                    GameObject.Destroy(go);
                }
            }
        }
        return item;
    }
}

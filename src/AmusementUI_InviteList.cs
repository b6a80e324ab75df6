/*
 * Keeps a growing pool of invite rows made from a prefab and reuses them each time a new list is
 * shown. m_OccupyCount marks how many pooled rows are in use. SetInviteList resets it, hides and
 * unchecks every pooled row, then takes one row for each non-null entry. Checkbox events from the
 * rows are turned into role IDs and passed to AmusementUI_Invite.
 */
using System.Collections.Generic;
using UnityEngine;

public class AmusementUI_InviteList : MonoBehaviour
{
    [SerializeField]
    private AmusementUI_Invite m_Control;
    [SerializeField]
    private UIDraggablePanel m_ParentPanel;
    [SerializeField]
    private GameObject m_Prefab;
    [SerializeField]
    private UISimpleGrid m_InviteGrid;

    /// <summary>
    /// Rows below this index are active and show the current list; the rest are hidden spares.
    /// </summary>
    private int m_OccupyCount;
    private List<AmusementUI_InviteItem> m_InviteItemList = new List<AmusementUI_InviteItem>();
    //-------------------------------------------------
    //占用邀请条目
    private AmusementUI_InviteItem OccupyInviteItem()
    {
        AmusementUI_InviteItem inviteItem = null;
        // A spare row is reused before a new one is made, so the pool only grows and no row is
        // destroyed.
        if (m_OccupyCount < m_InviteItemList.Count)
        {
            inviteItem = m_InviteItemList[m_OccupyCount];
            inviteItem.gameObject.SetActive(true);
            m_OccupyCount++;
        }
        else
        {
            GameObject gameObject = (GameObject)GameObject.Instantiate(m_Prefab, m_Prefab.transform.position, m_Prefab.transform.rotation);
            if (gameObject != null)
            {
                // DontSaveInEditor keeps these runtime rows out of a saved scene in the editor.
                gameObject.hideFlags = HideFlags.DontSaveInEditor;
                inviteItem = gameObject.GetComponent<AmusementUI_InviteItem>();
                if (inviteItem != null)
                {
                    m_InviteGrid.AddItemToGrid(gameObject);
                    m_InviteItemList.Add(inviteItem);
                    m_OccupyCount++;
                    GlobalFunc.SetFont(inviteItem.gameObject);
                }
                else
                {
                    // An instance without the item component is destroyed and null is returned
                    // without being counted, so the caller skips that entry.
                    Destroy(gameObject);
                }
            }
        }
        return inviteItem;
    }
    //-------------------------------------------------
    private void RecycleOccupyItems()
    {
        m_OccupyCount = 0;
    }
    //-------------------------------------------------
    private void HideAllInviteItems()
    {
        // Because the loop starts at m_OccupyCount, every pooled row is hidden when this runs
        // right after RecycleOccupyItems. For example, with 5 pooled rows and a new list of 3, all
        // 5 are hidden and unchecked, then rows 0 to 2 come back.
        for (int i = m_OccupyCount; i < m_InviteItemList.Count; i++)
        {
            m_InviteItemList[i].DisChecked();
            m_InviteItemList[i].gameObject.SetActive(false);
        }
    }
    //-------------------------------------------------
    public void SetInviteList(List<FriendInfo> inviteList,int multiCount, bool showState)
    {
        RecycleOccupyItems();
        HideAllInviteItems();
        for (int i = 0; i < inviteList.Count; i++)
        {
            FriendInfo info = inviteList[i];
            if (info != null)
            {
                AmusementUI_InviteItem inviteItem = OccupyInviteItem();
                if (inviteItem != null)
                {
                    inviteItem.SetInviteItem(info, transform,multiCount, showState);
                }
            }
        }
        m_ParentPanel.ResetPosition();
    }
    //-------------------------------------------------
    private void OnInviteChoose(GameObject go)
    {
        if (go != null)
        {
            AmusementUI_InviteItem item = go.GetComponent<AmusementUI_InviteItem>();
            if (item != null)
            {
                m_Control.ChooseInvite(item.m_RoleID);
            }
        }
    }
    //-------------------------------------------------
    private void OnInviteUnchoose(GameObject go)
    {
        if (go != null)
        {
            AmusementUI_InviteItem item = go.GetComponent<AmusementUI_InviteItem>();
            if (item != null)
            {
                m_Control.UnChooseInvite(item.m_RoleID);
            }
        }
    }
    //-------------------------------------------------
    private void OnInviteForbidden(GameObject go)
    {
        TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("Room_InviteTooMany"), null);
    }
}

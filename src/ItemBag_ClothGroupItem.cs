/*
 * One cell of the cloth-group list, driven by the draggable grid through the OnCellCreate,
 * OnCellAdd and OnCellShow messages. OnCellShow decides whether the cell must be redrawn.
 * SetClothGroupItem draws the ID, editable name, VIP badge and lock overlay, and caches what it
 * drew. Clicking passes the group ID to the parent ItemBag_ClothGroup, and finishing the name
 * input sends a rename only when the text changed.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemBag_ClothGroupItem : MonoBehaviour {

    [SerializeField] private UILabel m_GroupID = null;
    [SerializeField] private UIInput m_GroupName = null;
    [SerializeField] private UISprite m_LockIcon = null;
    [SerializeField] private UISprite m_VipIcon = null;
    [SerializeField] private BoxCollider m_Block = null;
    [SerializeField] private UIDragPanelContents[] m_Contents;

    /// <summary>
    /// Copies of the data last drawn, which OnCellShow compares against so it can skip redundant
    /// redraws.
    /// </summary>
    private ItemBag_ClothGroup m_Control = null;
    private ClothGroupInfo m_ClothGroupInfo = null;
    private byte m_nClothGroupID = 0;
    private bool m_bIsLock = false;
    private string m_strClothGroupName = string.Empty;

    /// <summary>
    /// A group is locked only when it has a VIP requirement and the player is not VIP or is below
    /// that level. For example, m_nVipLevReq 3 with a VIP at level 2 shows the lock icon and
    /// activates the m_Block collider object.
    /// </summary>
    private void SetClothGroupItem(ClothGroupInfo info)
    {
        m_GroupID.text = info.m_nGroupID.ToString();
        m_GroupName.text = info.m_strGroupName;

        //Lock
        if (info.m_nVipLevReq > 0)
        {
            if (NewPlayer.MainPlayer.RoleAttr.IsVIP && NewPlayer.MainPlayer.RoleAttr.VIPLevel >= info.m_nVipLevReq)
            {
                m_bIsLock = false;
                m_LockIcon.gameObject.SetActive(false);
                m_Block.gameObject.SetActive(false);
            }
            else
            {
                m_bIsLock = true;
                m_LockIcon.gameObject.SetActive(true);
                m_Block.gameObject.SetActive(true);
            }
        }
        else
        {
            m_bIsLock = false;
            m_LockIcon.gameObject.SetActive(false);
            m_Block.gameObject.SetActive(false);
        }

        //VIP
        if (info.m_nVipLevReq > 0)
        {
            m_VipIcon.gameObject.SetActive(true);
            // The sprite name comes from the requirement, so level 3 gives "vip_3", and the scale
            // is recomputed to fit that sprite.
            m_VipIcon.spriteName = "vip_" + info.m_nVipLevReq.ToString();
            m_VipIcon.transform.localScale = GlobalFunc.SpriteScale(m_VipIcon.atlas, m_VipIcon.spriteName);
        }
        else
        {
            m_VipIcon.gameObject.SetActive(false);
        }

        m_ClothGroupInfo = info;
        m_nClothGroupID = info.m_nGroupID;
        m_strClothGroupName = info.m_strGroupName;
    }

    /// <summary>
    /// attachData follows the AttachData order in ItemBag_ClothGroupList.Start: index 0 is the
    /// controlling ItemBag_ClothGroup and index 1 the draggable panel. Every drag-contents child is
    /// pointed at that panel so that dragging a cell scrolls the list.
    /// </summary>
    void OnCellCreate(List<object> attachData)
    {
        m_Control = (ItemBag_ClothGroup)attachData[0];
        UIDraggablePanel uIDP = (UIDraggablePanel)attachData[1];
        foreach (UIDragPanelContents dragContents in m_Contents)
        {
            dragContents.draggablePanel = uIDP;
        }
    }

    void OnCellAdd()
    {
        GlobalFunc.SetFont(this.gameObject);
    }

    void OnCellShow(object refreshData) 
    {
        ClothGroupInfo info = (ClothGroupInfo)refreshData;
        if (info != null)
        {
            // Recomputes the lock state the same way SetClothGroupItem does, so a change in the
            // player's VIP status forces a redraw even when the data object is the same.
            bool isLock = false;
            if (info.m_nVipLevReq > 0)
            {
                if (NewPlayer.MainPlayer.RoleAttr.IsVIP && NewPlayer.MainPlayer.RoleAttr.VIPLevel >= info.m_nVipLevReq)
                {
                    isLock = false;
                }
                else
                {
                    isLock = true;
                }
            }
            // Redraws in any of these cases: the cell shows a different object, the cached ID or
            // name differ, the input text was edited away from the incoming name, or the lock
            // state changed.
            if (m_ClothGroupInfo == null ||
                m_ClothGroupInfo != info ||
                m_nClothGroupID != info.m_nGroupID ||
                !m_strClothGroupName.Equals(info.m_strGroupName) ||
                !m_GroupName.text.Equals(info.m_strGroupName) ||
                !m_bIsLock.Equals(isLock))
            {
                SetClothGroupItem(info);
            }
        }
    }

    void OnSelectClothGroup() 
    {
        m_Control.SelectClothGroup(m_nClothGroupID);
    }

    /// <summary>
    /// An emptied name reverts to the stored one, and a differing name is sent as a rename.
    /// m_strClothGroupName is not changed here; it updates only when OnCellShow later redraws with
    /// new data.
    /// </summary>
    void OnFinishInput() 
    {
        if (m_GroupName.text.Length == 0)
        {
            m_GroupName.text = m_strClothGroupName;
        }
        if (!m_GroupName.text.Equals(m_strClothGroupName))
        {
            m_Control.UpdateClothGroupName(m_nClothGroupID, m_GroupName.text);
        }
    }
}

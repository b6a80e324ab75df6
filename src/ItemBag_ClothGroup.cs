/*
 * Runs the cloth-group panel of the item bag. It selects a stored group by asking the server,
 * saves the fitting room's current items into the current group, sends group renames and redraws
 * the group list. While the component is enabled, the Messenger events "ClothGroup_SelectGroup"
 * and "ClothGroup_ChangeGroupName" call back into it. The select event re-fits the clothes,
 * updates the group label and fires the FSM "OnClick" event. Selecting and saving are refused with
 * a tip while the player's TransformID is non-zero.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemBag_ClothGroup : MonoBehaviour {

    [SerializeField] private PlayMakerFSM m_FSM = null;
    [SerializeField] private ItemBagControl m_ItemBagControl = null;
    [SerializeField] private ItemBag_ClothGroupList m_ClothGroupList = null;
    [SerializeField] private UILabel m_CurrentGroupID = null;

    public void InitCurrentGroup() 
    {
        m_CurrentGroupID.text = ClothGroupData.m_nCurrentGroupID.ToString();
    }

    /// <summary>
    /// Messenger callback for "ClothGroup_SelectGroup". It reads ClothGroupData.m_nCurrentGroupID
    /// as it stands when the event fires, refreshes the fitted clothes, shows the ID and sends
    /// "OnClick" to the FSM.
    /// </summary>
    public void SelectClothGroup() 
    {
        // The coroutine runs on MainGame.maingame rather than on this component, so deactivating
        // this object does not stop it.
        MainGame.maingame.StartCoroutine(m_ItemBagControl.Fitting.RefreshCloth());
        m_CurrentGroupID.text = ClothGroupData.m_nCurrentGroupID.ToString();
        m_FSM.SendEvent("OnClick");
    }

    public void RefreshClothGroupList() 
    {
        m_ClothGroupList.RefreshClothGroupList();
    }

    /// <summary>
    /// A request goes out only when groupid differs from the current group, and the client then
    /// waits for MSG_S2C_SelectClothGroupRes. Picking the current group just sends "OnClick" to the
    /// FSM with no request.
    /// </summary>
    public void SelectClothGroup(byte groupid) 
    {
        if (NewPlayer.MainPlayer.RoleAttr.TransformID != 0)
        {
            TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("Transform_CannotCloth"), null);
            return;
        }

        if (groupid != ClothGroupData.m_nCurrentGroupID)
        {
            MainLogic.SendMsg(new GameMsg_C2S_SelectClothGroup()
            {
                m_nSelectGroup = groupid,
            });

            MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_SelectClothGroupRes);
        }
        else
        {
            m_FSM.SendEvent("OnClick");
        }
    }

    public void UpdateClothGroupName(byte groupid, string groupname) 
    {
        MainLogic.SendMsg(new GameMsg_C2S_UpdateClothGroupName()
        { 
            m_nUpdateGroup = groupid, 
            m_strNewName = groupname,
        });
    }

    void OnClickSaveClothGroupBtn() 
    {
        if (NewPlayer.MainPlayer.RoleAttr.TransformID != 0)
        {
            TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("Transform_CannotCloth"), null);
            return;
        }

        // Builds the save list from the fitting room's slot dictionary and skips slots whose item
        // is null. Each entry pairs the slot type, cast to byte, with the item's m_nType, and the
        // list is sent for the current group ID.
        Dictionary<ItemCloth_Type, CEquipItem> curGroup = m_ItemBagControl.Fitting.FittingCloths;

        List<ClothGroupItemInfo> saveGroup = new List<ClothGroupItemInfo>();
        foreach (var id in curGroup)
        {
            if (id.Value != null)
            {
                ClothGroupItemInfo info = new ClothGroupItemInfo();
                info.m_nType = (byte)id.Key;
                info.m_nItemID = id.Value.ItemInfo.m_nType;
                saveGroup.Add(info);
            }
        }
        MainLogic.SendMsg(new GameMsg_C2S_UpdateClothGroup()
        {
            m_nUpdateGroup = ClothGroupData.m_nCurrentGroupID,
            m_listClothItem = saveGroup
        });
    }

    void OnClickClothGroupBtn() 
    {
        m_ClothGroupList.InitClothGroupList();
    }

    /// <summary>
    /// Listeners are added on enable and removed on disable in matching pairs. A disabled panel
    /// therefore gets neither event, and re-enabling does not register the handlers twice.
    /// </summary>
    void OnEnable() 
    {
        Messenger.AddListener("ClothGroup_SelectGroup", SelectClothGroup);
        Messenger.AddListener("ClothGroup_ChangeGroupName", RefreshClothGroupList);
    }

    void OnDisable() 
    {
        Messenger.RemoveListener("ClothGroup_SelectGroup", SelectClothGroup);
        Messenger.RemoveListener("ClothGroup_ChangeGroupName", RefreshClothGroupList);
    }
}

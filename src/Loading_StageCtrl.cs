/*
 * Shows a per-player loading panel with up to four name-and-progress slots, using the same
 * show/hide reference count as the plain loading overlay. The first unmatched show fills the slots
 * from the room's dancers and keys each slot by RoleID. Incoming room-progress network messages
 * then update the slot for their role. The last hide deactivates the panel and clears the slot
 * map, so the next first show rebuilds it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Loading_StageCtrl : NetMonoBehaviour
{
    [SerializeField]
    private UILabel m_TipLabel;
    [SerializeField]
    private Loading_StageItem m_StageItem1;
    [SerializeField]
    private Loading_StageItem m_StageItem2;
    [SerializeField]
    private Loading_StageItem m_StageItem3;
    [SerializeField]
    private Loading_StageItem m_StageItem4;
    [SerializeField]
    private Transform m_ItemParentTran;

    private static Loading_StageCtrl s_LoadingCtrl;
    private int m_nInUsing;

    void Awake()
    {
        // ShowStageLoading goes through this field, so it needs an instance that has already run
        // Awake.
        s_LoadingCtrl = this;
        DontDestroyOnLoad(gameObject);
    }

    void OnDestroy()
    {
        s_LoadingCtrl = null;
    }

    private Dictionary<UInt32, Loading_StageItem> m_ProgressDic = new Dictionary<uint, Loading_StageItem>();
    private List<Loading_StageItem> m_stageItemList = new List<Loading_StageItem>();
    private int m_OccupyCount = 0;

    void Start()
    {
        GlobalFunc.SetFont(gameObject);

        m_stageItemList.Add(m_StageItem1);
        m_stageItemList.Add(m_StageItem2);
        m_stageItemList.Add(m_StageItem3);
        m_stageItemList.Add(m_StageItem4);

        // Registered once, in Start. OnGetProcessorResult ignores progress for any role that is
        // not in the slot map.
        NetObserver.AddNetMsgProcessor(GameMsgType.MsgLoadingStartRoomProgress, new NetMsgProcessor(OnGetProcessorResult));

        // Start deactivates the panel after setup; ShowOne reactivates it.
        gameObject.SetActive(false);
    }

    void OnGetProcessorResult(GameMsgBase bMsg)
    {
        GameMsg_S2C_LoadingStartRoomProgress pMsg = (GameMsg_S2C_LoadingStartRoomProgress)bMsg;
        if (m_ProgressDic.ContainsKey(pMsg.m_nRoleID))
        {
            var item = m_ProgressDic[pMsg.m_nRoleID];
            item.RefreshProgress(pMsg.m_nRate);
        }
    }

    public static void ShowStageLoading(bool bShow)
    {
        if (bShow)
        {
            s_LoadingCtrl.ShowOne();
        }
        else
        {
            s_LoadingCtrl.HideOne();
        }
    }

    private void Refresh()
    {
        int nTotal = 0;
        var rolelist = RoomData.GetRoomDancers();
        foreach (var player in rolelist)
        {
            if (player == null)
                continue;
            
            // In Lantern rooms, boss players get no slot.
            if (RoomData.RoomType == CreateRoomType.Lantern)
            {
                if (player.IsBoss == true)
                    continue;
            }

            // Slots are filled in list order. Dictionary.Add needs each RoleID to appear only once
            // per rebuild.
            var currItem = m_stageItemList[m_OccupyCount++];
            currItem.ResetData();
            currItem.RefreshName(player.RoleName);
            m_ProgressDic.Add(player.RoleID, currItem);

            nTotal++;
        }

        for (int i = m_OccupyCount; i < m_stageItemList.Count; ++i)
        {
            Loading_StageItem item = m_stageItemList[i];
            item.Hide();
        }

        var adjustPos = m_ItemParentTran.localPosition;
        // Shifts the row by 75 for each empty slot, keeping the original y and z. For example, two
        // players give x = (4 - 2) * 75 = 150.
        adjustPos.x = (4 - nTotal) * 75;
        m_ItemParentTran.localPosition = adjustPos;

        string strTip = LoadingTipsMgr.GetTipRandom();
        // With no tip, the label is emptied rather than showing the prefix alone.
        if (string.IsNullOrEmpty(strTip) == false)
        {
            m_TipLabel.text = SystemTips.GetTipsContent("Loading_Tip") + SystemTips.GetTipsContent("All_Colon") + strTip;
        }
        else
        {
            m_TipLabel.text = string.Empty;
        }
    }

    private void ResetItems()
    {
        m_OccupyCount = 0;
        m_ProgressDic.Clear();
    }

    /// <summary>
    /// 添加一个使用之计数
    /// </summary>
    void ShowOne()
    {
        if (m_nInUsing > 0)
        {
            m_nInUsing++;
        }
        else
        {
            gameObject.SetActive(true);
            m_nInUsing = 1;
            Refresh();
        }
    }

    /// <summary>
    /// 消除一个使用之计数
    /// </summary>
    void HideOne()
    {
        if (m_nInUsing > 0)
        {
            m_nInUsing--;
        }

        if (m_nInUsing <= 0)
        {
            gameObject.SetActive(false);
            ResetItems();
        }
    }
}

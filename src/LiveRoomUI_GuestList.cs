/*
 * Fills the guest grid with the room's audience players. Awake attaches the controller and the
 * drag panel, which each row reads in OnCellCreate.
 */
using UnityEngine;
using System.Collections.Generic;

public class LiveRoomUI_GuestList : MonoBehaviour
{
    [SerializeField]
    private LiveRoomUI_Ctrl m_Control = null;

    [SerializeField]
    private UIDraggablePanel m_DragPanel = null;

    [SerializeField]
    private UIDraggableGrid m_GuestGrid = null;

    [SerializeField]
    private Vector3 m_Shifting = Vector3.zero;

    void Awake()
    {
        m_GuestGrid.InitOffset(m_Shifting);
        m_GuestGrid.AttachData(m_Control);
        m_GuestGrid.AttachData(m_DragPanel);
    }

    public void InitGuestList()
    {
        // The grid is cleared, redrawn empty and scrolled back to the start before refilling;
        // audience entries with a null mRoomPlayer are skipped.
        m_GuestGrid.ClearData();
        m_GuestGrid.RefreshGrid();
        m_DragPanel.ResetPosition();

        List<RoomPlayerData> mVec = RoomData.AudienceList;
        for (int i = 0; i < mVec.Count; i++)
        {
            RoomPlayerData rpd = mVec[i];
            if (rpd.mRoomPlayer != null)
            {
                m_GuestGrid.AddData(rpd.mRoomPlayer);
            }
        }
        m_GuestGrid.RefreshGrid();
    }
}

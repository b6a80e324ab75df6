/*
 * Builds and positions the scrollable list of room modes. Start creates one item per mode, putting
 * Personal first and selecting it in the lobby, then scrolls so the start mode sits on the dock
 * point. OpenModeList shows the popup and scrolls at once; if Start has not run yet, it records
 * the mode so that Start scrolls to it.
 */
using UnityEngine;

[RequireComponent(typeof(UISimpleGrid))]
public class LiveLobbyUI_DRoomModeList : MonoBehaviour
{
    [SerializeField]
    private UIPanel m_ModePopupUI;
    [SerializeField]
    private UIDraggablePanel m_ParentPanel;
    [SerializeField]
    private Transform m_Dock;

    //预设
    [SerializeField]
    private GameObject m_ElemPreb;
    [SerializeField]
    private Vector3 m_Shifting = Vector3.zero;

    [SerializeField]
    private LiveLobbyUI_Ctrl lobbyCtrl;
    [SerializeField]
    private UISimpleGrid m_SimpleGrid;
    [SerializeField]
    private UIPanel m_SelfPanel;

    private bool m_bStart = false;
    /// <summary>
    /// Set when OpenModeList runs before Start, so adding the first item does not overwrite the
    /// requested m_StartMode with Personal.
    /// </summary>
    private bool m_bIgnore = false;
    private CreateRoomType m_StartMode = CreateRoomType.Personal;
    private CreateRoomType m_DockMode = CreateRoomType.Personal;

    void Start()
    {
        m_bStart = true;
        if (m_ElemPreb != null && m_SimpleGrid != null)
        {
            AddModelItem((byte)CreateRoomType.Personal, SystemTips.GetTipsContent("LiveMode_Name_" + CreateRoomType.Personal.ToString()), true);
            // Covers each enum value from DanceGroup up to but not including End, after the
            // Personal entry above.
            for (int i = (int)CreateRoomType.DanceGroup; i < (int)CreateRoomType.End; ++i)
            {
                string modeName = "LiveMode_Name_" + ((CreateRoomType)i).ToString();
                AddModelItem((byte)i, SystemTips.GetTipsContent(modeName), false);
            }
            RelocateMode(m_StartMode);
        }
    }

    void AddModelItem(byte mode, string modeName, bool bFirst)
    {
        GameObject item = Instantiate(m_ElemPreb,
                                     m_ElemPreb.transform.localPosition,
                                     m_ElemPreb.transform.localRotation) as GameObject;
        if (item != null)
        {
            item.hideFlags = HideFlags.HideInHierarchy;
            LiveLobbyUI_DMatchModeItem modeItem = item.GetComponent<LiveLobbyUI_DMatchModeItem>();
            if (modeItem != null)
            {
                m_SimpleGrid.AddItemToGrid(item, m_Shifting);

                modeItem.SetMode(mode, modeName);
                modeItem.SetMatchApply(lobbyCtrl);
                if (bFirst)
                {
                    // The first item becomes the docked mode and is pushed to the lobby, which
                    // also clears the create panel's inputs.
                    m_DockMode = modeItem.Mode;
                    lobbyCtrl.ChooseMode(m_DockMode);
                    if (!m_bIgnore)
                    {
                        m_StartMode = m_DockMode;
                    }
                }
            }
            else
            {
                // Instances without a mode item component are discarded instead of staying in the
                // grid.
                Destroy(item);
            }

        }
    }

    void RelocateMode(CreateRoomType mode)
    {
        // Skips work when the mode is already docked; otherwise searches the children for the item
        // with that mode.
        if (m_DockMode != mode)
        {
            foreach (Transform tsf in this.transform)
            {
                LiveLobbyUI_DMatchModeItem item = tsf.GetComponent<LiveLobbyUI_DMatchModeItem>();
                if (item != null && item.Mode == mode)
                {
                    Vector3 localLoc = m_ParentPanel.transform.InverseTransformPoint(tsf.position);
                    Vector3 localDock = m_ParentPanel.transform.InverseTransformPoint(m_Dock.position);
                    // Both points are in the parent panel's space, so moving by their difference
                    // docks the item; e.g. item at y=-120 and dock at y=0 gives +120, then
                    // clamped.
                    Vector3 delta = localDock - localLoc;
                    m_ParentPanel.MoveRelative(delta);
                    m_ParentPanel.RestrictWithinBounds(true);
                    m_DockMode = mode;
                }
            }
        }
    }

    public void OpenModeList(CreateRoomType mode)
    {
        m_ModePopupUI.gameObject.SetActive(true);
        if (m_bStart)
        {
            RelocateMode(mode);
        }
        else
        {
            m_bIgnore = true;
            m_StartMode = mode;
        }
    }

    /// <summary>
    /// Enables the panel; OnSuojinFinishEvent disables it again.
    /// </summary>
    void OnTanchuFinishEvent()
    {
        SetPanelState(true);
    }

    void OnSuojinFinishEvent()
    {
        SetPanelState(false);
    }

    public void SetPanelState(bool stat)
    {
        m_SelfPanel.enabled = stat;
    }
}

/*
 * Wraps the room grid and a loading overlay, and refreshes the current page automatically 30
 * seconds after loading ends.
 */
using UnityEngine;

public class LiveLobbyUI_DRoomList : MonoBehaviour
{
    [SerializeField]
    private UIOverlappedGrid m_RoomGrid;
    [SerializeField]
    private UISprite m_LoadingAni;
    [SerializeField]
    private BoxCollider m_LoadingBlock;

    private bool m_bHasInit = false;
	private bool m_bLoading = false;
    private float m_RefreshTime;

    public bool HasInit { get { return m_bHasInit; } set { m_bHasInit = value; } }
    public bool Loading
    {
        // Setting true shows the spinner and a collider that blocks input; setting false hides
        // them and restarts the 30-second countdown.
        set
        {
            m_bLoading = value;
            if (!m_bLoading)
            {
                m_RefreshTime = 30f;
            }
            m_LoadingAni.gameObject.SetActive(m_bLoading);
            m_LoadingBlock.gameObject.SetActive(m_bLoading);
        }
    }

    void Update()
    {
        // The countdown fires RefreshCurrent once when it crosses zero, then stays idle until
        // Loading is set false again.
        if (m_RefreshTime > 0)
        {
            m_RefreshTime -= Time.deltaTime;
            if (m_RefreshTime <= 0)
            {
                RefreshCurrent();
            }
        }
    }

    public void ReinitList(int nPage)
    {
        m_bHasInit = true;
        m_RoomGrid.InitGrid(nPage);
    }

    public void ShowList()
    {
        m_RoomGrid.ShowGrid();
    }

    public void RefreshCurrent()
    {
        m_RoomGrid.RefreshCell();
    }
}

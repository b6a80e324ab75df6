/*
 * Wraps the paged room grid with a loading state. Setting Loading shows or hides a spinner and a
 * blocking collider, and clearing it starts a 30-second countdown after which Update refreshes the
 * current page.
 */
using UnityEngine;

public class WeddingHallUI_WeddingRoomList : MonoBehaviour
{
    [SerializeField]
    private UIOverlappedGrid    m_RoomGrid;
    [SerializeField]
    private UISprite            m_LoadingAni;
    [SerializeField]
    private BoxCollider         m_LoadingBlock;

    private bool m_HasInit;
    private bool m_Loading;
    private float m_RefreshTime;

    public bool HasInit
    {
        get { return m_HasInit; }
        set { m_HasInit = value; }
    }
    public bool Loading
    {
        set
        {
            m_Loading = value;
            if (!m_Loading)
            {
                // Only the end of a load restarts the timer, so each finished load schedules one
                // refresh 30 seconds later.
                m_RefreshTime = 30.0f;
            }
            m_LoadingAni.gameObject.SetActive(m_Loading);
            m_LoadingBlock.gameObject.SetActive(m_Loading);
        }
    }

    void Update()
    {
        if (m_RefreshTime > 0.0f)
        {
            m_RefreshTime -= Time.deltaTime;
            // Fires once per countdown; the timer then stays at or below zero until Loading is set
            // false again.
            if (m_RefreshTime <= 0.0f)
            {
                RefreshCurrent();
            }
        }
    }

    public void ReinitList(int nPage)
    {
        m_HasInit = true;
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

/*
 * Wraps the overlapped rank grid and also toggles a loading spinner and an input-blocking
 * collider. ReinitList sets HasInit and builds the grid with the given page count, while ShowList
 * and RefreshCurrent pass straight to the grid.
 */
using UnityEngine;

public class LanternBoard_RankList : MonoBehaviour {

    [SerializeField] private UIOverlappedGrid m_RankGrid = null;
    [SerializeField] private UISprite m_LoadingAni = null;
    [SerializeField] private BoxCollider m_LoadingBlock = null;

    private bool m_HasInit = false;
    private bool m_Loading = false;

    public bool HasInit
    {
        get { return m_HasInit; }
        set { m_HasInit = value; }
    }
    /// <summary>
    /// Write-only; setting it shows or hides the spinner and the blocking collider together.
    /// </summary>
    public bool Loading 
    {
        set 
        {
            m_Loading = value;
            m_LoadingAni.gameObject.SetActive(m_Loading);
            m_LoadingBlock.gameObject.SetActive(m_Loading);
        }
    }

    public void ReinitList(int nPage) 
    {
        m_HasInit = true;
        m_RankGrid.InitGrid(nPage);
    }

    public void ShowList() 
    {
        m_RankGrid.ShowGrid();
    }

    public void RefreshCurrent() 
    {
        m_RankGrid.RefreshCell();
    }
}

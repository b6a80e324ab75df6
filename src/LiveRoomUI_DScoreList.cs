/*
 * Wraps the score page grid with a loading overlay and a timed refresh. Setting Loading shows or
 * hides the spinner and the input-blocking collider. Turning loading off also restarts a 30-second
 * countdown, after which Update hands off to the grid's RefreshCell once. HasInit records whether
 * ReinitList has built the grid, and the window controller reads and clears it.
 */
using UnityEngine;

public class LiveRoomUI_DScoreList : MonoBehaviour 
{
    [SerializeField]
    private UIOverlappedGrid m_RoomGrid;

    [SerializeField]
    private UISprite m_LoadingAni;

    [SerializeField]
    private BoxCollider m_LoadingBlock;

    private bool m_bHasInit = false;
    public bool HasInit { get { return m_bHasInit; } set { m_bHasInit = value; } }

    private bool m_bLoading = false;
    public bool Loading 
    { 
        set
        {
            m_bLoading = value;
            // Only leaving the loading state restarts the timer; setting it to true leaves a
            // running countdown untouched.
            if( !m_bLoading )
            {
                m_RefreshTime = 30.0f;
            }
            m_LoadingAni.gameObject.SetActive( m_bLoading );
            m_LoadingBlock.gameObject.SetActive( m_bLoading );
        } 
    }

	private float m_RefreshTime;
	void Update()
	{
		// The countdown fires once when it crosses zero, then stays at or below zero until Loading
		// is set to false again.
		if (m_RefreshTime > 0.0f)
		{
			m_RefreshTime -= Time.deltaTime;
			if (m_RefreshTime <= 0.0f)
			{
				RefreshCurrent();
			}
		}
	}

    public void ReinitList( int nPage )
    {
        // Marks the list as built, so the controller's next show calls ShowList instead.
        m_bHasInit = true;
        m_RoomGrid.InitGrid( nPage );
    }

    public void ShowList()
    {
        m_RoomGrid.ShowGrid();
    }

    /// <summary>
    /// Refresh Item By Data.
    /// </summary>
    public void RefreshCurrent()
    {
        m_RoomGrid.RefreshCell();
    }
}

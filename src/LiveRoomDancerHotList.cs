/*
 * Wraps an overlapped grid with a loading overlay for the popularity board. Setting Loading shows
 * or hides the spinner and an input-blocking collider. Turning loading off also resets
 * m_RefreshTime to 30. HasInit records whether ReinitList has built the grid.
 */
using UnityEngine;

public class LiveRoomDancerHotList : MonoBehaviour 
{

	[SerializeField]
	private UIOverlappedGrid m_Grid;
	[SerializeField]
	private UISprite m_LoadingAni;
	[SerializeField]
	private BoxCollider m_LoadingBlock;
	
	private bool m_bHasInit = false;
	public bool HasInit
	{
		get { return m_bHasInit; }
		set { m_bHasInit = value; }
	}
	
	private bool m_bLoading = false;
	public bool Loading
	{
		set 
		{
			m_bLoading = value;
			if (!m_bLoading)
				m_RefreshTime = 30.0f;
			m_LoadingAni.gameObject.SetActive(m_bLoading);
			m_LoadingBlock.gameObject.SetActive(m_bLoading);
		}
	}
	
	public void ReinitList(int nPage)
	{
		m_bHasInit = true;
		m_Grid.InitGrid(nPage);
	}

	public void ShowList()
	{
		m_Grid.ShowGrid();
	}
	
	public void RefreshCurrent()
	{
		m_Grid.RefreshCell();
	}
	
	private float m_RefreshTime;
}

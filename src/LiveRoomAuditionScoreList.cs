/*
 * Wraps an overlapped grid with a loading overlay. Setting Loading shows or hides both the spinner
 * and a collider that blocks clicks underneath. HasInit records whether ReinitList has already
 * built the grid, so a caller can choose ShowList instead of rebuilding.
 */
using UnityEngine;

public class LiveRoomAuditionScoreList : MonoBehaviour 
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
}

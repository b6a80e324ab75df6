/*
 * Wraps the room grid with a loading state and a timed refresh: when loading ends, a 30-second
 * countdown starts, and when it runs out the grid refreshes its current cell.
 */
using UnityEngine;

public class AmusementHall_RoomList : MonoBehaviour
{
	[SerializeField]
	UIOverlappedGrid m_RoomGrid;
	[SerializeField]
	UISprite m_LoadingAni;
	[SerializeField]
	BoxCollider m_LoadingBlock;
	bool m_HasInit = false;
	public bool HasInit
	{
		set { m_HasInit = value; }
		get { return m_HasInit; }
	}

	bool m_Loading = false;
	public bool Loading
	{
		set
		{
			m_Loading = value;
			// Only the end of loading re-arms the timer; setting true leaves a running countdown
			// alone.
			if (!m_Loading)
			{
				m_RefreshTime = 30;
			}
			m_LoadingAni.gameObject.SetActive(m_Loading);
			m_LoadingBlock.gameObject.SetActive(m_Loading);
		}
	}
 
	float m_RefreshTime = 0;
	void Update()
	{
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

/*
 * A grid cell showing one page of rooms, with mCellIndex as the page number. Selecting or
 * refreshing the cell turns on the list's loading state and asks the hall control for that page;
 * the control later calls InitRooms with the reply, which fills pooled room items and syncs the
 * grid's page count. Items are pooled in m_Rooms: RecycleOccupy and HideAllRoom release and hide
 * them, and OccupyRoom reuses or instantiates them in order.
 */
using System.Collections.Generic;
using UnityEngine;

public class AmusementHall_RoomUnit : UIOverlappedCell
{
	[SerializeField]
	UISimpleGrid m_SimpleGrid;
	[SerializeField]
	int m_RoomCount = 6;
	[SerializeField]
	Vector3 m_Shifting = Vector3.zero;
	[SerializeField]
	GameObject m_RoomPrefab;
	int m_ShowCount = 0;
	/// <summary>
	/// Count of pooled items in use: entries below this index are shown, and the rest are free.
	/// </summary>
	int m_OccupyCount = 0;
	AmusementHall_Control m_Control = null;
	AmusementHall_RoomList m_RoomList = null;
	List<AmusementHall_RoomItem> m_Rooms = new List<AmusementHall_RoomItem>();

	public int RoomPage
	{
		get
		{
			return mCellIndex;
		}
	}

	public int RoomCount
	{
		get
		{
			return m_RoomCount;
		}
	}

	public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
	{
		mParentGrid = parent;
		mCellIndex = 0;
		m_Control = NGUITools.FindInParents<AmusementHall_Control>(gameObject);
		m_RoomList = NGUITools.FindInParents<AmusementHall_RoomList>(gameObject);
	}

	public override void OnCellSelect(int nCellIndex)
	{
		if (mCellIndex == nCellIndex)
		{
			if (m_RoomList != null)
			{
				m_RoomList.Loading = true;
			}
			RequestInit();
		} 
		else
		{
			Debug.LogError("Overlapped cell select error!");
		}
	}

	public override void OnCellRefresh(int nCellIndex)
	{
		m_ShowCount = 0;
		if (mCellIndex == nCellIndex)
		{
			if (m_RoomList != null)
			{
				m_RoomList.Loading = true;
			}
			RequestInit();
		}
		else
		{
			Debug.LogError("Overlapped cell refresh error!");
		}
	}

	public override void OnCellShow(int nCellIndex)
	{
		mCellIndex = nCellIndex;
		if (m_RoomList != null)
		{
			m_RoomList.Loading = false;
		}
	}

	public override void OnCellHide()
	{
		mCellIndex = 0;
		m_ShowCount = 0;
		if (m_Control != null)
		{
			// Drops the control's pending request so that a late reply does not fill a hidden
			// cell.
			m_Control.DestorySearch(this);
		}
		RecycleOccupy();
		HideAllRoom();
	}

	public void InitRooms(int nCurPage, int nTotalCount, List<AmusementRoomBrief> roomList)
	{
		if (m_RoomList != null)
		{
			m_RoomList.Loading = false;
		}
		RecycleOccupy();
		HideAllRoom();
		// Shows at most m_RoomCount rooms: 4 rooms with 6 slots shows 4, and 9 rooms shows the
		// first 6.
		m_ShowCount = m_RoomCount > roomList.Count ? roomList.Count : m_RoomCount;
		for (int i = 0; i < m_ShowCount; i++)
		{
			AmusementHall_RoomItem unit = OccupyRoom();
			if (unit != null)
			{
				unit.UpdateRoom(roomList[i]);
			}
		}
		mCellIndex = nCurPage;
		// Same round-up as the page label, but 0 rooms gives 0 pages here.
		int totalCount = nTotalCount % m_RoomCount == 0 ? nTotalCount / m_RoomCount : nTotalCount / m_RoomCount + 1;
		if (mParentGrid != null)
		{
			mParentGrid.SyncCell(nCurPage, totalCount);
		}
	}

	void Awake()
	{
		// Keeps m_RoomCount at least 1, so the page divisions never divide by zero.
		if (m_RoomCount < 1)
		{
			m_RoomCount = 1;
		}
	}

	void OnDestroy()
	{
		if (m_Control != null)
		{
			m_Control.DestorySearch(this);
		}
	}

	void RequestInit()
	{
		if (m_Control != null)
		{
			m_Control.RequestSearch(this);
		}
	}

	void HideAllRoom()
	{
		// Hides only items at or after m_OccupyCount, so after RecycleOccupy every pooled item is
		// hidden.
		for (int i = m_OccupyCount; i < m_Rooms.Count; i++)
		{
			m_Rooms[i].ClearRoom();
			m_Rooms[i].gameObject.SetActive(false);
		}
	}

	void RecycleOccupy()
	{
		m_OccupyCount = 0;
	}

	AmusementHall_RoomItem OccupyRoom()
	{
		AmusementHall_RoomItem result = null;
		if (m_OccupyCount < m_Rooms.Count)
		{
			result = m_Rooms[m_OccupyCount];
			result.gameObject.SetActive(true);
			m_OccupyCount++;
		}
		else
		{
			GameObject newRoom = GameObject.Instantiate(m_RoomPrefab, m_RoomPrefab.transform.position, m_RoomPrefab.transform.rotation) as GameObject;
			if (newRoom != null)
			{
				// The clone is not saved with the scene.
				newRoom.hideFlags = HideFlags.DontSave;
				result = newRoom.GetComponent<AmusementHall_RoomItem>();
				if (result != null)
				{
					m_SimpleGrid.AddItemToGrid(newRoom, m_Shifting);
					result.SetButtonTarget(m_Control);
					m_Rooms.Add(result);
					m_OccupyCount++;
				}
				else
				{
					// A prefab without a room item is discarded and null is returned, which
					// InitRooms skips.
					Destroy(newRoom);
				}
			}
		}
		return result;
	}
}

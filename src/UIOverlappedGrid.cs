using UnityEngine;

/// <summary>
/// A paged list that shows one page at a time in cells built from m_CellPrefab, laid over each
/// other. A cell loads its page's data itself and reports the page and page count it got through
/// SyncCell; a drag across the list turns to the next or previous page within that count.
/// </summary>
public class UIOverlappedGrid : MonoBehaviour
{
	[SerializeField]
	private GameObject m_CellPrefab;

	private UIOverlappedCell[] m_Cells = new UIOverlappedCell[1];
	private int m_nCell = 0;
	private int m_nCurPage = 0;
	private int m_nTotalPage = 1;
	private float m_fDragX = 0f;

	/// <summary>
	/// Loads the first page; nCellCount is the number of cells the grid turns its pages through.
	/// </summary>
	public void InitGrid(int nCellCount)
	{
		if (m_Cells.Length < nCellCount)
		{
			System.Array.Resize(ref m_Cells, nCellCount);
		}
		LoadPage(m_nCell, 0);
	}

	public void ReInitGrid()
	{
		LoadPage(m_nCell, 0);
	}

	/// <summary>
	/// Drops what the shown cell holds and loads page nPage in cell nCell.
	/// </summary>
	private void LoadPage(int nCell, int nPage)
	{
		UIOverlappedCell cell = m_Cells[m_nCell];
		if (cell != null)
		{
			cell.OnCellHide();
			if (nCell != m_nCell)
			{
				cell.gameObject.SetActive(false);
			}
		}
		if (m_Cells[nCell] == null)
		{
			GameObject go = NGUITools.AddChild(gameObject, m_CellPrefab);
			m_Cells[nCell] = go.GetComponent<UIOverlappedCell>();
			m_Cells[nCell].OnCellCreate(this, nCell);
		}

		m_nCell = nCell;
		m_nCurPage = nPage;
		cell = m_Cells[nCell];
		cell.mCellIndex = nPage;
		cell.gameObject.SetActive(true);
		cell.OnCellSelect(nPage);
	}

	/// <summary>
	/// Shows the page held again without loading it; a grid never loaded loads its first page.
	/// </summary>
	public void ShowGrid()
	{
		if (m_Cells[m_nCell] == null)
		{
			InitGrid(0);
		}
		else
		{
			m_Cells[m_nCell].gameObject.SetActive(true);
			m_Cells[m_nCell].OnCellShow(m_Cells[m_nCell].mCellIndex);
		}
	}

	public void RefreshCell()
	{
		if (m_Cells[m_nCell] != null)
		{
			m_Cells[m_nCell].OnCellRefresh(m_Cells[m_nCell].mCellIndex);
		}
	}

	/// <summary>
	/// The page the server gave becomes the grid's page, and its page count the pages a drag turns
	/// through.
	/// </summary>
	public void SyncCell(int nCurPage, int nTotalPage)
	{
		m_nCurPage = nCurPage;
		m_nTotalPage = nTotalPage;
	}

	void OnDrag(Vector2 delta)
	{
		m_fDragX += delta.x;
	}

	/// <summary>
	/// Released after a drag to the left the next page loads, to the right the previous one.
	/// </summary>
	void OnPress(bool pressed)
	{
		if (!pressed && m_Cells[m_nCell] != null)
		{
			if (m_fDragX < 0f && m_nCurPage < m_nTotalPage - 1)
			{
				LoadPage((m_nCell + 1) % m_Cells.Length, m_nCurPage + 1);
			}
			else if (m_fDragX > 0f && m_nCurPage > 0)
			{
				LoadPage((m_nCell + 1) % m_Cells.Length, m_nCurPage - 1);
			}
		}
		m_fDragX = 0f;
	}
}

using UnityEngine;

/// <summary>
/// A paged list that shows one page at a time in a cell built from m_CellPrefab. The cell loads
/// its page's data itself and reports the page and page count it got through SyncCell.
/// </summary>
public class UIOverlappedGrid : MonoBehaviour
{
	[SerializeField]
	private GameObject m_CellPrefab;

	private UIOverlappedCell m_Cell = null;
	private int m_nCurPage = 0;

	/// <summary>
	/// Loads the first page; nCellCount is the number of cells the grid pages through (one is kept
	/// here).
	/// </summary>
	public void InitGrid(int nCellCount)
	{
		LoadPage(0);
	}

	public void ReInitGrid()
	{
		LoadPage(m_nCurPage);
	}

	/// <summary>
	/// Drops what the cell holds and loads page nPage.
	/// </summary>
	private void LoadPage(int nPage)
	{
		if (m_Cell == null)
		{
			GameObject go = NGUITools.AddChild(gameObject, m_CellPrefab);
			m_Cell = go.GetComponent<UIOverlappedCell>();
			m_Cell.OnCellCreate(this, 0);
		}
		else
		{
			m_Cell.OnCellHide();
		}

		m_nCurPage = nPage;
		m_Cell.mCellIndex = nPage;
		m_Cell.gameObject.SetActive(true);
		m_Cell.OnCellSelect(nPage);
	}

	/// <summary>
	/// Shows the page held again without loading it; a grid never loaded loads its first page.
	/// </summary>
	public void ShowGrid()
	{
		if (m_Cell == null)
		{
			InitGrid(0);
		}
		else
		{
			m_Cell.gameObject.SetActive(true);
			m_Cell.OnCellShow(m_Cell.mCellIndex);
		}
	}

	public void RefreshCell()
	{
		if (m_Cell != null)
		{
			m_Cell.OnCellRefresh(m_Cell.mCellIndex);
		}
	}

	/// <summary>
	/// The page the server gave becomes the grid's page; with one page shown the count is not kept.
	/// </summary>
	public void SyncCell(int nCurPage, int nTotalPage)
	{
		m_nCurPage = nCurPage;
	}
}

using UnityEngine;

/// <summary>
/// A page of a UIOverlappedGrid. mCellIndex is the page it holds; the grid calls the OnCell*
/// callbacks with the page index, and the cell reports the page it really got with SyncCell.
/// </summary>
public abstract class UIOverlappedCell : MonoBehaviour
{
	public int mCellIndex = 0;
	protected UIOverlappedGrid mParentGrid = null;

	public abstract void OnCellCreate(UIOverlappedGrid parent, int nCellIndex);

	// Asks for the page's data.
	public abstract void OnCellSelect(int nCellIndex);

	// Asks again for the data of the page shown.
	public abstract void OnCellRefresh(int nCellIndex);

	// Shows the data already held for the page.
	public abstract void OnCellShow(int nCellIndex);

	public abstract void OnCellHide();
}

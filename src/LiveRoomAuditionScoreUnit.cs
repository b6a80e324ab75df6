/*
 * Shows one page of audition scores as a cell of an overlapped grid. OnCellCreate finds the score
 * controller and list among the parents and instantiates the row objects. On select or refresh,
 * the cell turns on the loading overlay and asks the controller to request its page. The
 * controller's response then calls InitScore, which fills the rows, records the page and tells the
 * parent grid to sync. mShowCount carries the number of rows holding data between InitScore and
 * OnCellShow, and OnCellHide clears the rows and unregisters the cell from the controller.
 */
using UnityEngine;

[RequireComponent(typeof(UISimpleGrid))]
public class LiveRoomAuditionScoreUnit : UIOverlappedCell 
{
	[SerializeField]
	private GameObject m_ItemPrefab;
	/// <summary>
	/// Rows per page; Awake raises any value below 1 to 1 before rows are created.
	/// </summary>
	[SerializeField]
	private int m_ScoreCount = 6;
	[SerializeField]
	private UISimpleGrid m_SimpleGrid;
	[SerializeField]
	private Vector3 m_Shifting = Vector3.zero;
	
	/// <summary>
	/// Number of rows holding data, set by InitScore and reset to 0 by refresh and hide.
	/// </summary>
	private int mShowCount;
	private LiveRoomAuditionScoreItem[] mAuditionArr;
	
	private LiveRoomAuditionScore_Ctrl mLiveRoomAuditionScoreCtrl = null;
	private LiveRoomAuditionScoreList mAuditionScoreList;
	
	/// <summary>
	/// The page this cell asks the controller for; it is the cell index, which InitScore sets from
	/// the server's reply.
	/// </summary>
	public int ScorePage { get { return mCellIndex; } }
	
	// Use this for initialization
	private void Awake()
	{
		if (m_ScoreCount < 1)
			m_ScoreCount = 1;
	}
	
	private void OnDestory()
	{
		if (mLiveRoomAuditionScoreCtrl != null)
			mLiveRoomAuditionScoreCtrl.DestorySearch();
	}
	
	/// <summary>
	/// Destroys any existing rows, then instantiates new ones. The array is allocated only the
	/// first time, sized from m_ScoreCount at that moment. An instance without a
	/// LiveRoomAuditionScoreItem is destroyed and leaves its slot null. DontSave keeps the
	/// instances out of saved scenes.
	/// </summary>
	private void CreateScores()
	{
		if (mAuditionArr != null)
		{
			for (int i=0; i<mAuditionArr.Length; ++i)
			{
				if (mAuditionArr[i] != null)
				{
					UnityEngine.Object.Destroy(mAuditionArr[i].gameObject);
					mAuditionArr[i] = null;
				}
			}
		}
		
		if (m_ItemPrefab != null)
		{
			if (mAuditionArr == null)
				mAuditionArr = new LiveRoomAuditionScoreItem[m_ScoreCount];

			for (int i=0; i<m_ScoreCount; ++i)
			{
				GameObject tempGo = (GameObject)GameObject.Instantiate(m_ItemPrefab, m_ItemPrefab.transform.position, m_ItemPrefab.transform.rotation);
				if (tempGo != null)
				{
					tempGo.hideFlags = HideFlags.DontSave;
					
					LiveRoomAuditionScoreItem scoreItem = tempGo.GetComponent<LiveRoomAuditionScoreItem>();
					if (scoreItem != null)
					{
						m_SimpleGrid.AddItemToGrid(tempGo, m_Shifting);
						mAuditionArr[i] = scoreItem;
					}
					else
						UnityEngine.Object.Destroy(tempGo);
				}
			}
		}
	}
	
	private void RequestInit()
	{
		if (mLiveRoomAuditionScoreCtrl != null)
        {
            mLiveRoomAuditionScoreCtrl.RequestSearch(this);
        }
	}
	
	public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
	{
		mParentGrid = parent;
		// The cell starts at page 0 whatever index it is given; OnCellShow or InitScore sets the
		// real page later.
		mCellIndex = 0;

		mLiveRoomAuditionScoreCtrl = NGUITools.FindInParents<LiveRoomAuditionScore_Ctrl>(gameObject);
		mAuditionScoreList = NGUITools.FindInParents<LiveRoomAuditionScoreList>(gameObject);
		
		CreateScores();
	}
	
	public override void OnCellSelect(int nCellIndex)
	{
		// Requests data only when the selected index matches the page this cell holds; otherwise
		// it only logs an error.
		if (mCellIndex == nCellIndex)
		{
			if (mAuditionScoreList != null)
				mAuditionScoreList.Loading = true;
			
			RequestInit();
		}
		else
			Debug.LogError("Overlapped cell select error!");	
	}
	
	public override void OnCellRefresh(int nCellIndex)
	{
		// Blanks and hides every row before re-requesting, so old scores are not visible while the
		// overlay is up.
		mShowCount = 0;
		for (int i=0; i<m_ScoreCount; ++i)
		{
			LiveRoomAuditionScoreItem item = mAuditionArr[i].GetComponent<LiveRoomAuditionScoreItem>();
			if (item != null)
				item.ClearData();
			
			mAuditionArr[i].gameObject.SetActive(false);
		}
		
		if (mCellIndex == nCellIndex)
		{
			if (mAuditionScoreList != null)
				mAuditionScoreList.Loading = true;
			
			RequestInit();
		}
		else
			Debug.LogError("Overlapped cell refresh error!");
	}
	
	public override void OnCellShow(int nCellIndex)
	{
		mCellIndex = nCellIndex;
		if (mAuditionScoreList != null)
			mAuditionScoreList.Loading = false;
		
		int nNum = 0;
		// The first mShowCount rows become visible and the rest are hidden; after a refresh or
		// hide mShowCount is 0, so every row is hidden.
		for (; nNum<mShowCount; ++nNum)
		{
			mAuditionArr[nNum].gameObject.SetActive(true);
		}
		for (; nNum<m_ScoreCount; ++nNum)
		{
			mAuditionArr[nNum].gameObject.SetActive(false);
		}
	}
	
	public override void OnCellHide()
	{
		// Unregistering from the controller here means a late response for this page no longer
		// reaches this cell.
		mCellIndex = 0;
		mShowCount = 0;
		if (mLiveRoomAuditionScoreCtrl != null)
			mLiveRoomAuditionScoreCtrl.DestorySearch();
		
		for (int i=0; i<m_ScoreCount; ++i)
		{
			LiveRoomAuditionScoreItem item = mAuditionArr[i].GetComponent<LiveRoomAuditionScoreItem>();
			if (item != null)
				item.ClearData();
			
			mAuditionArr[i].gameObject.SetActive(false);
		}
	}
	
	public void InitScore(int nCurPage, int nTotalCount, System.Collections.Generic.List<LiveRoomAuditionScoreInfo> listAuditionScores)
	{
		// mShowCount is the smaller of the row count and the entry count. With 6 rows and 4
		// entries, rows 0–3 are filled and rows 4–5 are cleared and hidden; an empty list hides
		// all six.
		mShowCount = (m_ScoreCount > listAuditionScores.Count) ? listAuditionScores.Count : m_ScoreCount;
		
		if (mAuditionScoreList != null)
			mAuditionScoreList.Loading = false;
		
		int nNum = 0;
		for (; nNum<mShowCount; ++nNum)
		{
			mAuditionArr[nNum].gameObject.SetActive(true);
			LiveRoomAuditionScoreItem item = mAuditionArr[nNum].GetComponent<LiveRoomAuditionScoreItem>();
			if (item != null)
				item.UpdateData(listAuditionScores[nNum]);
		}
		for (; nNum<m_ScoreCount; ++nNum)
		{
			LiveRoomAuditionScoreItem item = mAuditionArr[nNum].GetComponent<LiveRoomAuditionScoreItem>();
			if (item != null)
				item.ClearData();
			
			mAuditionArr[nNum].gameObject.SetActive(false);
		}
		
		// The server's page becomes this cell's index, so ScorePage asks for that page on the next
		// select or refresh.
		mCellIndex = nCurPage;
		if (mParentGrid != null)
			mParentGrid.SyncCell(nCurPage, nTotalCount);
	}
}

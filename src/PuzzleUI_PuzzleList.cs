/*
 * A horizontally paged list of puzzles with left and right buttons. InitPuzzleList fills the grid
 * from PuzzleData and jumps to a page. MoveByIndex springs the panel while a collider blocks
 * input, until FinishMove updates the buttons, title sprite, name and info. SetInfo builds the
 * completion date, item counts and reminder text. FinishPuzzle plays a particle effect on the
 * current page and fires the callback after it stops; for any other page it fires immediately.
 */
using UnityEngine;
using System.Collections.Generic;

public class PuzzleUI_PuzzleList : MonoBehaviour
{
	[SerializeField]
	private PuzzleUI_Control m_Control;
	[SerializeField]
	private UIDraggablePanel m_Panel;
	[SerializeField]
	private UIDraggableGrid m_Grid;
	[SerializeField]
	private UIImageButton m_BtnLeft;
	[SerializeField]
	private UIImageButton m_BtnRight;
	[SerializeField]
	private BoxCollider m_Block;
	[SerializeField]
	private UISprite m_PuzzleId;
	[SerializeField]
	private UILabel m_PuzzleName;
	[SerializeField]
	private UILabel m_Complete;
	[SerializeField]
	private UILabel m_Count;
	[SerializeField]
	private UILabel m_Remind;
	[SerializeField]
	private ParticleSystem m_FinishPar;
	private int m_CurPuzzleIndex;
	private SpringPanel m_SpringPanel;
    [SerializeField]
    private Vector3 m_Shifting = Vector3.zero;

	private List<PuzzleInfo> m_PuzzleList = new List<PuzzleInfo>();
	public OnFinished onFinished;
	public RewardWndParam onFinishedParam;
	private bool m_IsFinish;

	public delegate void OnFinished(RewardWndParam param);

	public void InitPuzzleList(int index)
	{
		m_FinishPar.playOnAwake = false;
		m_FinishPar.Stop();
		// Clearing and refreshing before re-adding drops cells left over from the previous show.
		m_Grid.ClearData();
		m_Grid.RefreshGrid();
		m_Panel.ResetPosition();
		m_PuzzleList = PuzzleData.m_PuzzleList;
		for(int i = 0; i < m_PuzzleList.Count; ++i)
		{
			m_Grid.AddData(m_PuzzleList[i]);
		}
		m_Grid.RefreshGrid();
		// Pages sit one cell width apart; with a CellWidth of 800 and index 2, the panel shifts by
		// -1600 on x.
		Vector3 moveVec = new Vector3(-(m_Grid.CellWidth * index),0,0);
		m_Panel.MoveRelative(moveVec,true);
		m_CurPuzzleIndex = index;
		FinishMove();
	}
	
	public void OpenPiece(int puzzle,int piece)
	{
		// Only puzzle cells currently under the grid are searched; SetInfo refreshes the counts
		// even when none matches.
		PuzzleUI_PuzzleItem[] items = m_Grid.GetComponentsInChildren<PuzzleUI_PuzzleItem>();
		foreach(PuzzleUI_PuzzleItem item in items)
		{
			if(puzzle == item.m_PuzzleInfo.m_PuzzleID)
			{
				item.OpenPiece(piece);
				break;
			}
		}
		SetInfo();
	}
	
	public void FinishPuzzle(int puzzle,OnFinished finish,RewardWndParam param)
	{
		onFinished = finish;
		onFinishedParam = param;
		// Only the visible page plays the effect; the collider blocks input until Update sees the
		// particle stop and fires the callback.
		if(puzzle == m_PuzzleList[m_CurPuzzleIndex].m_PuzzleID)
		{
			m_IsFinish = true;
			m_Block.gameObject.SetActive(true);
			m_FinishPar.Play();
		}
		else
		{
			if(onFinished != null)
			{
				onFinished(onFinishedParam);
			}
		}
	}
	
	private void Awake()
	{
        m_Grid.InitOffset(m_Shifting);
		// Attach order matters: each cell's OnCellCreate reads element 0 as the control.
		m_Grid.AttachData(m_Control);
		m_Grid.AttachData(this);
	}

	private void Update()
	{
		if(m_IsFinish && !m_FinishPar.isPlaying)
		{
			m_IsFinish = false;
			m_Block.gameObject.SetActive(false);
			if(onFinished != null)
			{
				onFinished(onFinishedParam);
			}
		}
	}
	
	private void MoveByIndex(int index)
	{
		// An index below 0 is raised to 0; an unchanged index skips the spring and only refreshes
		// the labels.
		if(index < 0)
		{
			index = 0;
		}
		if(index > m_PuzzleList.Count)
		{
			index = m_PuzzleList.Count - 1;
		}
		if(index != m_CurPuzzleIndex)
		{
			// The blocking collider stays on until the spring's onFinished calls FinishMove.
			m_Block.gameObject.SetActive(true);
			Vector3 moveVec = new Vector3(-(m_Grid.CellWidth * index),0,0);
			m_SpringPanel = SpringPanel.Begin(m_Panel.gameObject,moveVec,10);
			m_SpringPanel.onFinished = FinishMove;
			m_CurPuzzleIndex = index;
		}
		else
		{
			FinishMove();
		}
	}
	
	private void FinishMove()
	{
		m_Block.gameObject.SetActive(false);
		// With 3 puzzles at index 2, only the left button shows.
		m_BtnLeft.gameObject.SetActive(0 < m_CurPuzzleIndex);
		m_BtnRight.gameObject.SetActive(m_PuzzleList.Count - 1 > m_CurPuzzleIndex);
		// Index 0 selects the sprite pintu_zi_1.
		m_PuzzleId.spriteName = "pintu_zi_" + (m_CurPuzzleIndex + 1).ToString();
		m_PuzzleName.text = m_PuzzleList[m_CurPuzzleIndex].m_PuzzleName;
		SetInfo();
	}
	
	private void SetInfo()
	{
		// A positive completion time is shown as a yyyy-MM-dd date; otherwise the label is left
		// empty.
		if(m_PuzzleList[m_CurPuzzleIndex].m_CompleteTime > 0)
		{
			string date = GlobalFunc.GetDateTimeByInt32From1970(m_PuzzleList[m_CurPuzzleIndex].m_CompleteTime).ToString("yyyy-MM-dd");
			m_Complete.text = SystemTips.GetTipsContent("Puzzle_CompleteTime",new string[]{string.Empty,date});
		}
		else
		{
			m_Complete.text = string.Empty;
		}
		
		m_Count.text = SystemTips.GetTipsContent("Puzzle_Count");
		string normalName = string.Empty;
		uint normalCount = 0;
		CItemInfo normalItem = StaticData.ItemDataMgr.GetByID(m_PuzzleList[m_CurPuzzleIndex].m_NormalItem.m_nItemID);
		if(normalItem != null)
		{
			normalName = normalItem.m_strName;
			normalCount = NewPlayer.MainPlayer.RoleItem.GetItemTotalCount(m_PuzzleList[m_CurPuzzleIndex].m_NormalItem.m_nItemID);
			// Each line appends five spaces, the item name, an x and the player's count, for
			// example Name x3.
			string str = "     " + normalName + "x" + normalCount.ToString();
			m_Count.text += str;
		}
		string specialName = string.Empty;
		uint specialCount = 0;
		CItemInfo specialItem = StaticData.ItemDataMgr.GetByID(m_PuzzleList[m_CurPuzzleIndex].m_SpecialItem.m_nItemID);
		// The special item is listed only when the puzzle requires a positive count of it.
		if(specialItem != null && m_PuzzleList[m_CurPuzzleIndex].m_SpecialItem.m_nCount > 0)
		{
			specialName = specialItem.m_strName;
			specialCount = NewPlayer.MainPlayer.RoleItem.GetItemTotalCount(m_PuzzleList[m_CurPuzzleIndex].m_SpecialItem.m_nItemID);
			string str = "     " + specialName + "x" + specialCount.ToString();
			m_Count.text += str;
		}
		
		string remind = string.Empty;
		// The reminder variant depends on whether a special item is configured; the names stay
		// empty when item data is missing.
		if (m_PuzzleList[m_CurPuzzleIndex].m_SpecialItem.m_nCount > 0)
		{
			remind = SystemTips.GetTipsContent("Puzzle_Remind_1",new string[]{string.Empty,normalName,m_PuzzleList[m_CurPuzzleIndex].m_NormalItem.m_nCount.ToString(),
				specialName,m_PuzzleList[m_CurPuzzleIndex].m_SpecialItem.m_nCount.ToString()});
		}
		else
		{
			remind = SystemTips.GetTipsContent("Puzzle_Remind_2",new string[]{string.Empty,normalName,m_PuzzleList[m_CurPuzzleIndex].m_NormalItem.m_nCount.ToString()});
		}		
		m_Remind.text = remind;
	}

	private void OnClickLeftBtn()
	{
		MoveByIndex(m_CurPuzzleIndex - 1);
	}
	
	private void OnClickRightBtn()
	{
		MoveByIndex(m_CurPuzzleIndex + 1);
	}
	
	/// <summary>
	/// Opens the same reward window used on completion, with type PuzzleInfo, to preview this
	/// puzzle's rewards.
	/// </summary>
	private void OnClickPuzzleName()
	{
		RewardWndParam param = new RewardWndParam();
		param.m_type = RewardWndType.PuzzleInfo;
		param.m_str = m_PuzzleList[m_CurPuzzleIndex].m_PuzzleName;
		param.m_rewards = m_PuzzleList[m_CurPuzzleIndex].m_Reward;
		param.m_money = m_PuzzleList[m_CurPuzzleIndex].m_Money;
		UIMgr.ShowUISync(UIFlag.UI_Reward,param);
	}
}

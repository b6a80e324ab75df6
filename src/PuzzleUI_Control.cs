/*
 * Runs the puzzle window. On show it picks the first unfinished puzzle the player can work on,
 * builds the page list and docks the photo capture widget. Clicking a piece reaches
 * RequestOpenPiece, which sends a fill request to the server either directly or after a yes/no
 * prompt. Success replies uncover the piece; once a completion time arrives, the list's finish
 * effect runs and then the reward window opens. Failure replies show an error tip, and hiding
 * releases every puzzle texture.
 */
using UnityEngine;

public class PuzzleUI_Control : UIWnd
{
	[SerializeField]
	private PuzzleUI_Help m_HelpUI;
	[SerializeField]
	private PuzzleUI_PuzzleList m_PuzzleList;
	[SerializeField]
	private Transform m_PhotoCaptureDock;
	
	public override void OnShowWnd(WndData wndData)
	{
		SetPuzzleInfo();
		PhotoCaptureControl.AttachPhotoCapture(m_PhotoCaptureDock,false,null,null);
		base.OnShowWnd(wndData);
	}
	
	public override void OnHideWnd()
	{
		// Each item's texture reference is cleared before the loader releases every puzzle texture
		// by name.
		PuzzleUI_PuzzleItem[] items = m_PuzzleList.GetComponentsInChildren<PuzzleUI_PuzzleItem>();
		foreach(PuzzleUI_PuzzleItem item in items)
		{
			item.ReleaseTex();
		}
		for(int i = 0; i < PuzzleData.m_PuzzleList.Count; ++i)
		{
			UIWndLoader.ReleaseTexture(PuzzleData.m_PuzzleList[i].m_TextureName);
		}
		PhotoCaptureControl.DettachPhotoCapture();
		base.OnHideWnd();
	}
	
	public void RequestOpenPiece(int puzzle,int piece)
	{
		PuzzleInfo info = PuzzleData.GetPuzzleInfoByID(puzzle);
		if(info != null)
		{
			OpenPieceData pieceData = new OpenPieceData();
			pieceData.m_Puzzle = info.m_PuzzleID;
			pieceData.m_Piece = piece;
			// There are three cases. With enough normal items the request is sent at once;
			// otherwise, owning any special item brings up a confirmation first. Otherwise the
			// normal request is still sent, and a failure reply is shown through OnOpenPieceFail.
			if(NewPlayer.MainPlayer.RoleItem.GetItemTotalCount(info.m_NormalItem.m_nItemID) >= info.m_NormalItem.m_nCount)
			{
				pieceData.m_IsUniversal = false;
				DoOpenPiece(pieceData);
			}
			else if(info.m_SpecialItem.m_nCount > 0 && NewPlayer.MainPlayer.RoleItem.GetItemTotalCount(info.m_SpecialItem.m_nItemID) > 0)
			{
				pieceData.m_IsUniversal = true;
				string normalName = string.Empty;
				CItemInfo normalItem = StaticData.ItemDataMgr.GetByID(info.m_NormalItem.m_nItemID);
				if(normalItem != null)
				{
					normalName = normalItem.m_strName;
				}
				string specialName = string.Empty;
				CItemInfo specialItem = StaticData.ItemDataMgr.GetByID(info.m_SpecialItem.m_nItemID);
				if(specialItem != null)
				{
					specialName = specialItem.m_strName;
				}
				uint count = info.m_SpecialItem.m_nCount;
				string str = SystemTips.GetTipsContent("Puzzle_OpenPiece",new string[]{string.Empty,normalName,count.ToString(),specialName});
				// DoOpenPiece takes object so it can serve as the Yes callback, with pieceData
				// handed back to it as the argument.
				TipsBoxControl.ShowYesNoTipsBox(str,DoOpenPiece,pieceData,null,null);
			}
			else
			{
				pieceData.m_IsUniversal = false;
				DoOpenPiece(pieceData);
			}
		}
	}
	
	private void DoOpenPiece(object ob)
	{
		OpenPieceData data = (OpenPieceData)ob;
		GameMsg_C2S_FillPuzzle msg = new GameMsg_C2S_FillPuzzle();
		msg.m_PuzzleID = data.m_Puzzle;
		msg.m_PieceIndex = data.m_Piece;
		msg.m_IsUniversal = data.m_IsUniversal;
		MainLogic.SendMsg(msg);
	}
	
	private void Start()
	{
		// Reply handlers are registered once in Start, not on each show.
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FILL_PUZZLE_SUC,OnOpenPieceSuc);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FILL_PUZZLE_FAIL,OnOpenPieceFail);
	}
	
	private void SetPuzzleInfo()
	{
		m_HelpUI.gameObject.SetActive(false);
		int index = 0;
		// For example, if puzzle 0 is complete and puzzle 1 is unfinished with enough normal
		// items, index 1 is chosen; if no puzzle qualifies, the list opens at 0.
		for(int i = 0; i < PuzzleData.m_PuzzleList.Count; ++i)
		{
			uint normalCount = NewPlayer.MainPlayer.RoleItem.GetItemTotalCount(PuzzleData.m_PuzzleList[i].m_NormalItem.m_nItemID);
			uint specialCount = NewPlayer.MainPlayer.RoleItem.GetItemTotalCount(PuzzleData.m_PuzzleList[i].m_SpecialItem.m_nItemID);
			if(PuzzleData.m_PuzzleList[i].m_CompleteTime <= 0)
			{
				if(normalCount >= PuzzleData.m_PuzzleList[i].m_NormalItem.m_nCount || (specialCount >= PuzzleData.m_PuzzleList[i].m_SpecialItem.m_nCount && PuzzleData.m_PuzzleList[i].m_SpecialItem.m_nCount > 0))
				{
					index = i;
					break;
				}
			}
		}
		m_PuzzleList.InitPuzzleList(index);
	}
	
	private void OnClickHelpBtn()
	{
		m_HelpUI.gameObject.SetActive(true);
		m_HelpUI.SetHelp(PuzzleData.m_HelpTitle,PuzzleData.m_HelpContent);
	}
	
	private void OnClickCloseBtn()
	{
		UIMgr.HideUI(UIID);
	}
	
	private void OnOpenPieceSuc(GameMsgBase msg)
	{
		GameMsg_S2C_FillPuzzleSuc succ = (GameMsg_S2C_FillPuzzleSuc)msg;
		m_PuzzleList.OpenPiece(succ.m_PuzzleID,succ.m_PieceIndex);
		// A positive completion time in the reply marks the puzzle as just finished.
		if(succ.m_CompleteTime > 0)
		{
			OnFinishPuzzle(succ.m_PuzzleID);
		}
	}
	
	private void OnOpenPieceFail(GameMsgBase msg)
	{
		GameMsg_S2C_FillPuzzleFail fail = (GameMsg_S2C_FillPuzzleFail)msg;
		// The tip text is looked up by a key built from the error type's string form.
		string tips = SystemTips.GetTipsContent("Puzzle_Error_"+fail.m_ErrorType.ToString());
		TipsBoxControl.ShowOKTipsBox(tips,null);
	}
	
	private void OnFinishPuzzle(int puzzleId)
	{
		PuzzleInfo info = PuzzleData.GetPuzzleInfoByID(puzzleId);
		if(info != null)
		{
			RewardWndParam param = new RewardWndParam();
			param.m_type = RewardWndType.PuzzleReward;
			param.m_str = info.m_PuzzleName;
			param.m_rewards = info.m_Reward;
			param.m_money = info.m_Money;
			// If this puzzle is on screen, the list plays its finish effect first; it then calls
			// CompletePuzzle with param.
			m_PuzzleList.FinishPuzzle(puzzleId,CompletePuzzle,param);
		}
	}
	
	private void CompletePuzzle(RewardWndParam param)
	{
		UIMgr.ShowUISync(UIFlag.UI_Reward,param);
	}
}

/// <summary>
/// Carries a piece request through the confirmation box to DoOpenPiece.
/// </summary>
public class OpenPieceData
{
	public int m_Puzzle;
	public int m_Piece;
	public bool m_IsUniversal;
}

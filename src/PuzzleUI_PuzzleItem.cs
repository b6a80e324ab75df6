/*
 * One page of the puzzle grid. OnCellCreate takes the window control from the attach data, and
 * OnCellShow reloads the picture through the SetPuzzle coroutine whenever the shown data changed.
 * RefreshPieces then sets each cover from the state string and turns on press hints when the
 * player holds enough items. Clicking a piece forwards the puzzle id and piece index to the
 * control.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class PuzzleUI_PuzzleItem : MonoBehaviour
{
	[SerializeField]
	private UITexture m_Tex;
	[SerializeField]
	private PuzzleUI_Piece[] m_Pieces;
	private PuzzleUI_Control m_Control;
	private int m_PuzzleId;
	private string m_PuzzlecName = string.Empty;
	public PuzzleInfo m_PuzzleInfo;
	private int m_CurPressIndex;
	private List<int> m_NotOpenIndex = new List<int>();
	private bool m_AlreadyShow = false;

	public void ReleaseTex()
	{
		m_Tex.mainTexture = null;
	}
	
	public void OpenPiece(int index)
	{
		m_Pieces[index].OpenPiece();
		RefreshPressEffect();
	}
	
	private void RefreshPieces()
	{
		m_AlreadyShow = true;
		for(int i = 0; i < m_PuzzleInfo.m_PieceState.Count; ++i)
		{
			// A '0' in the state string means the piece is still covered, so its cover stays
			// shown; any other character hides it.
			bool set = m_PuzzleInfo.m_PieceState[i] == '0';
			if(m_Pieces[i] != null)
			{
				m_Pieces[i].InitPiece(set);
			}
		}
		RefreshPressEffect();
	}
	
	private void RefreshPressEffect()
	{
		uint normalCount = NewPlayer.MainPlayer.RoleItem.GetItemTotalCount(m_PuzzleInfo.m_NormalItem.m_nItemID);
		uint specialCount = NewPlayer.MainPlayer.RoleItem.GetItemTotalCount(m_PuzzleInfo.m_SpecialItem.m_nItemID);
		bool show = false;
		if(normalCount >= m_PuzzleInfo.m_NormalItem.m_nCount || (specialCount >= m_PuzzleInfo.m_SpecialItem.m_nCount && m_PuzzleInfo.m_SpecialItem.m_nCount > 0))
		{
			show = true;
		}
		for(int i = 0; i < m_PuzzleInfo.m_PieceState.Count; ++i)
		{
			if((m_Pieces[i] != null) && (m_Pieces[i].gameObject.activeSelf))
			{
				m_Pieces[i].SetPressEffect(show);
			}
		}
	}
	
	private IEnumerator SetPuzzle(PuzzleInfo info)
	{
		string picName = info.m_TextureName;
		string picPath = GlobalValue.s_UITextureDir + picName + ".uit";
		// The texture file is looked up in the first directory and then in the fallback one; a
		// missing file only logs an error.
		if(!string.IsNullOrEmpty(picName))
		{
			if(!File.Exists(picPath))
			{
				picPath = GlobalValue.s_InUITextureDir + picName + ".uit";
			}
			if(File.Exists(picPath))
			{
				m_PuzzlecName = info.m_TextureName;
				IEnumerator itor = UIWndLoader.LoadTexture(picName);
				// Stepping the loader's enumerator by hand waits one frame per step.
				while(itor.MoveNext())
				{
					yield return null;
				}
				Texture tex = UIWndLoader.GetTexture(picName);
				if(tex != null)
				{
					m_Tex.mainTexture = tex;
				}
			}
			else
			{
				Debug.LogError(picPath + " is not exist !");
			}
		}
		else
		{
			Debug.LogError("Puzzle picture error.pictureName can not be null !");
		}
		// The info is stored even when the texture failed to load, so the pieces still refresh.
		m_PuzzleId = info.m_PuzzleID;
		m_PuzzleInfo = info;
		RefreshPieces();
	}
	
	private void OnCellCreate(List<object> attachData)
	{
		m_Control = (PuzzleUI_Control)attachData[0];
	}
	
	private void OnCellAdd()
	{
		GlobalFunc.SetFont(this.gameObject);
	}
	
	private void OnCellShow(object refreshData)
	{
		PuzzleInfo info = (PuzzleInfo)refreshData;
		// Casting to object forces a reference comparison, so an equal but different PuzzleInfo
		// instance still triggers a reload.
		if(m_PuzzleInfo == null || ((System.Object)m_PuzzleInfo != (System.Object)info) || m_PuzzleId != info.m_PuzzleID || !m_PuzzlecName.Equals(info.m_TextureName) || m_Tex.mainTexture == null)
		{
			if(m_PuzzlecName != string.Empty)
			{
				UIWndLoader.ReleaseTexture(m_PuzzlecName);
				m_PuzzlecName = string.Empty;
			}
			// Stopping by name works only because the coroutine is also started by name.
			StopCoroutine("SetPuzzle");
			StartCoroutine("SetPuzzle",info);
		}
		else
		{
			if(m_PuzzleInfo != null && !m_AlreadyShow)
			{
				RefreshPieces();
			}
		}
	}
	
	/// <summary>
	/// Clearing the flag makes a reactivated cell redraw its pieces in OnCellShow.
	/// </summary>
	private void OnDisable()
	{
		m_AlreadyShow = false;
	}

	private void OnClickPiece(GameObject go)
	{
		if(go != null)
		{
			PuzzleUI_Piece piece = go.GetComponent<PuzzleUI_Piece>();
			if(piece != null)
			{
				m_Control.RequestOpenPiece(m_PuzzleId,piece.Index);
			}
		}
	}
}

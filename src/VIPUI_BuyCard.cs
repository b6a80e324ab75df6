/*
 * Presents a dropdown for choosing one card from a fixed list of item IDs and sends the chosen
 * card to the mall cart. ShowUI(true) fills the ID list once, then RefreshCardItem puts the
 * selected card's name in the label and fills the grid with one VIPUI_CardItem per unselected ID,
 * reusing items made earlier. Clicking an item calls OnChangeItem, which collapses the list
 * through the FSM and rebuilds it around the new selection. Confirm checks whether the player
 * already holds the selected card and then either asks first or opens the cart directly.
 */
using UnityEngine;
using System.Collections.Generic;

public class VIPUI_BuyCard : NetMonoBehaviour
{
	[SerializeField]
	private VIPUI_Control m_UIVIPCtrl;
	[SerializeField]
	private UIDraggablePanel m_DropdownPanel;
	[SerializeField]
	private UISimpleGrid m_DropdownGrid;
	[SerializeField]
	private GameObject m_VIPCardItemPrefab;
	[SerializeField]
	private UILabel m_lblShowText;
	[SerializeField]
	private PlayMakerFSM m_FSMCard;
	
	/// <summary>
	/// Index into m_listCardID of the card shown in the label; grid items pass back list positions,
	/// so it stays within the filled ID list.
	/// </summary>
	private int m_nSelectIndex = 0;
	
	/// <summary>
	/// Keeps repeated ShowUI(true) calls from appending the same IDs to m_listCardID again.
	/// </summary>
	private bool m_bInited = false;
	
	// 热装卡ID
	private List<ushort> m_listCardID = new List<ushort>();
	/// <summary>
	/// Pool of grid items indexed by grid slot, not by card ID; it only grows, and its items are
	/// reassigned on each refresh.
	/// </summary>
	private List<VIPUI_CardItem> m_listCardItem = new List<VIPUI_CardItem>();

	/*============================================================*/

	// Use this for initialization
	void Start () 
	{
		GlobalFunc.SetFont( gameObject );
	}

	/*============================================================*/

	public void ShowUI( bool bShow )
	{
		gameObject.SetActive( bShow );
		
		if ( bShow )
		{
			InitWnd();
		}
		else
		{
			OnHideUI();
		}

	}

	/*============================================================*/

	// 初始化窗口
	private void InitWnd()
	{
		if ( !m_bInited )
		{
			m_listCardID.Add( 31005 );
			m_listCardID.Add( 31006 );
			m_listCardID.Add( 31007 );
			m_listCardID.Add( 31008 );
			
			m_bInited = true;
		}
		
		RefreshCardItem();
	}

	/*============================================================*/

	// 刷新卡片
	private void RefreshCardItem()
	{
		CItemInfo itemInfo = StaticData.ItemDataMgr.GetByID( m_listCardID[m_nSelectIndex] );
		if ( null != itemInfo )
		{
			m_lblShowText.text = itemInfo.m_strName;
		}

		// nIndex counts grid slots and skips the selected card: with four IDs and selection 1, the
		// IDs at positions 0, 2 and 3 go to slots 0, 1 and 2.
		int nIndex = 0;
		for ( int ii = 0; ii < m_listCardID.Count; ++ii )
		{
			if ( ii == m_nSelectIndex )
			{
				continue;
			}

			VIPUI_CardItem itemVIPCard = CreateVIPCardItem( nIndex );
			if ( null != itemVIPCard )
			{
				// The item keeps ii, its position in m_listCardID rather than its grid slot, so
				// its click hands OnChangeItem a valid selection index.
				itemVIPCard.SetItemInfo( ii, m_listCardID[ii], this );
			}
			else
			{
				Debug.LogError( "Can not create a vip card item." );
			}

			nIndex++;
		}

		// Scrolls the panel back to its start once the items have been reassigned.
		m_DropdownPanel.ResetPosition();
	}

	/*============================================================*/

	// 创建vip卡片
	private VIPUI_CardItem CreateVIPCardItem( int nIndex )
	{
		if ( nIndex < 0 )
		{
			return null;
		}

		// Existing slots are returned as they are. RefreshCardItem asks for slots in order 0, 1,
		// 2, so a new object is only made one past the pool's end, and pool index and grid slot
		// stay equal.
		if ( nIndex < m_listCardItem.Count )
		{
			return m_listCardItem[nIndex];
		}

		VIPUI_CardItem vipCardItem = null;
		GameObject goVIPCardItem	= (GameObject)GameObject.Instantiate(m_VIPCardItemPrefab, m_VIPCardItemPrefab.transform.position, m_VIPCardItemPrefab.transform.rotation);
		if ( null != goVIPCardItem )
		{
			goVIPCardItem.hideFlags		= HideFlags.DontSave;
			vipCardItem		= goVIPCardItem.GetComponent<VIPUI_CardItem>();
			if ( null != vipCardItem )
			{
				m_DropdownGrid.AddItemToGrid( goVIPCardItem );
				m_listCardItem.Add( vipCardItem );

				GlobalFunc.SetFont( goVIPCardItem );
			}
			else
			{
				// A prefab copy without a VIPUI_CardItem is destroyed and null is returned, which
				// makes the caller log an error.
				Destroy( goVIPCardItem );
			}
		}

		return vipCardItem;
	}

	/*============================================================*/

	// 确定点击
	private void OnConfirmClick( GameObject obj )
	{
		// Ownership is checked by asking the player's items for one whose type is the selected ID.
		CItemBase itemBase = NewPlayer.MainPlayer.RoleItem.GetItemByType( m_listCardID[m_nSelectIndex] );
		// When the card is owned, the yes/no box still lets the player buy it through
		// OpenMallCart, or just close the window.
		if ( null != itemBase )
		{
			// 拥有此卡
			TipsBoxControl.ShowYesNoTipsBox( SystemTips.GetTipsContent("Goods_VIP_Owned"), OpenMallCart, HideUIOnly );

		}
		else
		{
			// 购买此卡
			OpenMallCart();
		}
	}

	// 打开购物车
	private void OpenMallCart()
	{
		// The cart gets a one-element list holding only the selected card ID.
		int nCartTpye = ( int )CartControl.CartType.CARD_TYPE;
		List<ushort> listCardID = new List<ushort>();
		listCardID.Add( m_listCardID[m_nSelectIndex] );
		
		CartControl.CallMallCart( ( CartControl.CartType )nCartTpye, listCardID );

		ShowUI( false );
	}


	private void HideUIOnly()
	{
		ShowUI( false );
	}

	/*============================================================*/

	// 取消点击
	private void OnCancelClick( GameObject obj )
	{
		ShowUI( false );
	}

	/*============================================================*/

	// 隐藏
	private void OnHideUI()
	{
		HideCardList();
	}

	/*============================================================*/

	// item改变
	public void OnChangeItem( int nIndex )
	{
		// The list is collapsed before the selection changes, and then the label and grid are
		// rebuilt around the new index.
		HideCardList();

		m_nSelectIndex = nIndex;
		RefreshCardItem();
	}

	/*============================================================*/

	// 隐藏Card List
	private void HideCardList()
	{
		// The dropdown's open or closed state lives in the PlayMaker FSM. Sending it "OnClick" is
		// how this class collapses the list, both on hide and on each selection change.
		m_FSMCard.SendEvent( "OnClick" );
	}

	private void OnFinishPopUpEvent()
	{

	}

	private void OnFinishWithdrewEvent()
	{

	}
}

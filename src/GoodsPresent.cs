/*
 * Drives the panel for giving cart goods to a friend, asking a friend to buy them, or answering
 * such a request, depending on presentType. InitGoods puts one row per good in the grid, loads the
 * rows over several frames, then shows the total price. Once the player picks a friend,
 * OnClickSend sends an ask-for message straight away, or sends a gift message after a yes/no box.
 * Each send starts a wait for the matching result and closes the panel. In AskForBy mode
 * OnClickSend does nothing and closing is skipped.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GoodsPresent : MonoBehaviour
{
	/// <summary>
	/// Keyed by goods ID. InitGoods swaps in the caller's dictionary, and cartRows uses the same
	/// keys.
	/// </summary>
	private Dictionary<ushort, MallGood> cartGoods = new Dictionary<ushort, MallGood>();
	private Dictionary<ushort, RowView> cartRows = new Dictionary<ushort, RowView>();

	// 控件
	private FriendUI_SimpleCtrl simpleCtl;

	// 数据
	private FriendInfo friendInfo;

	// UIs
	[SerializeField] private GameObject prefabRow;
	[SerializeField] private GameObject prefabFriend;
	[SerializeField] private UISimpleGrid gridGoods;

	[SerializeField] private UILabel chooseFriendName;
	[SerializeField] private UILabel totalPrice;

    //留言
    [SerializeField]
    private UIInput m_inputMsg;
    [SerializeField]
    private UISprite m_iconM;

	public enum PresentType
	{
		Present,
		AskFor,
		AskForBy,
	}

	[SerializeField]
	private PresentType presentType = PresentType.Present;

	//=================================================
	// 初始化
	public IEnumerator InitGoods(Dictionary<ushort, MallGood> cartGoods, CartUnit.GoodsPrice price)
	{
		// Clear also empties the message input, so in AskForBy mode the request text is written
		// after it, at the end of InitGoods.
		Clear();

		this.cartGoods = cartGoods;
		foreach (ushort goodsId in cartGoods.Keys)
		{
			GameObject goodsObj = (GameObject)GameObject.Instantiate(prefabRow);
			gridGoods.AddItemToGrid(goodsObj);

			RowGoods unit = goodsObj.GetComponent<RowGoods>();
			cartRows.Add(goodsId, new RowView(this, cartGoods[goodsId], unit));
		}

		// Each step of row loading takes one frame, and values yielded by the rows are not passed
		// on to this coroutine's caller.
		IEnumerator itor = InitResources();
		while (itor.MoveNext())
			yield return null;

		InitTotalPrice(price);

		// In this mode the request text comes from a GoodsAskForBy component on the same object.
		if (presentType == PresentType.AskForBy)
		{
			GoodsAskForBy ask_for_by = this.gameObject.GetComponent<GoodsAskForBy>();
			InitLeaveMessage(ask_for_by.AskForMessage);
		}
	}

	private IEnumerator InitResources()
	{
		foreach (RowView view in cartRows.Values)
		{
			IEnumerator itor = view.Init();
			while (itor.MoveNext())
				yield return null;
		}
	}

	private void InitTotalPrice(CartUnit.GoodsPrice price)
	{
		totalPrice.text =
            price.ToTextOnlyM(totalPrice, m_iconM, 1.5f);
	}

    //初始化留言
    public void InitLeaveMessage(string message)
    {
        m_inputMsg.text = message;
    }

	/////////////////////////////////////////////////////
	#region UI响应
	public void Activate()
	{
		this.gameObject.SetActive(true);
	}

	public void Disactivate()
	{
		this.gameObject.SetActive(false);
	}

	public void SendResult()
	{
		OnClickClose();
	}

	private void OnClickClose()
	{
		//赠送给别人后， 询问购买界面不需要关闭  只需要复原原有状态
		if (presentType == PresentType.AskForBy)
		{
			return;
		}
		Disactivate();
	}
	
	private void OnClickChooseFriend()
	{
		// The friend picker is created on the first click and reused on later ones. Reopening it
		// reselects the friend chosen before.
		if (simpleCtl == null)
		{
			simpleCtl = FriendUI_SimpleCtrl.Instatiate(
				new Vector3(transform.localPosition.x, 10000, -10),
				40,
                gameObject,
				prefabFriend);
		}
		simpleCtl.Show(gameObject);
		if (friendInfo != null)
		{
			simpleCtl.SelectedItem(friendInfo.m_nRoleID);
		}
	}
	
	private void OnClickSend()
	{
		//询问购买界面不显示赠送按钮
		if (presentType == PresentType.AskForBy)
		{
			return;
		}

		// A friend must be chosen before anything is sent. In the shown code friendInfo is set
		// only by SetFriendSimpleItem.
		if (friendInfo == null)
		{
			//弹框提示选择好友 
			TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("Goods_ChooseFriend"), null);
			return;
		}

		//判断询问或赠送
		if (presentType == PresentType.AskFor)
		{
			// An empty cart sends nothing and shows a tip, but the panel still closes below.
			if (cartGoods.Count > 0)
			{ 
				// 询问好友购买
			GameMsg_C2S_MallAskFor msg = new GameMsg_C2S_MallAskFor();
			msg.nDestRoleID = friendInfo.m_nRoleID;
			foreach (MallGood goods in cartGoods.Values)
			{
				msg.lGoods.Add(goods);
			}
                //写入留言 由玩家输入控制
                msg.strInfo = m_inputMsg.text;
			MainLogic.SendMsg(msg);

                // Starts the wait for the ask-for result message type.
                MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_MALL_ASKFORRESULT);
            }
            else
            {
                TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("Goods_EmptyList"), null);
            }
            OnClickClose();
		}
		else if (presentType == PresentType.Present)
		{
			// 赠送物品
			TipsBoxControl.ShowYesNoTipsBox(SystemTips.GetTipsContent("Goods_Present_MustUseM"),
				ProcGoodsPresent, null);
		}
	}

	private void ProcGoodsPresent()
	{
		// Unlike the ask-for path, this does not check for an empty cart, and it converts each
		// good with MallUtil.TransGoodToPeddle before adding it.
		GameMsg_C2S_MallSend msg = new GameMsg_C2S_MallSend();
		msg.nDestRoleID = friendInfo.m_nRoleID;
		foreach (MallGood goods in cartGoods.Values)
		{
			msg.AddGood( MallUtil.TransGoodToPeddle(goods));
		}
        //留言信息的保存
        msg.strInfo = m_inputMsg.text;
		MainLogic.SendMsg(msg);
		MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_MALL_SENDRESULT);
		
		OnClickClose();
	}

	/// <summary>
	/// Records the chosen friend and shows the name; later sends use this friend's role ID.
	/// </summary>
	private void SetFriendSimpleItem(FriendUI_SimpleItem simpleItem)
	{
		friendInfo = simpleItem.m_FriendInfo;
		chooseFriendName.text = friendInfo.m_strRoleName;
	}

	/////////////////////////////////////////////////////
	// Ctrl

	private void Clear()
	{
        gridGoods.DestoryItems ();
        cartRows.Clear();
		totalPrice.text = "|";
        m_inputMsg.text = string.Empty;
	}


	/////////////////////////////////////////////////////
	// View
	class RowView
	{
		private MallGood goods;
		private RowGoods row;

		public RowView(GoodsPresent present, MallGood goods, RowGoods row)
		{
			this.goods = goods;
			this.row = row;
		}

		public IEnumerator Init()
		{
			IEnumerator itor = row.Init(goods);
			while (itor.MoveNext())
				yield return null;
		}
	}

	#endregion

}

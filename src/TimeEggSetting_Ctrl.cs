/*
 * Window in which a local player and a partner prepare a time egg: each may pick a gift and must
 * write a message before committing. OnShowWnd takes an EggParam holding the partner's role ID,
 * whether the local player is the inviter, and the partner's sex and name. Server success replies
 * drive the flow. A gift-list reply opens the gift panel, commit replies mark the partner or the
 * local player ready, and a create-egg reply closes the window. If the partner quits, a tip is
 * shown before closing. Confirm checks readiness, egg items, the message and points before
 * CommitMsg sends the commit and, for the inviter, the create-egg request.
 */
using UnityEngine;
using System.Collections.Generic;

public class EggParam
{
	/// <summary>
	/// Partner's role ID; 0 hides the partner status label.
	/// </summary>
	public uint m_nRoleID = 0;
	public bool m_bIsInviter = false;
	public Sex_Type m_CoupleSex = Sex_Type.None;
	public string m_CoupleName = string.Empty;
}

/// <summary>
/// 时间性扭蛋赠礼者界面
/// </summary>
public class TimeEggSetting_Ctrl : UIWnd
{
	[SerializeField]
	private TimeEggSettingGift_Ctrl m_GiftCtrl;
	[SerializeField]
	private TimeEggSetting_CartUnit m_CartUnit;
	[SerializeField]
	private UIInput m_InputMsg;
	[SerializeField]
	private UILabel m_LabelSure;
	[SerializeField]
	private UILabel m_LableOtherStatus;
	[SerializeField]
	private UILabel m_LabelWordCount;
	[SerializeField]
	private UIImageButton m_BtnSure;
	[SerializeField]
	private BoxCollider[] m_GiftBtns;

	/// <summary>
	/// Goods ID of the chosen gift; 0 means none.
	/// </summary>
	private ushort m_CurGift;
	EggParam m_EggParam = new EggParam();
	private bool m_OtherReady = false;
	private bool m_OwnReady = false;
	/// <summary>
	/// Totals rebuilt by Calculate whenever the cart slot reports a change; PayOff reads the actual
	/// total.
	/// </summary>
	private CartUnit.GoodsPrice totalOriginPrice;
	private CartUnit.GoodsPrice totalActualPrice;

	void Start()
	{
		NetObserver.AddNetMsgProcessor(GameMsgType.S2C_DoActionSuc, OnDoActionSuc);
		NetObserver.AddNetMsgProcessor(GameMsgType.S2C_QuitAmusementPlayer, OnPlayerQuitAmusement);
	}

	public override void OnShowWnd(WndData wndData)
	{
		// ExData has to be an EggParam, otherwise this cast throws.
		m_EggParam = (EggParam)wndData.ExData;
		_InitWnd();
		base.OnShowWnd(wndData);
	}

	void Update()
	{
		// The word counter is refreshed every frame, but only while the input has focus.
		if (m_InputMsg.selected && m_InputMsg.text != null)
		{
			CalculateInputCount();
		}
	}

	private void _InitWnd()
	{
		m_CurGift = 0;
		string sureText = "TimeEgg_Sure";
		if (m_EggParam.m_bIsInviter == true)
		{
			sureText = "TimeEgg_CreateEgg";
		}
		m_LabelSure.text = SystemTips.GetTipsContent(sureText);
		m_OtherReady = false;
		m_OwnReady = false;
		SetOtherPlayerStatus(m_OtherReady);
		SetOwnStatus(m_OwnReady);
		m_GiftCtrl.gameObject.SetActive(false);
		m_InputMsg.text = string.Empty;
		CalculateInputCount();
		m_BtnSure.isEnabled = true;
		// With m_CurGift just set to 0, this resets the cart slot.
		OnChooseGiftEnd(m_CurGift);
	}

	private void CalculateInputCount()
	{
		// Half the character count is shown. For example, 37 characters shows "18/100" because of
		// integer division.
		m_LabelWordCount.text = m_InputMsg.curCharCount / 2 + "/100";
	}

	/// <summary>
	/// Only requests the list; the gift panel opens when the GetTimeEggGiftList reply reaches
	/// OnDoActionSuc.
	/// </summary>
	private void OnClickChooseGift()
	{
		AmusementActionParam_GetTimeEggGiftList param = new AmusementActionParam_GetTimeEggGiftList();
		MainLogic.SendMsg(new GameMsg_C2S_DoAmusementAction()
		                  {
			m_ActionType = param.ActionType,
			m_Param = param
		});
	}

	private void OnClickCloseBtn()
	{
		// Tells the server to stop using the item before the window hides.
		AmusementActionParam_StopUseItem param = new AmusementActionParam_StopUseItem();
		MainLogic.SendMsg(new GameMsg_C2S_DoAmusementAction()
		                  {
			m_ActionType = param.ActionType,
			m_Param = param
		});

		UIMgr.HideUI(UIID);
	}

	/// <summary>
	/// Called by the gift panel and the cart slot. The mall lookup result, possibly null, goes to
	/// the slot, which shows its placeholder for null.
	/// </summary>
	public void OnChooseGiftEnd(ushort goodsId)
	{
		m_CurGift = goodsId;
		MallGood mallGood = MallGoodsData.GetMallGoods(m_CurGift);
		m_CartUnit.OnInit(mallGood);
	}

	private void OnDoActionSuc(GameMsgBase msg)
	{
		GameMsg_S2C_DoAmusementActionSuc ret = (GameMsg_S2C_DoAmusementActionSuc)msg;
		//得到时间性扭蛋赠礼列表
		if (ret.m_ActionType == (int)AmuseActionType.GetTimeEggGiftList)
		{
			InitGift();
		}
		else if(ret.m_ActionType == (int)AmuseActionType.StopUseItem)
		{
			AmusementActionParam_StopUseItem param = (AmusementActionParam_StopUseItem)ret.m_Param;
			LeavePlayer(param.m_RoleID);
		}
		else if (ret.m_ActionType == (int)AmuseActionType.CommitTimeEggInfo)
		{
			AmusementActionParam_CommitTimeEggInfo param = (AmusementActionParam_CommitTimeEggInfo)ret.m_Param;
			// A commit from the partner marks them ready; a commit from the local player locks the
			// confirm button and the gift buttons.
			if (param.m_nRoleID == m_EggParam.m_nRoleID)
			{
				//对方准备好了
				SetOtherPlayerStatus(true);
			}
			else if (param.m_nRoleID == NewPlayer.MainPlayer.RoleAttr.RoleID)
			{
				//自己准备好了
				m_BtnSure.isEnabled = false;
				SetOwnStatus(true);
			}
		}
		else if (ret.m_ActionType == (int)AmuseActionType.CreateEgg)
		{
			OnQuitBk();
		}
	}

	void OnPlayerQuitAmusement(GameMsgBase msg)
	{
		GameMsg_S2C_QuitAmusementPlayer ret = (GameMsg_S2C_QuitAmusementPlayer)msg;
		LeavePlayer(ret.m_QuitPlayerId);
	}

	private void LeavePlayer(uint roleId)
	{
		// Ignores the local player and anyone who is not the partner.
		if (roleId != AmusementData.m_MeInfo.m_RoleId && m_EggParam.m_nRoleID == roleId)
		{
			if (m_EggParam.m_bIsInviter == true)
			{
				//对方已退出时间性扭蛋机
				TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("TimeEgg_QuitEggDevice"), OnQuitBk);
			}
			else
			{
				//设备主人已退出时间性扭蛋机
				TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("TimeEgg_HostHasQuitEggDevice"), OnQuitBk);
			}
		}
	}

	private void OnQuitBk()
	{
		UIMgr.HideUI(UIID);
	}

	private void SetOtherPlayerStatus(bool isReady)
	{
		m_OtherReady = isReady;
		string readyStr = "TimeEgg_CommitEgging";
		if (isReady == true)
		{
			readyStr = "TimeEgg_CommitEggOk";
		}
		m_LableOtherStatus.text = SystemTips.GetTipsContent(readyStr);
		m_LableOtherStatus.gameObject.SetActive(true);

		// Without a partner the status label stays hidden.
		if (m_EggParam.m_nRoleID == 0)
		{
			m_LableOtherStatus.gameObject.SetActive(false);
		}
	}

	private void InitGift()
	{
		if (m_GiftCtrl != null)
		{
			m_GiftCtrl.Show(m_CurGift, m_EggParam.m_CoupleSex);
		}
	}
	
	/// <summary>
	/// The origin total uses the slot's origin price when it is discounted, otherwise its actual
	/// price. For a discounted 500/360 the totals are 500 and 360; an undiscounted 400 gives 400
	/// for both.
	/// </summary>
	public void Calculate()
	{
		totalOriginPrice = new CartUnit.GoodsPrice();
		totalActualPrice = new CartUnit.GoodsPrice();
		
		if(m_CartUnit != null)
		{
			if (m_CartUnit.OriginGoodsPrice.IsRebate == true)
			{
				totalOriginPrice = totalOriginPrice + m_CartUnit.OriginGoodsPrice;
			}
			else
			{
				totalOriginPrice = totalOriginPrice + m_CartUnit.ActualGoodsPrice;
			}

			totalActualPrice = totalActualPrice + m_CartUnit.ActualGoodsPrice;
		}
	}

	private void OnClickConfirmBtn()
	{
		// The inviter cannot confirm until the partner has committed.
		if (m_EggParam.m_bIsInviter == true && m_OtherReady == false)
		{
			TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("TimeEgg_CoupleNoReady"), null);
			return;
		}

		bool canCommit = true;
		if (m_EggParam.m_bIsInviter == true)
		{
			canCommit = EnoughEgg();
		}

		if (canCommit == true)
		{
			// An empty message blocks the commit.
			if (m_InputMsg.text.Length <= 0)
			{
				TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("TimeEgg_NoInputMsg"), null);
			}
			else
			{
				PayOff();
			}
		}
	}

	#region 交付礼物流程
	
	/// <summary>
	/// With no gift, commits at once. Otherwise it compares points with totalActualPrice, so
	/// Calculate must already have run for the current slot.
	/// </summary>
	private void PayOff()
	{
		if (m_CartUnit.MallGoods == null)
		{
			CommitMsg();
			return;
		}
		
		if (EnoughPayGift())
		{
			// Slot 0 is left null; slots 1 and 2 carry the price and the partner's name into the
			// tip text.
			string[] sArray = new string[3];
			sArray[1] = totalActualPrice.PriceM.ToString();
			sArray[2] = m_EggParam.m_CoupleName;
			TipsBoxControl.ShowYesNoTipsBox(SystemTips.GetTipsContent("TimeEgg_PayGift", sArray) , CommitMsg , null);
		}
		else
		{
			QueryWhetherNeedCharge();
		}
	}

	private bool EnoughEgg()
	{
		// Every cost item is checked; the first shortfall shows a buy prompt carrying that item's
		// ID and stops.
		List<RewardItemElem> eggList = TimeEggData.GetCostList();
		for (int i = 0; i < eggList.Count; ++i)
		{
			RewardItemElem eggElem = eggList[i];
			uint ownCount = NewPlayer.MainPlayer.RoleItem.GetItemTotalCount(eggElem.m_nItemID);
			if (ownCount < eggElem.m_nCount)
			{
				string itemName = string.Empty;
				CItemInfo hasItemInfo = StaticData.ItemDataMgr.GetByID(eggElem.m_nItemID);
				if (hasItemInfo != null)
				{
					itemName = hasItemInfo.m_strName;
				}
				string tips = SystemTips.GetTipsContent("TimeEgg_NoEnoughEgg" , string.Empty , itemName);

				TipsBoxControl.ShowYesNoTipsBox(tips, SystemTips.GetTipsContent("All_Buy"), OnGotoMallCart, eggElem.m_nItemID, null, null);
				return false;
			}
		}
		
		return true;
	}
	
	private void OnGotoMallCart(object idObj)
	{
		// The object must be a boxed ushort for this unboxing to succeed.
		ushort id = (ushort)idObj;
		
		CartControl.CartType cartType = CartControl.CartType.DecoCart;
		List<ushort> list = new List<ushort>();
		list.Add(id);
		
		CartControl.CallMallCart(cartType, list);
	}
	
	private bool EnoughPayGift()
	{
		// Points suffice when Pt is at least the total; for example, Pt 300 against 360 leads to
		// the recharge prompt.
		uint nSelfPoint = NewPlayer.MainPlayer.RoleAttr.Pt;
		uint payCount = totalActualPrice.PriceM;
		bool result = false;
		if(nSelfPoint >= payCount)
		{
			result = true;
		}
		return result;
	}
	
	private void QueryWhetherNeedCharge()
	{
		string content = SystemTips.GetTipsContent("Goods_AskForCharge");
		string title = SystemTips.GetTipsContent("All_Recharge");
		TipsBoxControl.ShowYesNoTipsBox(content, title, AskForCharge, null);
	}
	
	private void AskForCharge()
	{
		// Recharge is requested only when the system switch is on.
		if(StaticData.SysMgr.m_OpenCharge == true)
		{
			MainLogic.RequestRecharge();
		}
		else
		{
			string str = SystemTips.GetTipsContent("Recharge_RechargeNotOpen");
			TipsBoxControl.ShowOKTipsBox(str, null);
		}
	}

	/// <summary>
	/// Sends the message with at most one goods. The inviter then sends CreateEgg straight after,
	/// and the window closes when its success reply arrives.
	/// </summary>
	private void CommitMsg()
	{
		PeddleGood peddleGood = null;
		if(m_CartUnit.MallGoods != null)
		{
			peddleGood = MallUtil.TransGoodToPeddle(m_CartUnit.MallGoods);
		}

		//commit msg
		AmusementActionParam_CommitTimeEggInfo param = new AmusementActionParam_CommitTimeEggInfo();
		param.m_strWords = m_InputMsg.text;
		if (peddleGood != null)
		{
			param.m_PeddleGoodList.Add(peddleGood);
		}

		MainLogic.SendMsg(new GameMsg_C2S_DoAmusementAction()
		                  {
			m_Param = param,
			m_ActionType = param.ActionType
		});

		//commit create egg
		if (m_EggParam.m_bIsInviter == true)
		{
			AmusementActionParam_CreateEgg createEggParam = new AmusementActionParam_CreateEgg();
			MainLogic.SendMsg(new GameMsg_C2S_DoAmusementAction()
			                  {
				m_Param = createEggParam,
				m_ActionType = createEggParam.ActionType
			});
		}
	}

	/// <summary>
	/// While ready, the gift button colliders are off so the gift cannot be changed.
	/// </summary>
	private void SetOwnStatus(bool ready)
	{
		m_OwnReady = ready;
		for (int i = 0; i < m_GiftBtns.Length; ++i)
		{
			m_GiftBtns[i].enabled = !ready;
		}
	}
	#endregion
}

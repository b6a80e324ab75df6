/*
 * Drives the lucky-draw window: it syncs draw data with the server, sends single or ten-draw
 * requests, plays the wheel animation and opens the exchange panel. Start registers the network
 * handlers, and OnShowWnd either requests a sync or fills the wheel from cached LuckDrawData. A
 * draw runs from the click, through an optional cost confirmation, to DoDraw, which records
 * m_CurDrawType. The success handler then passes the reward list to the spring in OnStartDraw, and
 * the spring calls OnFinishDraw when it stops. The exchange flow syncs exchange data once, then
 * shows the LuckDrawUI_Exchange child, whose requests come back through RequestExchangeReward.
 */
using System.Collections.Generic;
using UnityEngine;

public class LuckDrawUI_Control : UIWnd
{
	#region Function UIWnd members

	public override void OnShowWnd(WndData wndData)
	{
        // The exchange panel starts hidden on every opening; it is shown again only through
        // SetLuckExchangeInfo.
        m_LuckDrawExchange.gameObject.SetActive(false);
        // A negative m_LuckDrawVersion is treated as no data yet: a sync is requested, and its
        // reply reaches SetLuckDrawInfo through OnShowLuckDrawInfo. Otherwise the cached data is
        // shown at once.
        if (LuckDrawData.m_LuckDrawVersion < 0)
            RequestLuckDrawData();
        else
            SetLuckDrawInfo(LuckDrawType.Once);

        base.OnShowWnd(wndData);
	}

	#endregion

	#region Request function

	/// <summary>
	/// Called by the exchange panel with the clicked item's index. The reply is handled by
	/// OnGetExchangeRewardSuc or OnGetExchangeRewardFail.
	/// </summary>
	public void RequestExchangeReward(int index)
	{
		GameMsg_C2S_DoLuckExchange msg = new GameMsg_C2S_DoLuckExchange();
		msg.m_Index = index;
		MainLogic.SendMsg(msg);

		MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_DoLuckExchangeSuc,
									GameMsgType.MSG_S2C_DoLuckExchangeFail);
	}

	#endregion



	#region About UI and event

	[SerializeField]
	LuckDrawUI_Spring m_LuckDrawSpring;
	[SerializeField]
	LuckDrawUI_Exchange m_LuckDrawExchange;
	[SerializeField]
	BoxCollider m_StartBlocking;
	[SerializeField]
	UIImageButton m_StartBtn;
	[SerializeField]
    UIImageButton m_StartBtnTen;
	[SerializeField]
	GameObject m_FreeRemind;
	[SerializeField]
	UILabel m_FreeChance;
	[SerializeField]
	UILabel m_CoinName;
	[SerializeField]
	UILabel m_CoinCount;
	[SerializeField]
	UILabel m_Remind;
	
    /// <summary>
    /// State carried between single draws: whether the next one runs over the free slots only, and
    /// the slot the wheel last stopped on, used as the next animation's start.
    /// </summary>
    bool m_IsFree;
    int  m_LastDrawIndex;
	string m_CardName = string.Empty;
	/// <summary>
	/// The draw in flight, set by DoDraw and read by the success and sync handlers; OnFinishDraw
	/// puts it back to None.
	/// </summary>
	LuckDrawType m_CurDrawType;

	/// <summary>
	/// Each handler listed here receives one reply type that the request methods below wait for.
	/// </summary>
	void Start()
	{
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncLuckDrawRes,
			new NetMsgProcessor(OnShowLuckDrawInfo));

		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncLuckExchangeRes,
			new NetMsgProcessor(OnShowLuckExchangeInfo));

		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DoLuckDrawSuc,
			new NetMsgProcessor(OnGetLuckDrawRewardSuc));

		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DoLuckDrawFail,
			new NetMsgProcessor(OnGetLuckDrawRewardFail));

		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DoLuckExchangeSuc,
			new NetMsgProcessor(OnGetExchangeRewardSuc));

		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DoLuckExchangeFail,
			new NetMsgProcessor(OnGetExchangeRewardFail));
	}

	void RequestLuckDrawData()
	{
		GameMsg_C2S_SyncLuckDraw msg = new GameMsg_C2S_SyncLuckDraw();
		MainLogic.SendMsg(msg);
		MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_SyncLuckDrawRes);
	}

    /// <summary>
    /// drawType Once also resets the single-draw state, so a fresh opening starts the wheel at
    /// position 0. Tenth leaves that state as it was.
    /// </summary>
    void SetLuckDrawInfo(LuckDrawType drawType)
    {
        m_StartBlocking.gameObject.SetActive(false);
        // The start buttons work only once a non-negative version has arrived from the server.
        if (LuckDrawData.m_LuckDrawVersion >= 0)
        {
            m_StartBtn.isEnabled = true;
            m_StartBtnTen.isEnabled = true;
        }
        else
        {
            m_StartBtn.isEnabled = false;
            m_StartBtnTen.isEnabled = false;
        }
        // The ten-draw button is shown only when no free chance is left.
        m_StartBtnTen.gameObject.SetActive(LuckDrawData.m_FreeChance <= 0 ? true : false);
        if (LuckDrawData.m_LuckDrawItemList.Count > 0)
        {
            StartCoroutine(m_LuckDrawSpring.SetLuckDrawItem());
        }
        if (drawType == LuckDrawType.Once)
        {
            m_IsFree = (LuckDrawData.m_FreeChance > 0) ? true : false;
            m_LastDrawIndex = 0;
        }
        SetRemind();
    }
    /// <summary>
    /// Refreshes the coin labels and the free-chance line, and caches the card name used by the
    /// cost prompts and by error type 1.
    /// </summary>
    void SetRemind()
    {
        CItemInfo coinInfo = StaticData.ItemDataMgr.GetByID(LuckDrawData.m_CoinId);
        if (coinInfo != null)
        {
            m_CoinName.text = coinInfo.m_strName;
        }
        m_CoinCount.text = NewPlayer.MainPlayer.RoleItem.GetItemTotalCount(LuckDrawData.m_CoinId).ToString();
        // This reads m_CoinName.text, so it must run after 124. If the coin item is not found, the
        // label keeps its earlier text. The first format slot is left empty and the values go in
        // from slot 1.
        m_Remind.text = SystemTips.GetTipsContent("LuckDraw_Remind", new string[] { string.Empty, LuckDrawData.m_CoinCount.ToString(), m_CoinName.text });

        if (LuckDrawData.m_FreeChance > 0)
        {
            m_FreeRemind.SetActive(true);
            m_FreeChance.text = SystemTips.GetTipsContent("LuckDraw_FreeChance", new string[] { string.Empty, LuckDrawData.m_FreeChance.ToString() });
        }
        else
        {
            m_FreeRemind.SetActive(false);
            // m_CardName is refreshed only when no free chance remains, which is when the draw
            // buttons ask to confirm a card cost.
            CItemInfo cardInfo = StaticData.ItemDataMgr.GetByID(LuckDrawData.m_CardId);
            if (cardInfo != null)
            {
                m_CardName = cardInfo.m_strName;
            }
        }
    }
	void SetLuckExchangeInfo()
	{
		m_LuckDrawExchange.gameObject.SetActive(true);
		m_LuckDrawExchange.ShowExchangeInfo();
	}


	void OnClickCloseBtn()
	{
		UIMgr.HideUI(UIID);
	}

	/// <summary>
	/// Exchange data is synced once per LuckDrawData.m_AlreadySyncExchange. Until then the panel
	/// appears only after the MSG_S2C_SyncLuckExchangeRes reply.
	/// </summary>
	void OnClickExchangeBtn()
	{
		if (LuckDrawData.m_AlreadySyncExchange)
		{
			SetLuckExchangeInfo();
		}
		else
		{
			GameMsg_C2S_SyncLuckExchange msg = new GameMsg_C2S_SyncLuckExchange();
			MainLogic.SendMsg(msg);
			MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_SyncLuckExchangeRes);
		}
	}

	void OnClickStartBtn()
	{
		// A free chance skips the confirmation; otherwise the Yes button calls DoDraw with the
		// boxed LuckDrawType.Once as its data.
		if (LuckDrawData.m_FreeChance > 0)
		{
			DoDraw(LuckDrawType.Once);
		}
		else
		{
			string content = SystemTips.GetTipsContent("LuckDraw_DoDraw", new string[] { string.Empty, LuckDrawData.m_CardCount.ToString(), m_CardName });
			TipsBoxControl.ShowYesNoTipsBox(content, new TipsBoxControl.CallBKWithData(DoDraw), LuckDrawType.Once);
		}

        //发送任务事件
        Messenger<ushort>.Broadcast("QuestFunction", (ushort)6, MessengerMode.DONT_REQUIRE_LISTENER);
	}

    /// <summary>
    /// While a free chance exists, the ten-draw button is hidden by SetLuckDrawInfo and
    /// OnFinishDraw, so a click here only logs a warning.
    /// </summary>
    void OnClickStartBtnTen()
    {
        if (LuckDrawData.m_FreeChance > 0)
        {
            Debug.LogWarning("There still has free chance.");
        }
        else
        {
            // The shown cost is ten single costs: with m_CardCount 3 the prompt shows 30.
            string content = SystemTips.GetTipsContent("LuckDraw_DoDraw", new string[] { string.Empty, (LuckDrawData.m_CardCount * 10).ToString(), m_CardName });
            TipsBoxControl.ShowYesNoTipsBox(content, new TipsBoxControl.CallBKWithData(DoDraw), LuckDrawType.Tenth);
        }

        //发送任务事件
        Messenger<ushort>.Broadcast("QuestFunction", (ushort)8, MessengerMode.DONT_REQUIRE_LISTENER);
    }

    /// <summary>
    /// typeCount arrives boxed from the tips box callback. It is unboxed to int, which works for a
    /// boxed enum, and that integer is sent as m_LuckCounts.
    /// </summary>
    void DoDraw(object typeCount)
    {
        LuckDrawType type = (LuckDrawType)(int)typeCount;
        MainLogic.SendMsg(new GameMsg_C2S_DoLuckDraw()
        {
            m_CurVersion = LuckDrawData.m_LuckDrawVersion,
            m_LuckCounts = (short)(int)typeCount,
        });
        m_CurDrawType = type;
        // The wait also ends on MSG_S2C_SyncLuckDrawRes, which OnShowLuckDrawInfo handles while
        // m_CurDrawType still names this draw.
        MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_DoLuckDrawSuc,
            GameMsgType.MSG_S2C_DoLuckDrawFail,
            GameMsgType.MSG_S2C_SyncLuckDrawRes);
    }
    /// <summary>
    /// The blocking collider stays active until OnFinishDraw, and the button for the running mode
    /// is disabled. A single draw needs at least one reward, because its target slot comes from
    /// rewardList[0].
    /// </summary>
    void OnStartDraw(List<RewardItem> rewardList, LuckDrawType drawType)
    {
        m_StartBlocking.gameObject.SetActive(true);
        if (drawType == LuckDrawType.Once)
        {
            m_StartBtn.isEnabled = false;
            // The reward list is passed through as the spring's callback parameter and comes back
            // as paramData in OnFinishDraw.
            m_LuckDrawSpring.StartLuckDraw(m_LastDrawIndex,
                rewardList[0].m_RewardIndex,
                m_IsFree,
                new LuckDrawUI_Spring.OnFinished(OnFinishDraw),
                rewardList);
        }
        else if (drawType == LuckDrawType.Tenth)
        {
            m_StartBtnTen.isEnabled = false;
            m_LuckDrawSpring.StartLuckDraw(new LuckDrawUI_Spring.OnFinished(OnFinishDraw),
                rewardList,
                LuckDrawType.Tenth);
        }
        else
        {
            Debug.LogError("LuckDrawError.Unknown draw type=" + drawType);
        }
    }

    /// <summary>
    /// paramData is the List&lt;RewardItem&gt; given to the spring in OnStartDraw. A null or empty
    /// list only logs an error, but the buttons are re-enabled and m_CurDrawType is reset in every
    /// case.
    /// </summary>
    void OnFinishDraw(object paramData)
    {
        m_StartBlocking.gameObject.SetActive(false);
        m_StartBtn.isEnabled = true;
        m_StartBtnTen.isEnabled = true;
        m_StartBtnTen.gameObject.SetActive(LuckDrawData.m_FreeChance <= 0 ? true : false);
        if (paramData != null)
        {
            List<RewardItem> list = (List<RewardItem>)paramData;
            int count = list.Count;
            if (count > 0)
            {
                // Only a single draw moves the wheel's resting slot; after a ten-draw the next
                // single draw starts from the older position.
                if (m_CurDrawType == LuckDrawType.Once)
                {
                    m_IsFree = (LuckDrawData.m_FreeChance > 0) ? true : false;
                    m_LastDrawIndex = list[0].m_RewardIndex;
                }
                // Once the free chances are used up, all slots lose their lock overlay.
                if (LuckDrawData.m_FreeChance <= 0)
                {
                    m_LuckDrawSpring.UnLockItem();
                }
                SetRemind();

                // Every reward in the list goes into one reward window, in server order.
                RewardWndParam param = new RewardWndParam();
                param.m_type = RewardWndType.LuckDraw;
                List<RewardItemElem> rewards = new List<RewardItemElem>();
                for (int i = 0; i < count; i++)
                {
                    rewards.Add(list[i].m_Reward);
                }
                param.m_rewards = rewards;
                UIMgr.ShowUISync(UIFlag.UI_Reward, param);
            }
            else
            {
                Debug.LogError("LuckDraw error, reward list count can not be 0.");
            }
        }
        else
        {
            Debug.LogError("LuckDraw error, reward list can not be null.");
        }
        m_CurDrawType = LuckDrawType.None;
    }

	/// <summary>
	/// Handles both the first data sync and a sync sent in place of a draw result; with no draw in
	/// flight it sets the wheel up as an opening does.
	/// </summary>
	void OnShowLuckDrawInfo(GameMsgBase msg)
	{
		SetLuckDrawInfo(m_CurDrawType == LuckDrawType.None ? LuckDrawType.Once : m_CurDrawType);
	}

	void OnShowLuckExchangeInfo(GameMsgBase msg)
	{
		SetLuckExchangeInfo();
	}
    
	/// <summary>
	/// The draw type comes from m_CurDrawType, set by DoDraw when the request was sent.
	/// </summary>
	void OnGetLuckDrawRewardSuc(GameMsgBase msg)
	{
		GameMsg_S2C_DoLuckDrawSuc successMsg = (GameMsg_S2C_DoLuckDrawSuc)msg;
		OnStartDraw(successMsg.m_listRewardItems, m_CurDrawType);
	}

	void OnGetLuckDrawRewardFail(GameMsgBase msg)
	{
		GameMsg_S2C_DoLuckDrawFail failMsg = (GameMsg_S2C_DoLuckDrawFail)msg;
		string content = string.Empty;
		// Error type 1 offers a Buy button that opens the mall cart for the draw card. Other types
		// show an OK box whose tip key is built from the error number.
		if (failMsg.m_ErrorType == 1)
		{
			content = SystemTips.GetTipsContent("LuckDraw_Error_" + failMsg.m_ErrorType, new string[] { string.Empty, m_CardName });
			TipsBoxControl.ShowYesNoTipsBox(content, SystemTips.GetTipsContent("All_Buy"),
				new TipsBoxControl.CallBKWithData(OnGotoMallCart), (ushort)LuckDrawData.m_CardId);
		}
		else
		{
			content = SystemTips.GetTipsContent("LuckDraw_Error_" + failMsg.m_ErrorType);
			TipsBoxControl.ShowOKTipsBox(content, null);
		}
	}

	/// <summary>
	/// Holdings have changed, so the coin labels and the exchange list, including each item's
	/// affordability, are redrawn.
	/// </summary>
	void OnGetExchangeRewardSuc(GameMsgBase msg)
	{
		SetRemind();
		m_LuckDrawExchange.RefreshExchangeInfo();
		string content = SystemTips.GetTipsContent("LuckDraw_ExchangeSuc");
		TipsBoxControl.ShowOKTipsBox(content, null);
	}

	void OnGetExchangeRewardFail(GameMsgBase msg)
	{
		GameMsg_S2C_DoLuckExchangeFail failMsg = (GameMsg_S2C_DoLuckExchangeFail)msg;
		TipsBoxControl.ShowOKTipsBox(failMsg.m_strError, null);
	}

	/// <summary>
	/// idObj must be a boxed ushort, because unboxing needs the exact type; OnGetLuckDrawRewardFail
	/// boxes (ushort)LuckDrawData.m_CardId.
	/// </summary>
	void OnGotoMallCart(object idObj)
	{
		ushort itemId = (ushort)idObj;
		CartControl.CartType cartType = CartControl.CartType.LuckyDraw;
		List<ushort> cardId = new List<ushort>();
		cardId.Add(itemId);
		CartControl.CallMallCart(cartType, cardId);
	}

	#endregion
}

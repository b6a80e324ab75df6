/*
 * Handles voting for one player with vote cards. ShowVote stores the player and fills in the name
 * and a tip naming the card item. Confirm parses the count, requires it to be positive and no more
 * than the cards held, and asks a yes/no question. On yes, the vote message is sent with the
 * stored count and the dialog closes. When there are too few cards, the dialog offers a purchase
 * that opens the mall cart with the card's item id.
 */
using UnityEngine;
using System.Collections.Generic;

public class LiveRoomVoteUI_Ctrl : MonoBehaviour 
{
	[SerializeField]
	UILabel m_VoteCount;
	[SerializeField]
	UILabel m_VoteRoleName;
	[SerializeField]
	UILabel m_Tips;

	RoomPlayer m_VotePlayer;

	/// <summary>
	/// Count confirmed on the confirm click, kept for OnVoteCallBack because the yes callback
	/// receives no arguments.
	/// </summary>
	int m_VoteNum;

	void Start () {
	
	}

	public void ShowVote(RoomPlayer player)
	{
		m_VotePlayer = player;
		m_VoteRoleName.text = player.RoleName;
		string itemName = string.Empty;
		CItemInfo cardItemInfo = StaticData.ItemDataMgr.GetByID(StaticData.SysMgr.m_VoteCard);
		if (cardItemInfo != null)
		{
			itemName = cardItemInfo.m_strName;
		}			
		m_Tips.text = SystemTips.GetTipsContent("LiveRoom_VoteInputTip", "",itemName);
	}

	void OnClickBackBtn()
	{
		CloseVoteUI();
	}

	void CloseVoteUI()
	{
		gameObject.SetActive(false);
		// Clearing the player makes a later confirm do nothing until ShowVote runs again.
		m_VotePlayer = null;
		m_VoteCount.text = string.Empty;
		m_VoteNum = 0;
	}

	void OnClickSureBtn()
	{
		if (m_VotePlayer != null)
		{
			int num = 0;
			if (int.TryParse(m_VoteCount.text, out num))
			{
				uint haveCard = NewPlayer.MainPlayer.RoleItem.GetItemTotalCount(StaticData.SysMgr.m_VoteCard);
				// Zero and negative counts are rejected before the count is cast to uint when
				// sent.
				if (num > 0)
				{
					// num is known to be positive here, so comparing it with the unsigned card
					// count needs no sign check.
					if (haveCard >= num)
					{
						m_VoteNum = num;
						TipsBoxControl.ShowYesNoTipsBox(SystemTips.GetTipsContent("LiveRoom_InvoteTips", "", num.ToString(), m_VotePlayer.RoleName), OnVoteCallBack, null);
					}
					else
					{
						CItemInfo cardItemInfo = StaticData.ItemDataMgr.GetByID(StaticData.SysMgr.m_VoteCard);
						string tips = SystemTips.GetTipsContent("LiveRoom_NoInvoteCard");
                        // The card id is passed as the callback's state object and handed to
                        // OnGotoMallCart.
                        TipsBoxControl.ShowYesNoTipsBox(tips, SystemTips.GetTipsContent("All_Buy"), OnGotoMallCart, StaticData.SysMgr.m_VoteCard, null, null);
					}
				}
				else
				{
					TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("LiveRoom_VoteInputInValidID"), null);
				}
			}
			else
			{
                TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("LiveRoom_InputInValidID"), null);
			}
		}
	}

    void OnGotoMallCart(object idObj)
    {
        // Unboxing needs the object to be a boxed ushort; any other boxed type throws
        // InvalidCastException.
        ushort itemId = (ushort)idObj;
        CartControl.CartType cardType = CartControl.CartType.MALL_SCHOOL;
        List<ushort> items = new List<ushort>();
        items.Add(itemId);
        CartControl.CallMallCart(cardType, items);
    }

	void OnVoteCallBack()
	{
		// Sends the count stored at confirm time, cast to unsigned, and then resets the dialog.
		MainLogic.SendMsg(new GameMsg_C2S_Vote()
		                  {
            m_RoleID = m_VotePlayer.RoleID,
            m_VoteNum = (uint)m_VoteNum
		});
		CloseVoteUI();
	}

	void OnClickScanRoleInfo()
	{
		// Viewing the card needs a stored player, so the button does nothing after the dialog has
		// closed.
		if (m_VotePlayer != null)
		{
			MainLogic.RequestViewInfocard(m_VotePlayer.RoleID);
		}
	}
}

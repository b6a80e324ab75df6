/*
 * Displays one day of the newcomer sign-in rewards: goods slots from mGlobItems, a day title, and
 * either a claim button or a claimed label chosen from the reward state. SetItem is a coroutine
 * that fills the slots over several frames. OnClickGetReward then sends a claim request for the
 * stored info, and when the day is being claimed again it first asks the player to confirm a gold
 * cost.
 */
using System.Collections;
using UnityEngine;

public class FresherRewardItem : MonoBehaviour
{
    #region 实例变量
    [SerializeField]
    private GlobUI_GoodsItem[] mGlobItems;
    [SerializeField]
    private UILabel m_LabelDay = null;

    [SerializeField]
    private UILabel m_LabelGetReward = null;

    [SerializeField]
    private UIImageButton m_ImageBtnGetReward = null;

    [SerializeField]
    private UILabel m_LabelBtn = null;

    [SerializeField]
    private GameObject m_Effect = null;
    #endregion
    #region 静态变量

    /// <summary>
    /// The reward last shown by SetItem, read later by the click handlers.
    /// </summary>
    FresherRewardInfo m_Info;
    #endregion
    #region 实例方法
    public IEnumerator SetItem(FresherRewardInfo info)
    {
        m_Info = info;
        int itemCount = 0;
        m_Effect.SetActive(false);

        for (int i = 0; i < info.m_ListItem.Count; i++)
        {
            if (info.m_ListItem[i].m_nItemID > 0)
            {
                mGlobItems[i].gameObject.SetActive(true);
                // The slot's own coroutine is stepped by hand with MoveNext, yielding one frame
                // per step, so this item finishes only after the slot has loaded.
                IEnumerator itor = mGlobItems[i].InitGlobItem(info.m_ListItem[i].m_nItemID, info.m_ListItem[i].m_nCount, info.m_ListItem[i].m_nMatune);
                while (itor.MoveNext() == true)
                {
                    yield return null;
                }
                itemCount++;
            }
        }
        // Money takes the next free slot after the items. With two items, money and four slots,
        // slots 0 and 1 hold items, slot 2 holds money and slot 3 is hidden.
        if (info.mMoney > 0 && itemCount < mGlobItems.Length)
        {
            mGlobItems[itemCount].InitMoney(info.mMoney);
            itemCount++;
        }
        while (itemCount < mGlobItems.Length)
        {
            mGlobItems[itemCount].gameObject.SetActive(false);
            itemCount++;
        }

        m_LabelDay.text = SystemTips.GetTipsContent("SevenDay_Day", new string[] { string.Empty, info.m_nID.ToString() });

        // ID 0 marks the all-sign entry, which shows its own title and neither the claim label nor
        // the button.
        if (info.m_nID == 0)
        {
            m_LabelDay.text = SystemTips.GetTipsContent("SevenDay_AllSign", new string[] { string.Empty, info.m_nID.ToString() }); 
            m_LabelGetReward.gameObject.SetActive(false);
            m_ImageBtnGetReward.gameObject.SetActive(false);
        }
        else if (info.m_bState == FresherRewardState.CannotReceive)
        {
            m_LabelGetReward.gameObject.SetActive(true);
            m_LabelBtn.text = SystemTips.GetTipsContent("SevenDay_UnReceived");
            m_ImageBtnGetReward.gameObject.SetActive(true);
            m_ImageBtnGetReward.isEnabled = false;
        }
        else if (info.m_bState == FresherRewardState.ReceiveAgain)
        {
            m_LabelGetReward.gameObject.SetActive(false);
            m_ImageBtnGetReward.gameObject.SetActive(true);
            m_ImageBtnGetReward.isEnabled = true;
            m_LabelBtn.text = SystemTips.GetTipsContent("SevenDay_ReceiveAgain");
        }
        else if (info.m_bState == FresherRewardState.UnReceived)
        {
            m_LabelGetReward.gameObject.SetActive(false);
            m_ImageBtnGetReward.gameObject.SetActive(true);
            m_ImageBtnGetReward.isEnabled = true;
            m_LabelBtn.text = SystemTips.GetTipsContent("SevenDay_UnReceived");
            m_Effect.SetActive(true);
        }
        else if (info.m_bState == FresherRewardState.Received)
        {
            m_ImageBtnGetReward.gameObject.SetActive(false);
            m_LabelGetReward.gameObject.SetActive(true);
            m_LabelGetReward.text = SystemTips.GetTipsContent("SevenDay_HasGetReward");
 
        }
    }
    #endregion

    #region 事件处理函数
    /// <summary>
    /// A re-claim first compares the player's money with the re-claim cost. Too little shows a
    /// notice; enough shows a yes/no box that takes RequestGetRewardMsg as its callback. With no
    /// main player nothing happens, and any other state sends the request at once.
    /// </summary>
    private void OnClickGetReward()
    {
          if (m_Info.m_bState == FresherRewardState.ReceiveAgain)
        {
            if (NewPlayer.MainPlayer != null)
            {
                if (NewPlayer.MainPlayer.RoleAttr.Money < AllActivityData.m_FresherRewardDataInfo.m_nRecvAgainMoney)
                {
                    TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("SevenDay_LessMoney"));
                }else
                {
                    TipsBoxControl.ShowYesNoTipsBox(SystemTips.GetTipsContent("SevenDay_SpendGlodsTips", new string[] { string.Empty, AllActivityData.m_FresherRewardDataInfo.m_nRecvAgainMoney.ToString()}), RequestGetRewardMsg);
                }
            }
        }else
          {
              RequestGetRewardMsg();
          }
    }
    private void RequestGetRewardMsg()
    {
        // After sending, waiting begins for either the success or the failure reply.
        MainLogic.SendMsg(new GameMsg_C2S_GetFresherReward() {m_nID = m_Info.m_nID}); 
        MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_GetFresherRewardSuc, GameMsgType.MSG_S2C_GetFresherRewardFail);

    }
    #endregion
}

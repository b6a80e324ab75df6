/*
 * Lets the player pick help props and, for boss stages, a friend before requesting stage entry.
 * OnShowWnd opens the prop list when LanternData has help props, otherwise the friend list for a
 * boss stage; the child lists report choices back through UsePropItem/DisUsePropItem and
 * ChooseFriend/UnChooseFriend. OnClickStartBtn sends the stage index, chosen prop ids and friend
 * id, then shows m_StartWaitBlock until a reply. If the friend refuses, a yes/no tip offers to
 * enter again without a friend.
 */
using System.Collections.Generic;
using UnityEngine;

public class LanternPropUI_Control : UIWnd
{
    [SerializeField]
    private LanternProp_PropList m_PropList;
    [SerializeField]
    private LanternProp_FriendList m_FriendList;
    [SerializeField]
    private GameObject m_StartWaitBlock;

    /// <summary>
    /// Role id of the chosen friend; 0 means none.
    /// </summary>
    private uint m_ChoosedFriend = 0;
    /// <summary>
    /// Chosen prop ids, kept unique in the order chosen.
    /// </summary>
    private List<ushort> m_ChoosedPropList = new List<ushort>();

    public override void OnShowWnd(WndData wndData)
    {
        // Only the prop choices are cleared on show; the friend choice is kept.
        m_ChoosedPropList.Clear();
        if (LanternData.m_StageHelpPropList.Count > 0)
        {
            StartCoroutine(m_PropList.InitPropList());
            m_FriendList.gameObject.SetActive(false);
        }
        else if (LanternData.m_CurStageInfo.m_IsBossStage)
        {
            m_FriendList.gameObject.SetActive(true);
            m_FriendList.InitFriendList();
        }

        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        base.OnHideWnd();
    }

    // Use this for initialization
    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EnterStageFail, OnEnterStageFail);
    }

    public void UsePropItem(ushort itemid)
    {
        if (m_ChoosedPropList != null && !m_ChoosedPropList.Contains(itemid))
        {
            m_ChoosedPropList.Add(itemid);
        }
    }

    public void DisUsePropItem(ushort itemid)
    {
        if (m_ChoosedPropList != null && m_ChoosedPropList.Contains(itemid))
        {
            m_ChoosedPropList.Remove(itemid);
        }
    }

    public void ChooseFriend(uint roleid)
    {
        m_ChoosedFriend = roleid;
    }

    public void UnChooseFriend(uint roleid)
    {
        // Only the current choice is cleared, so unchecking an older friend after another was
        // picked keeps the new pick.
        if (m_ChoosedFriend == roleid)
        {
            m_ChoosedFriend = 0;
        }
    }

    void OnClickCloseBtn()
    {
        m_ChoosedPropList.Clear();
        m_ChoosedFriend = 0;

        UIMgr.HideUI(UIID);
    }

    void OnClickNextBtn()
    {
        if (LanternData.m_CurStageInfo.m_IsBossStage)
        {
            m_FriendList.gameObject.SetActive(true);
            m_FriendList.InitFriendList();
        }
        else
        {
            OnClickStartBtn();
        }
    }

    void OnClickPreviousBtn()
    {
        // With props, Previous returns from the friend list to the prop list and drops the friend;
        // without props it closes the window.
        if (LanternData.m_StageHelpPropList.Count > 0)
        {
            m_ChoosedFriend = 0;
            m_FriendList.gameObject.SetActive(false);
        }
        else
        {
            OnClickCloseBtn();
        }
    }

    void OnClickStartBtn()
    {
        // The room is destroyed before the entry request goes out.
        RoomData.DestroyRoom();

        GameMsg_C2S_RequestEnterStage enterMsg = new GameMsg_C2S_RequestEnterStage();
        enterMsg.m_StageIndex = LanternData.m_ChoosedStage;
        enterMsg.m_PropItemList = m_ChoosedPropList;
        enterMsg.m_FriendId = m_ChoosedFriend;
        MainLogic.SendMsg(enterMsg);

        m_StartWaitBlock.SetActive(true);
    }

    void GoToStage()
    {
        m_ChoosedFriend = 0;
        OnClickStartBtn();
    }

    void OnEnterStageFail(GameMsgBase msg)
    {
        GameMsg_S2C_EnterStageFail failMsg = (GameMsg_S2C_EnterStageFail)msg;
        // The wait block is hidden on every failure; only an invite refusal gets the retry prompt.
        m_StartWaitBlock.SetActive(false);

        if (failMsg.m_ErrorType == (int)EnterStageError.Error_InviteRefuse)
        {
            string tips = SystemTips.GetTipsContent("LanternStage_FriendRefuse");
            // Confirming calls GoToStage, which clears the friend and resends the request.
            TipsBoxControl.ShowYesNoTipsBox(tips, GoToStage);
        }
    }
}

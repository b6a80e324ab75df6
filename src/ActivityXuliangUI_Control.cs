/*
 * Drives a festival activity window. On show it asks the server for each block of activity data it
 * does not yet hold. A coroutine then waits frame by frame until all four blocks report
 * serialized, fills the free gift slots, the wish panel and a photo texture, and sets ReadyShow.
 * Handlers registered in Start react to gift, wish, studio and encounter replies by showing reward
 * windows or tip boxes and refreshing the affected panel. Button handlers send requests such as
 * claiming a gift, wishing, creating a studio or joining a match, and read the same static
 * activity data.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ActivityXuliangUI_Control : UIWnd
{
    [SerializeField]
    private UILabel m_WishCountLabel;
    [SerializeField]
    private UIImageButton m_WishButton;
    [SerializeField]
    private FestivalUI_WishItemList m_WishItemList;
    [SerializeField]
    private UITexture m_PhotoTexture;
    [SerializeField]
    private FestivalUI_FreeGiftType[] m_GiftGroup;
    

    [SerializeField]
    private UI_EncounterMatch_Ctrl m_EncounterMatch;

    /// <summary>
    /// Name of the loading texture; SetAllInfo loads it under this name and OnHideWnd releases it
    /// under the same name, so both must stay in step.
    /// </summary>
    private string mPhotoName = "xuliang";

	
	void Start () 
    {
        // net

        NetObserver.AddNetMsgProcessor(GameMsgType.ID_S2C_GetFestivalGiftSuc, OnGetGiftSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.ID_S2C_GetFestivalGiftFail, OnGetGiftFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.ID_S2C_FestivalWishSuc, OnWishSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.ID_S2C_FestivalWishFail, OnWishFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.ID_S2C_CreateStudioFail, OnStudioCreateFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.ID_S2C_TryEnterMyStudioFail, OnTryEnterMyStudioFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.ID_S2C_RequestEncounterMatchSuc, OnEncounterMatchSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.ID_S2C_RequestEncounterMatchFail, OnEncounterMatchFail);
    }

    public override void OnShowWnd(WndData wndData)
    {
        // Requests go out first so the coroutine started next has data to wait for; SetAllInfo
        // keeps polling the serialize flags until those replies arrive.
        RequestFestivalAcitivity();
        StartCoroutine(SetAllInfo());
    }

    public override void OnHideWnd()
    {
        // Clears the texture reference first, then releases the loaded texture by the same name
        // used to load it.
        if (m_PhotoTexture != null)
        {
            m_PhotoTexture.mainTexture = null;
            ExtraLoader.ReleaseLoadingTexture(mPhotoName);
        }

        base.OnHideWnd();
    }

    void RequestFestivalAcitivity()
    {
        // A request is sent only for a data block whose m_HasSerialize flag is still false, so
        // reopening the window after the data arrived sends nothing.
        if (!AllActivityData.m_FreeGiftInfo.m_HasSerialize)
        {
            var msg = new GameMsg_C2S_GetFestivalFreeGiftInfo();
            MainLogic.SendMsg(msg);
        }

        if (!AllActivityData.m_WishInfo.m_HasSerialize)
        {
            var msg = new GameMsg_C2S_GetFestivalWishInfo();
            MainLogic.SendMsg(msg);
        }

        if (!AllActivityData.m_BlessInfo.m_HasSerialize)
        {
            var msg = new GameMsg_C2S_GetFestivalBlessInfo();
            MainLogic.SendMsg(msg);
        }

        if (!ActivityExtraData.m_HasSerialize)
        {
            var msg = new GameMsg_C2S_GetExtraActivityInfo();
            MainLogic.SendMsg(msg);
        }
    }

    void OnGetGiftSuc(GameMsgBase msg)
    {
        var receive = (GameMsg_S2C_GetFestivalGiftSuc)msg;
        // Shows the reward window built from the reply's money and item list, then redraws the
        // gift slots from AllActivityData.
        RewardWndParam para = new RewardWndParam();
        para.m_type = RewardWndType.FestivalFreeGift;
        para.m_str = string.Empty;
        para.m_money = receive.m_GiftMoney;
        para.m_rewards = receive.m_GiftList;

        UIMgr.ShowUISync(UIFlag.UI_Reward, para);
        SetFreeGiftInfo();
    }

    void OnGetGiftFail(GameMsgBase msg)
    {
        var receive = (GameMsg_S2C_GetFestivalGiftFail)msg;
        // The tip key is built from the error value, e.g. error 2 looks up
        // Festival_FreeGift_Error_2.
        string str = SystemTips.GetTipsContent("Festival_FreeGift_Error_" + receive.m_ErrorType.ToString());
        TipsBoxControl.ShowOKTipsBox(str);
    }

    void OnWishSuc(GameMsgBase msg)
    {
        var receive = (GameMsg_S2C_FestivalWishSuc)msg;
        // Starts the wish panel refresh before showing the reward window; the refresh advances one
        // step per frame under StartCoroutine.
        StartCoroutine(SetWishInfo());

        RewardWndParam para = new RewardWndParam();
        para.m_type = RewardWndType.FestivalWish;
        para.m_str = string.Empty;
        para.m_money = receive.m_GiftMoney;
        para.m_rewards = receive.m_GiftList;

        UIMgr.ShowUISync(UIFlag.UI_Reward, para);
    }

    void OnWishFail(GameMsgBase msg)
    {
        var receive = (GameMsg_S2C_FestivalWishFail)msg;
        string str = SystemTips.GetTipsContent("Festival_Wish_Error_" + receive.m_ErrorType.ToString());
        // Only error type 3 offers a Buy button; the item id is boxed as a ushort and handed back
        // to OnGotoMallCart, which unboxes it with the same type.
        if (receive.m_ErrorType == 3)
        {
            TipsBoxControl.ShowYesNoTipsBox(str, SystemTips.GetTipsContent("All_Buy"), OnGotoMallCart, (ushort)31024);
        }
        else
        {
            TipsBoxControl.ShowOKTipsBox(str);
        }
    }

    void OnStudioCreateFail(GameMsgBase msg)
    {
        GameMsg_S2C_CreateStudioFail data = msg as GameMsg_S2C_CreateStudioFail;
        // The error value is cast to CreateStudioError so the key uses the enum member's name; a
        // value with no named member yields its number instead.
        CreateStudioError error = (CreateStudioError)data.m_ErrorType;
        string key = "Studio_CreateFail_" + error.ToString();
        TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(key));
    }

    void OnTryEnterMyStudioFail(GameMsgBase msg)
    {
        GameMsg_S2C_TryEnterMyStudioFail data = msg as GameMsg_S2C_TryEnterMyStudioFail;
        TryEnterMyStudioError error = (TryEnterMyStudioError)data.m_ErrorType;
        string key = "Stuido_EnterRoomError_" + error.ToString();
        TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(key));
    }

    void OnGotoMallCart(object idObj)
    {
        // idObj must be a boxed ushort, since unboxing any other type throws InvalidCastException;
        // both callers pass (ushort) values.
        ushort itemId = (ushort)idObj;
        CartControl.CartType cartType = CartControl.CartType.Default;
        List<ushort> m_CartItem = new List<ushort>();
        m_CartItem.Add(itemId);
        CartControl.CallMallCart(cartType, m_CartItem);
    }

    /// <summary>
    /// Nested enumerators are advanced by hand with MoveNext and each step yields one frame, so the
    /// whole setup runs inside this single coroutine.
    /// </summary>
    IEnumerator SetAllInfo()
    {
        // Hides the encounter panel every time the window opens; OnGotoEncounterClickEvent is what
        // shows it again.
        if (m_EncounterMatch != null)
            m_EncounterMatch.gameObject.SetActive(false);

        // Polls once per frame; if any of the four replies never arrives, the loop never ends and
        // ReadyShow stays false.
        while (!AllActivityData.m_FreeGiftInfo.m_HasSerialize
            || !AllActivityData.m_WishInfo.m_HasSerialize
            || !AllActivityData.m_BlessInfo.m_HasSerialize
            || !ActivityExtraData.m_HasSerialize)
        {
            yield return null;
        }

        SetFreeGiftInfo();
        var itor = SetWishInfo();
        while (itor.MoveNext())
        {
            yield return null;
        }
        itor = InitPhotoTexture(mPhotoName);
        while (itor.MoveNext())
        {
            yield return null;
        }

        // ReadyShow was already set at the end of InitPhotoTexture; this sets it again once every
        // step has finished.
        ReadyShow = true;
    }

    void SetFreeGiftInfo()
    {
        // Hides every slot first so slots left over from a previous, longer list do not stay
        // visible.
        foreach(var gift in m_GiftGroup)
        {
            gift.gameObject.SetActive(false);
        }

        if (AllActivityData.m_FreeGiftInfo.m_ActivityOpen)
        {
            // Slot i shows the i-th entry of m_FreeGiftIndex, so m_GiftGroup needs at least as
            // many elements as that list; with the activity closed all slots stay hidden.
            for (int i = 0; i < AllActivityData.m_FreeGiftInfo.m_FreeGiftIndex.Count; i++)
            {
                m_GiftGroup[i].gameObject.SetActive(true);
                m_GiftGroup[i].SetFreeGift(AllActivityData.m_FreeGiftInfo.m_FreeGiftIndex[i]);
            }
        }
    }

    IEnumerator SetWishInfo()
    {
        // 许愿
        if (AllActivityData.m_WishInfo.m_ActivityOpen)
        {
            // The label is formatted from an argument array whose first entry is empty and whose
            // second is the remaining wish count.
            m_WishCountLabel.text = SystemTips.GetTipsContent("Festival_WishCount", new string[] { string.Empty, AllActivityData.m_WishInfo.m_WishCount.ToString() });
            // Wishing is possible only while the activity is open and at least one wish remains; a
            // count of 0 greys out the button.
            if (AllActivityData.m_WishInfo.m_WishCount > 0)
            {
                m_WishButton.isEnabled = true;
            }
            else
            {
                m_WishButton.isEnabled = false;
            }
            // InitItemList is driven by hand so its frames are yielded through this coroutine and
            // a caller can wait for it to finish.
            var itor = m_WishItemList.InitItemList(AllActivityData.m_WishInfo.m_WishItemList, AllActivityData.m_WishInfo.m_WishMoney, AllActivityData.m_WishInfo.m_MysteriousGift);
            while(itor.MoveNext())
            {
                yield return null;
            }
        }
        else
        {
            m_WishButton.isEnabled = false;
        }
    }

    IEnumerator InitPhotoTexture(string photoName)
    {
        // Loads the texture by name, waiting a frame per step, then fetches it; if nothing was
        // loaded, the previous mainTexture is left in place.
        var itor = ExtraLoader.LoadLoadingTexture(photoName);
        while (itor.MoveNext())
        {
            yield return null;
        }

        Texture tex = ExtraLoader.GetLoadingTexture(photoName);
        if (tex != null)
        {
            m_PhotoTexture.mainTexture = tex;
        }

        ReadyShow = true;
    }

    void OnClickFreeGiftBtn(GameObject go)
    {
        if (go != null)
        {
            // The clicked object must carry a FestivalUI_FreeGiftType; its FreeGiftType becomes
            // the index the server is asked to grant.
            var type = go.GetComponent<FestivalUI_FreeGiftType>();
            if (type != null)
            {
                var gift = new GameMsg_C2S_GetFestivalGift
                {
                    m_Index = type.FreeGiftType
                };
                MainLogic.SendMsg(gift);
            }
        }
    }

    void OnCloseClickEvent()
    {
        UIMgr.HideUI(UIID);
    }

    void OnWishClickEvent()
    {
        // Asks for confirmation, showing the player's m_WishCard value, and sends the wish request
        // only on Yes.
        string str = SystemTips.GetTipsContent("Festival_WishCard", new string[] { string.Empty, AllActivityData.m_WishInfo.m_WishCard.ToString() });
        TipsBoxControl.ShowYesNoTipsBox(str, DoWish);
    }

    void DoWish()
    {
        var receive = new GameMsg_C2S_FestivalWish();
        MainLogic.SendMsg(receive);
    }

    void OnGOtoStudioClickEvent()
    {
        // Checks in order the level required by studio theme 4, then whether items are needed,
        // then whether the player holds enough of item type 31020.
        CStudioThemeInfo theInfo = StaticData.StudioInfoMgr.GetThemeInfoByID(4);
        // A missing theme leaves requireLevel at 0, so the level check passes.
        int requireLevel = 0;
        if (theInfo != null)
        {
            requireLevel = theInfo.m_RequiredLevel;
        }

        if (NewPlayer.MainPlayer.RoleAttr.Level < requireLevel)
        {
            string str = SystemTips.GetTipsContent("Studio_LevelLow", new string[] { string.Empty, requireLevel.ToString() });
            TipsBoxControl.ShowOKTipsBox(str);
        }
        else
        {
            if (theInfo.m_nRequiredItemCount == 0)
            {
                OnYesCallBack();
            }
            else
            {
                CItemBase item = NewPlayer.MainPlayer.RoleItem.GetItemByType(31020);
                ushort count = theInfo.m_nRequiredItemCount;
                // Example: with m_nRequiredItemCount 2, holding 2 or more shows the confirm box;
                // holding 1 or none shows a buy prompt for the item instead.
                if (item != null && item.Count >= count)
                {
                    string str = SystemTips.GetTipsContent("Studio_CreateTips", new string[] { string.Empty, theInfo.m_nRequiredItemCount.ToString() });
                    TipsBoxControl.ShowYesNoTipsBox(str, OnYesCallBack);
                }
                else
                {
                    // The item name falls back to an empty string when the item table has no
                    // entry.
                    string cardName = string.Empty;
                    CItemInfo info = StaticData.ItemDataMgr.GetByID(31020);
                    if (info != null)
                    {
                        cardName = info.m_strName;
                    }
                    string str = SystemTips.GetTipsContent("Signin_NoReSignCard", new string[] { string.Empty, cardName });
                    TipsBoxControl.ShowYesNoTipsBox(str, SystemTips.GetTipsContent("All_Buy"), OnGotoMallCart, (ushort)31020);
                }
            }
        }
    }

    void OnYesCallBack()
    {
        // Requests studio type 4, the same theme whose requirements were checked above; a failure
        // reply is handled by OnStudioCreateFail.
        var msg = new GameMsg_C2S_CreateStudio();
        msg.m_nStudioType = 4;
        MainLogic.SendMsg(msg);
    }

    void OnGotoGameClickEvent()
    {
        // Asks the current scene to run its OnHallClick handler if it has one; when there is no
        // current scene the window stays open.
        CSceneBehaviour curScene = CSceneBehaviour.Current;
        if (curScene != null)
        {
            curScene.gameObject.SendMessage("OnHallClick", SendMessageOptions.DontRequireReceiver);
            UIMgr.HideUI(UIID);
        }
    }

    void OnFindHimClickEvent()
    {
        // Requests a new amusement room with the localized default name, title id 1 and the scene
        // id received with the extra activity data.
        var msg = new GameMsg_C2S_AmuseApplyMatch();
        msg.m_bCreate = true;
        msg.m_strRoomName = SystemTips.GetTipsContent("CreateRoom_DefaultName");
        msg.m_intTitleID = 1;
        msg.m_intSceneID = ActivityExtraData.m_AmuseSceneID;

        MainLogic.SendMsg(msg);
    }

    void OnGotoEncounterClickEvent()
    {
        if (m_EncounterMatch != null)
        {
            m_EncounterMatch.ShowUI();
        }
    }

    void OnEncounterMatchSuc(GameMsgBase msg)
    {
        // Only forwards success to the encounter panel; nothing is shown here.
        if (m_EncounterMatch != null)
        {
            m_EncounterMatch.OnMatchSuc();
        }
    }

    void OnEncounterMatchFail(GameMsgBase msg)
    {
        // The server supplies the tip key itself as m_strError; the encounter panel learns of the
        // failure only after the player closes the tip.
        GameMsg_S2C_RequestEncounterMatchFail data = msg as GameMsg_S2C_RequestEncounterMatchFail;
        TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(data.m_strError),
            OnMatchFailCallBk);
    }

    void OnMatchFailCallBk()
    {
        if (m_EncounterMatch != null)
        {
            m_EncounterMatch.OnMatchFail();
        }
    }
}

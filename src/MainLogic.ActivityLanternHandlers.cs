/*
 * Handles server replies for several features (heartbeat friend requests, UC VIP rewards, newcomer
 * quests, compensation, time eggs, the constellation lobby, encounters, cloth groups, recharge
 * rewards, buffs, cooldowns, player settings, sharing and the lantern instance zones). Each
 * handler casts the incoming GameMsgBase to its concrete message type and copies its fields into a
 * static data holder. Where the player should react, it then opens a window, shows a tip box or
 * queues a message box. Scene changes run as coroutines on MainGame.maingame: show the switching
 * overlay, destroy all UI, clear cached animations, load a stage scene, attach a scene component,
 * open the feature's window, then hide the overlay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class MainLogic : NetMonoBehaviour
{
    private void OnHeartBeatMakeFriend(GameMsgBase msg)
    {
        GameMsg_S2C_HeartBeatMakeFriend heartMsg = (GameMsg_S2C_HeartBeatMakeFriend)msg;
        // The invitation is queued rather than shown at once; the partner name is the message
        // box's text and heartData is the window parameter.
        HeartBeatMakeFriendData heartData = new HeartBeatMakeFriendData();
        heartData.m_FriendID = heartMsg.m_PartnerID;
        heartData.m_FriendName = heartMsg.m_PartnerName;
        heartData.m_FriendSex = heartMsg.m_PartnerSex;
        heartData.m_IsVip = heartMsg.m_PartnerIsVIP;
        heartData.m_VipLev = heartMsg.m_PartnerVIPLev;
        MsgBoxData.AddMsg(MsgBoxInfoType.Message, UIFlag.UI_HeartBeatMakeFriend, heartData, heartMsg.m_PartnerName);
    }
    private void OnGetUCVIPStateSuc(GameMsgBase msg)
    {
        GameMsg_S2C_UCVIPStateSuc ucvipMsg = msg as GameMsg_S2C_UCVIPStateSuc;

        // The VIP state is stored before the reward window opens, and the window is given a null
        // parameter.
        UCVIPData.getInstance().Serialize(ucvipMsg.ucvipMsgs);
        UIMgr.ShowUISync(UIFlag.UI_UCVIPReward, null);
    }
    private void OnGetUCVIPStateFail(GameMsgBase msg)
    {
        GameMsg_S2C_UCVIPStateFail ucvipMsg = msg as GameMsg_S2C_UCVIPStateFail;
        // The server's error key is turned into display text through SystemTips before it is
        // shown.
        TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(ucvipMsg.errorStr), null);
    }
    private void OnGetUCVIPDetailSuc(GameMsgBase msg)
    {
        GameMsg_S2C_GetUCVIPRewardDetailSuc ucvipMsg = (GameMsg_S2C_GetUCVIPRewardDetailSuc)msg;
        List<RewardItemElem> rew = ucvipMsg.rewardItems;
        // The level pair and reward list are stored in UCVIPData and also passed to the reward
        // window below.
        UCVIPData.getInstance().RefreshVIPItem(ucvipMsg.mLevel, ucvipMsg.lowLevel, rew);

        RewardWndParam para = new RewardWndParam();
        // Both levels become strings for the window's reserved data; for example, mLevel 3 and
        // lowLevel 1 give {"3", "1"}.
        string[] ss = new string[2] { ucvipMsg.mLevel + "", ucvipMsg.lowLevel + "" };
        para.m_ReservedData = ss;
        para.m_type = RewardWndType.UCVIPReward;
        para.m_rewards = rew;
        UIMgr.ShowUISync(UIFlag.UI_Reward, para);
    }
    private void OnGetUCVIPDetailFail(GameMsgBase msg)
    {
        GameMsg_S2C_GetUCVIPRewardDetailFail ucvipMsg = (GameMsg_S2C_GetUCVIPRewardDetailFail)msg;
        // Stops the waiting indicator before the error tip is shown; the success path does not
        // call StopWaiting here.
        MsgWaitControl.StopWaiting();
        TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(ucvipMsg.errorStr), null);
    }
    private void OnGetUCVIPExpRewardSuc(GameMsgBase msg)
    {
        GameMsg_S2C_GetUCVIPRewardSuc ucvipMsg = (GameMsg_S2C_GetUCVIPRewardSuc)msg;
        // Marks only the given level as HaveReward, then confirms with a fixed tip key instead of
        // a server string.
        UCVIPData.getInstance().RefreshVIPItem(ucvipMsg.mLevel, UCVIPRewardStatus.HaveReward);
        TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("UcVIPReward_Already"), null);
    }
    private void OnGetFresherQuest(GameMsgBase msg)
    {
        GameMsg_S2C_SendFresherQuest result = msg as GameMsg_S2C_SendFresherQuest;
        FresherQuestData.AddQuest(result);
    }
    private void OnGetFresherQuestRewardSuc(GameMsgBase msg)
    {
        GameMsg_S2C_GetFresherQuestRewardSuc result = msg as GameMsg_S2C_GetFresherQuestRewardSuc;

        // On this success message the quest's state is set to the fixed value 5, whatever state
        // the server last sent.
        FresherQuestData.SetQuestState(result.m_nQuestID, 5);
    }
    private void OnUnRewardFresherQuest(GameMsgBase msg)
    {
        GameMsg_S2C_UnRewardFresherQuest result = msg as GameMsg_S2C_UnRewardFresherQuest;

        // The completion count is updated before the state, so both come from the same server
        // message.
        FresherQuestData.UpdateQuest(result.m_nQuestID, result.nCompleteCount);
        FresherQuestData.SetQuestState(result.m_nQuestID, result.m_nQuestState);
    }
    private void OnGetRecompenstateRes(GameMsgBase msg)
    {
        GameMsg_S2C_GetRecompenstateSuc result = msg as GameMsg_S2C_GetRecompenstateSuc;
        // The open flag is cleared before the type check, so it is reset even if the message is
        // not a GameMsg_S2C_GetRecompenstateSuc.
        RecompenstateData.m_IsOpen = false;
        if (result != null)
        {
            RewardWndParam para = new RewardWndParam();
            // Title and content travel to the reward window as reserved data, in that order; money
            // and items go in their own fields.
            string[] data = new string[2] { result.m_strTitle, result.m_strContent };
            para.m_type = RewardWndType.Recompenstate;
            para.m_money = result.m_nMoney;
            para.m_rewards = result.mListReward;
            para.m_ReservedData = data;
            UIMgr.ShowUISync(UIFlag.UI_Reward, para);
        }
    }
    private void OnSyncRecompenstateData(GameMsgBase msg)
    {
        GameMsg_S2C_SyncRecompenstateData result = msg as GameMsg_S2C_SyncRecompenstateData;
        RecompenstateData.SerializeRecompenstateData(result);
    }
    private void OnGetRecompenstateFail(GameMsgBase msg)
    {
        // Only clears the open flag; no tip is shown for this failure.
        RecompenstateData.m_IsOpen = false;
    }
    private void OnChangeRoomColorSuc(GameMsgBase msg)
    {
        var agile = (GameMsg_S2C_ChangeRoomColor)msg;
        RoomData.RefreshRoomColor(agile.mRoomColor);
    }
    private void OnQueryTimeEggReward(GameMsgBase msg)
    {
        GameMsg_S2C_QueryTimeEggReward result = msg as GameMsg_S2C_QueryTimeEggReward;
        TimeEggData.LoadReward(result);
    }
    private void OnSyncRoleTimeEggInfo(GameMsgBase msg)
    {
        GameMsg_S2C_SyncRoleTimeEggInfo result = msg as GameMsg_S2C_SyncRoleTimeEggInfo;
        TimeEggData.Serialize(result);
    }
    private void OnGetConstellationMathInfoRes(GameMsgBase msg)
    {
        GameMsg_S2C_GetConstellationMatchInfoRes result = msg as GameMsg_S2C_GetConstellationMatchInfoRes;

        // Caches the open state, countdown and level requirement; the level is read again later
        // when building the "level too low" tip.
        ConstellationLobbyData.IsOpen = result.m_bIsOpen;
        ConstellationLobbyData.LeftOpenTime = result.m_nLeftOpenTime;
        ConstellationLobbyData.MinRoleLevel = result.m_nMinRoleLevel;

        // The building effect is refreshed only when the current scene object carries a WorldScene
        // component; otherwise only the cached data changes.
        if (CSceneBehaviour.Current != null)
        {
            WorldScene scene = CSceneBehaviour.Current.gameObject.GetComponent<WorldScene>();
            if (scene != null)
            {
                scene.SetConstellationBuildEffect();
            }
        }
    }
    private void OnTryEnterConstellationLobbySuc(GameMsgBase msg)
    {
        GameMsg_S2C_EnterConstellationLobbySuc result = msg as GameMsg_S2C_EnterConstellationLobbySuc;

        ConstellationLobbyData.FirstEnter = result.m_bFirstEnter;
        ConstellationLobbyData.StrFirstEnterTip = result.m_strFirstEnterTip;
        ConstellationLobbyData.NMaxUseCount = result.m_nMaxUseCount;
        ConstellationLobbyData.NLeftUseCount = result.m_nLeftUseCount;
        // The card list is cleared and refilled in place, so every holder of a reference to
        // ListCard sees the new cards.
        ConstellationLobbyData.ListCard.Clear();
        ConstellationLobbyData.ListCard.AddRange(result.m_listCard);

        // The coroutine runs on MainGame.maingame, not on this component, and the lobby data above
        // is set before the scene switch begins.
        MainGame.maingame.StartCoroutine(SwitchToConstellationLobby());
    }
    private void OnTryEnterConstellationFail(GameMsgBase msg)
    {
        GameMsg_S2C_EnterConstellationLobbyFail result = msg as GameMsg_S2C_EnterConstellationLobbyFail;

        // Each known error key gets its own argument array; the first slot is left empty and the
        // values fill the later slots.
        string tips = string.Empty;
        if (result.m_strError == "ConstellationMatch_Closed")
        {
            int openTime = result.m_nWillOpenTime;
            // Splits seconds into a clock time; for example, 3725 seconds gives hour 1, minute 62
            // % 60 = 2, second 5, formatted as "01", "02", "05".
            int hour = openTime / 3600;
            int minite = (openTime / 60) % 60;
            int second = (openTime) % 60;
            tips = SystemTips.GetTipsContent(result.m_strError, new string[] { string.Empty, hour.ToString("D2"), minite.ToString("D2"), second.ToString("D2") });
        }
        else if (result.m_strError == "ConstellationMatch_Level_Too_Low")
        {
            // Uses the MinRoleLevel cached earlier by the match-info handler, not a value from
            // this message.
            tips = SystemTips.GetTipsContent(result.m_strError, new string[] { string.Empty, ConstellationLobbyData.MinRoleLevel.ToString() });
        }
        else if (result.m_strError == "ConstellationMatch_Exceed_Limit")
        {
            tips = SystemTips.GetTipsContent(result.m_strError, new string[] { string.Empty, result.m_nMaxUseCount.ToString() });
        }
        else
        {
            // For an unknown error key, only a log entry is written and no tip box is shown.
            Debug.LogError("unknown error: " + result.m_strError);
            return;
        }
        TipsBoxControl.ShowOKTipsBox(tips, null);
    }
    private void OnConstellationMatchSuc(GameMsgBase msg)
    {
        GameMsg_S2C_ConstellationMatchSuc result = msg as GameMsg_S2C_ConstellationMatchSuc;

        // Stores the match result and its question list, and sets the first-enter flag that
        // AmusementData keeps.
        ConstellationLobbyData.CMatchSucInfo = result.m_cMatchSucInfo;
        ConstellationLobbyData.questionInfos = result.questionInfos;
        AmusementData.m_ConstellationFirstEnter = true;
    }
    /// <summary>
    /// Each nested enumerator is driven by hand with MoveNext, one step per frame. Values it yields
    /// are not passed on to Unity, so each step takes exactly one frame. The steps run strictly in
    /// order: overlay, teardown, scene load, scene setup, lobby window, overlay hidden.
    /// </summary>
    public static IEnumerator SwitchToConstellationLobby()
    {
        IEnumerator itorr = SwitchingControl.ShowSwitching();
        while (itorr.MoveNext())
        {
            yield return null;
        }

        // All UI is destroyed and the cached room, stage, studio and guide animations are cleared
        // before the new stage scene is loaded.
        UIMgr.DestoryAllUI();

        AnimationLoader.ClearRoomSceneAnimation();
        AnimationLoader.ClearStageSceneAnimation();
        AnimationLoader.ClearStudioSceneAnimation();
        AnimationLoader.ClearGuideSceneAnimation();

        IEnumerator itor = SceneLoader.LoadStageScene("Stage_destiny");
        while (itor.MoveNext())
        {
            yield return null;
        }

        ConstellationScene curScene = null;
        if (CSceneBehaviour.Current != null)
        {
            // The ConstellationScene component is added to the freshly loaded scene object. If no
            // current scene exists, the player-enter call is skipped, but the lobby window still
            // opens.
            curScene = CSceneBehaviour.Current.gameObject.AddComponent<ConstellationScene>();
        }
        if (curScene != null)
        {
            curScene.PlayerEnterScene(true);
        }

        itor = UIMgr.ShowUIAsync(UIFlag.UI_ConstellationLobby, null);
        while (itor.MoveNext())
        {
            yield return null;
        }

        SwitchingControl.HideSwitching();
    }
    private void OnEnterEncounterSuc(GameMsgBase msg)
    {
        GameMsg_S2C_RequestEncounterMatchSuc result = msg as GameMsg_S2C_RequestEncounterMatchSuc;
        // Only stores the room info from the match success; no UI is opened here.
        EncounterData.SerializeEncounterRoom(result.m_RoomInfo);
    }
    private void OnGetEncounterReward(GameMsgBase msg)
    {
        GameMsg_S2C_GetEncounterReward result = msg as GameMsg_S2C_GetEncounterReward;
        // The reward data is stored first, and the reward window then opens with a null parameter.
        EncounterData.SerilizeReward(result);
        UIMgr.ShowUISync(UIFlag.UI_EncounterReward, null);
    }
    private void OnEncounterTakePhotoSuc(GameMsgBase msg)
    {
        GameMsg_S2C_SendEncounterTakePhotoSuc result = msg as GameMsg_S2C_SendEncounterTakePhotoSuc;
        EncounterData.OnTakePhotoSuc(result.m_PhotoIndex);
    }
    private void OnGetFindPlayer(GameMsgBase msg)
    {
        GameMsg_S2C_FindPlayer result = msg as GameMsg_S2C_FindPlayer;
        // Both search result levels replace the previous ones outright.
        FriendData.m_SearchFirst = result.m_SearchFirst;
        FriendData.m_DicSearchSecondLevel = result.m_DicSearchSecondLevel;
    }
    private void OnGetClothGroups(GameMsgBase msg)
    {
        GameMsg_S2C_GetClothGroups result = (GameMsg_S2C_GetClothGroups)msg;
        ClothGroupData.SerializeClothGroup(result);
    }
    private void OnSelectClothGroup(GameMsgBase msg)
    {
        GameMsg_S2C_SelectClothGroupRes result = (GameMsg_S2C_SelectClothGroupRes)msg;

        // A reply whose error string does not contain "SelectClothGroup" is treated as success. In
        // either case the broadcast below runs, so listeners are notified on failure too.
        if (!result.m_strError.Contains("SelectClothGroup"))
        {
            ClothGroupData.SelectClothGroup(result);
        }
        else
        {
            string temp = SystemTips.GetTipsContent(result.m_strError);
            TipsBoxControl.ShowOKTipsBox(temp, null);
        }
        Messenger.Broadcast("ClothGroup_SelectGroup");
    }
    private void OnUpdateClothGroup(GameMsgBase msg)
    {
        GameMsg_S2C_UpdateClothGroupRes result = (GameMsg_S2C_UpdateClothGroupRes)msg;

        // An empty error means success. Otherwise the error and the list of failing clothes go to
        // ClothGroupData instead of a tip box, and no broadcast is sent.
        if (string.IsNullOrEmpty(result.m_strError))
        {
            ClothGroupData.UpdateClothGroupInfo(result);
        }
        else
        {
            ClothGroupData.SetErrorCloth(result.m_strError, result.m_listClothError);
        }  
    }
    private void OnUpdateClothGroupName(GameMsgBase msg)
    {
        GameMsg_S2C_UpdateClothGroupNameRes result = (GameMsg_S2C_UpdateClothGroupNameRes)msg;
        if (!string.IsNullOrEmpty(result.m_strError))
        {
            string temp = SystemTips.GetTipsContent(result.m_strError);
            TipsBoxControl.ShowOKTipsBox(temp, null);
        }
        else
        {
            ClothGroupData.UpdateClothGroupName(result);
        }
        // Broadcast on both paths, so listeners refresh after either a rename or an error tip.
        Messenger.Broadcast("ClothGroup_ChangeGroupName");
    }
    private void OnChangeName(GameMsgBase msg)
    {
        GameMsg_S2C_ChangeRoleName result = (GameMsg_S2C_ChangeRoleName)msg;
        if (result != null)
        {
            // The name change is applied only when the result code is 0; other codes are ignored
            // here.
            if (result.m_nRes == 0)
            {
                AmusementData.OnChangeName(result);
            }
        }
    }
    private void OnRechargeRewardEnableSuc(GameMsgBase bMsg)
    {
        GameMsg_S2C_RechargeRewardsEnableSuc Msg = (GameMsg_S2C_RechargeRewardsEnableSuc)bMsg;
        ChargeData.UpdateRewardOpenFlag(Msg.m_bRewardOpenFlag);

        // With the reward flag on, the rule list is fetched once. The first time, a request is
        // sent and the wait indicator is keyed to the rules reply, whose handler opens the window.
        // Later calls open the window straight from the cached rules. With the flag off,
        // RequestRecharge is called instead.
        if (Msg.m_bRewardOpenFlag)
        {
            if (!ChargeData.InitRewardRuleFlag)
            {
                GameMsg_C2S_GetRechargeRewardsRules Msg2 = new GameMsg_C2S_GetRechargeRewardsRules();
                SendMsg(Msg2);
                MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_GetRechargeRewardsRulesSuc);
            }
            else
            {
                UIMgr.ShowUISync(UIFlag.UI_ReCharge, ChargeData.ChargeRewardRuleList);
            }
        }
        else
        {
            RequestRecharge();
        }
    }
    private void OnRechargeRewardsRulesSuc(GameMsgBase bMsg)
    {
        GameMsg_S2C_GetRechargeRewardsRulesSuc Msg = (GameMsg_S2C_GetRechargeRewardsRulesSuc)bMsg;
        // The rules are stored before UI_ReCharge opens, and the window receives the stored list
        // rather than the raw message list.
        ChargeData.SerializeChargeRewardRules(Msg.m_RuleList);

        UIMgr.ShowUISync(UIFlag.UI_ReCharge, ChargeData.ChargeRewardRuleList);
    }
    /// <summary>
    /// Expects the text "x#y"; for example, "120.5#30.2" gives m_fX 120.5 and m_fY 30.2.
    /// float.TryParse uses the current culture's number format. A wrong piece count or a parse
    /// failure only logs an error, and then neither FriendData nor the server is updated.
    /// </summary>
    public static void OnUpdateLocation(string location)
    {
        string[] positions = location.Split('#');
        if (positions.Length == 2)
        {
            GameMsg_C2S_UpdateLBSPositon updateMsg = new GameMsg_C2S_UpdateLBSPositon();
            if (float.TryParse(positions[0], out updateMsg.m_fX) && float.TryParse(positions[1], out updateMsg.m_fY))
            {
                // The own position is cached locally before the update is sent to the server.
                FriendData.m_OwnPlayerPostion.x = updateMsg.m_fX;
                FriendData.m_OwnPlayerPostion.y = updateMsg.m_fY;

                SendMsg(updateMsg);
            }
            else
            {
                Debug.LogError("LBS get ownPlayer map position error");
            }
        }
        else
        {
            Debug.LogError("LBS get ownPlayer map position error");
        }
    }
    /// <summary>
    /// Calls the Java method getJingwei on the current Android activity through JNI and returns its
    /// string. The using blocks release the Java class and activity references after the call.
    /// </summary>
    public static string GetMainPlayerPosition()
    {
        using (AndroidJavaClass AJC = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject AJO = AJC.GetStatic<AndroidJavaObject>("currentActivity"))
            {

                return AJO.Call<string>("getJingwei");
            }
        }
    }
    private void OnGetNearbyPlayers(GameMsgBase msg)
    {
        GameMsg_S2C_NearbyPlayers Msg = msg as GameMsg_S2C_NearbyPlayers;
        // The nearby player list replaces the previous one outright.
        FriendData.m_nearbyPlayerList = Msg.m_NearbyPlayers;
    }
    private void OnFirstPaymentStateChange(GameMsgBase bMsg)
    {
        GameMsg_S2C_FirstPaymentStateChange Msg = (GameMsg_S2C_FirstPaymentStateChange)bMsg;
        // The flag is the inverse of the server's: an open first-payment reward means
        // HasFirstReCharge is false.
        NewPlayer.MainPlayer.RoleAttr.HasFirstReCharge = !Msg.m_bFirstPaymentRewardsIsOpen;
    }
    private void OnGetFirstRechargeRewards(GameMsgBase bMsg)
    {
        GameMsg_S2C_GetFirstPaymentRewardsRes Msg = (GameMsg_S2C_GetFirstPaymentRewardsRes)bMsg;
        // The rules are serialized first; the cleared list is then replaced by the message's
        // reward list.
        ChargeData.SerializeFirstChargeRewardRules(Msg.m_RuleList);
        ChargeData.FirstChargeRewardsList.Clear();
        ChargeData.FirstChargeRewardsList = Msg.m_listRewards;
    }
    private void OnRefreshTransformID(GameMsgBase msg)
    {
        GameMsg_S2C_RefreshTransformID result = msg as GameMsg_S2C_RefreshTransformID;
        if (NewPlayer.MainPlayer != null)
        {
            // Runs only when a main player exists. The refresh is deferred to a coroutine on
            // MainGame.maingame, not applied at once.
            MainGame.maingame.StartCoroutine(RefreshTransform(result.m_TransformID));
        }
    }
    private IEnumerator RefreshTransform(int trasformID)
    {
        // Polls once per frame until the remaining resources are initialised, and only then
        // applies the transform ID.
        while (!MainGame.maingame.IsInitRemainRes)
        {
            yield return null;
        }
        NewPlayer.MainPlayer.OnRefreshTransformID(trasformID);
    }
    private void OnGetAllBuff(GameMsgBase msg)
    {
        GameMsg_S2C_GetAllBuff result = msg as GameMsg_S2C_GetAllBuff;
        PlayerBuffData.SerializeBuffData(result.m_ListBuffData);
    }
    private void OnUnApplyBuff(GameMsgBase msg)
    {
        GameMsg_S2C_UnApplyBuff result = msg as GameMsg_S2C_UnApplyBuff;
        // The gene ID is removed only when the error string is null or empty; failures are ignored
        // silently.
        if (string.IsNullOrEmpty(result.m_strError))
        {
            PlayerBuffData.RemoveGeneId(result.m_GeneId);
        }
    }
    private void OnGetStarRewardSuc(GameMsgBase msg)
    {
        GameMsg_S2C_GetStarRewardSuc Msg = (GameMsg_S2C_GetStarRewardSuc)msg;
        // Marks the star reward at this index in LanternData before the reward window is queued.
        LanternData.GetLanternStarRewardByIndex(Msg.m_RewardIndex);

        RewardWndParam param = new RewardWndParam();
        param.m_type = RewardWndType.LanternStarRewardGained;
        param.m_PlayAni = true;
        param.m_money = Msg.m_Money;
        param.m_rewards = Msg.m_RewardList;

        // The reward window is queued as a message box with the animation enabled; the box text is
        // taken from param.m_str.
        MsgBoxData.AddMsg(MsgBoxInfoType.Message, UIFlag.UI_Reward, param, param.m_str);
    }
    private void OnRubLanternRewardSuc(GameMsgBase msg)
    {
        GameMsg_S2C_RubLanternSuc Msg = (GameMsg_S2C_RubLanternSuc)msg;
        // The remaining star dust comes from the server and overwrites the local count before the
        // reward is shown.
        LanternData.m_StarDustCount = Msg.m_StarDustRemain;

        RewardWndParam param = new RewardWndParam();
        param.m_type = RewardWndType.LanternStarDustReward;
        param.m_PlayAni = true;
        param.m_money = Msg.m_Money;
        param.m_rewards = Msg.m_RewardList;

        MsgBoxData.AddMsg(MsgBoxInfoType.Message, UIFlag.UI_Reward, param, param.m_str);
    }
    private void OnBuyCrystalSuc(GameMsgBase msg)
    {
        GameMsg_S2C_BuyCrystalSuc Msg = (GameMsg_S2C_BuyCrystalSuc)msg;
        LanternData.m_CurCrystalCount = Msg.m_CurCrystal;
    }
    private void OnCrystalRecover(GameMsgBase msg)
    {
        GameMsg_S2C_CrystalRecover Msg = (GameMsg_S2C_CrystalRecover)msg;
        LanternData.m_CurCrystalCount = Msg.m_CurCrystal;
        // The crystal count and its recovery countdown are both overwritten from the same message.
        LanternData.m_CrystalCountdown = Msg.m_Countdown;
    }
    private void OnGetInstanceZoneInfo(GameMsgBase msg)
    {
        GameMsg_S2C_SendInstanceZoneInfo Msg = (GameMsg_S2C_SendInstanceZoneInfo)msg;
        LanternData.m_CurZoneInfo = Msg.m_ZoneInfo;
    }
    private void OnGetZoneStageInfo(GameMsgBase msg)
    {
        GameMsg_S2C_SendZoneStageInfo Msg = (GameMsg_S2C_SendZoneStageInfo)msg;
        LanternData.m_CurStageInfo = Msg.m_StageInfo;
    }
    private void OnEnterStageSuc(GameMsgBase msg)
    {
        GameMsg_S2C_EnterStageSuc Msg = (GameMsg_S2C_EnterStageSuc)msg;
        // Crystal and star dust counts are updated first. The lantern room is then serialized and
        // prepared with the server's check key, and only then does the switch to the match begin.
        LanternData.m_CurCrystalCount = Msg.m_CurCrystalCount;
        LanternData.m_StarDustCount = Msg.m_StarDustCount;

        RoomData.SerializeLanternRoom(Msg.m_RoomInfo);
        // The raw mode and level values are cast to the SongMode and SongLevel enums.
        RoomData.PrepareRoom(false, Msg.m_RoomInfo.m_SceneID, Msg.m_RoomInfo.m_SongID, (SongMode)Msg.m_RoomInfo.m_Mode, (SongLevel)Msg.m_RoomInfo.m_Level, Msg.m_strCheckKey);
        MainGame.maingame.StartCoroutine(LanternToMatch(Msg.m_szStage));
    }
    private void OnLanternStageEnd(GameMsgBase msg)
    {
        GameMsg_S2C_LanternStageEnd Msg = (GameMsg_S2C_LanternStageEnd)msg;
        LanternData.SerializeStageEndData(Msg);
    }
    private void OnGetLanternRequest(GameMsgBase msg)
    {
        GameMsg_S2C_GetLanternRequest Msg = (GameMsg_S2C_GetLanternRequest)msg;

        // Copies the inviter and the target zone and stage into the invite window's parameter; the
        // inviter name doubles as the message box text.
        LanternInviteData para = new LanternInviteData();
        para.m_ZoneName = Msg.m_ZoneName;
        para.m_ZoneIndex = Msg.m_ZoneIndex;
        para.m_StageIndex = Msg.m_StageIndex;
        para.m_FriendId = Msg.m_InviterId;
        para.m_FriendName = Msg.m_InviterName;
        para.m_IsVIP = Msg.m_IsVIP;
        para.m_VIPLevel = Msg.m_VIPLevel;

        MsgBoxData.AddMsg(MsgBoxInfoType.Message, UIFlag.UI_LanternInvite, para, Msg.m_InviterName);
    }
    private void OnAnswerLanternRequestFail(GameMsgBase msg)
    {
        GameMsg_S2C_AnswerLanternRequestFail Msg = (GameMsg_S2C_AnswerLanternRequestFail)msg;
        String tips = SystemTips.GetTipsContent(Msg.m_strError);
        TipsBoxControl.ShowOKTipsBox(tips, null);
    }
    private void OnRefreshMyLanternRank(GameMsgBase msg)
    {
        GameMsg_S2C_RefreshMyLanternRank Msg = (GameMsg_S2C_RefreshMyLanternRank)msg;
        // Rank and best zone and stage are passed together, so LanternData refreshes them as one
        // set.
        LanternData.RefreshMyLanternRank(Msg.m_MyRank, Msg.m_MyBestZone, Msg.m_MyBestStage);
    }
    private void OnGetMyLanternRank(GameMsgBase msg)
    {
        GameMsg_S2C_RequestLanternRankListRes Msg = (GameMsg_S2C_RequestLanternRankListRes)msg;
        LanternData.m_MyRank = Msg.m_MyRank;
        LanternData.m_MyBestZone = Msg.m_MyBestZone;
        LanternData.m_MyBestStage = Msg.m_MyBestStage;
    }
    private void OnGetLanternStory(GameMsgBase msg)
    {
        GameMsg_S2C_RequestLanternStoryRes Msg = (GameMsg_S2C_RequestLanternStoryRes)msg;
        // The NPC and line lists are always stored. Only story type 4 opens the story window,
        // using the parameter kept in m_TempParam.
        LanternData.m_StroyNpcList = Msg.m_NpcList;
        LanternData.m_StroyLineList = Msg.m_LineList;
        if (Msg.m_StoryType == 4)
        {
            LanternStroyWndParam param = new LanternStroyWndParam();
            param.m_StroyType = Msg.m_StoryType;
            param.m_ZoneID = Msg.m_ZoneID;
            param.m_StageID = Msg.m_StageID;
            param.m_Param = LanternData.m_TempParam;
            MainGame.maingame.StartCoroutine(GoToLanternStory(param));
        }
    }
    private void OnGetLanternStoryFail(GameMsgBase msg)
    {
        GameMsg_S2C_RequestLanternStoryFail Msg = (GameMsg_S2C_RequestLanternStoryFail)msg;
        // Only story type 4 falls back to the zone window; failures of other types are ignored.
        if (Msg.m_StoryType == 4)
        {
            Debug.Log(Msg.m_strError);
            MainGame.maingame.StartCoroutine(ReturnToLanternZone());
        }
    }
    private IEnumerator GoToLanternStory(LanternStroyWndParam param)
    {
        // Enters the story building only if the current scene object has a LanternScene component.
        // m_TempParam is cleared afterwards in either case, so it is used at most once.
        LanternScene curScene = CSceneBehaviour.Current.gameObject.GetComponent<LanternScene>();
        if (curScene != null)
        {
            IEnumerator itor = curScene.InBuilding(UIFlag.UI_LanternStory, param);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        LanternData.m_TempParam = null;
    }
    private IEnumerator ReturnToLanternZone()
    {
        LanternScene curScene = CSceneBehaviour.Current.gameObject.GetComponent<LanternScene>();
        if (curScene != null)
        {
            // Reopens the zone window with the saved parameter, then clears it in the same way as
            // GoToLanternStory.
            IEnumerator itor = curScene.InBuilding(UIFlag.UI_LanternZone, LanternData.m_TempParam);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        LanternData.m_TempParam = null;
    }
    private void OnGetLanternBaseInfo(GameMsgBase msg)
    {
        GameMsg_S2C_GetLanternBaseInfoResult Msg = (GameMsg_S2C_GetLanternBaseInfoResult)msg;
        // The base info is stored before the scene switch, so the lantern data is in place when
        // the world window opens.
        LanternData.SerializeLanternData(Msg);
        MainGame.maingame.StartCoroutine(SwitchToLanternWorld());
    }
    private void OnSkipStageSuc(GameMsgBase msg)
    {
        GameMsg_S2C_SkipStageSuc Msg = (GameMsg_S2C_SkipStageSuc)msg;
        LanternData.m_NewActivedStage = Msg.m_NewActivedStage;

        // Flags the new stage and its zone as activated in LanternData's cached lists; a lookup
        // that returns null is skipped.
        LanternZoneStageBriefInfo stageInfo = LanternData.GetStageBriefInfoByIndex(Msg.m_NewActivedStage);
        if (stageInfo != null)
        {
            stageInfo.m_IsActived = true;
        }
        LanternInstanceZoneBriefInfo zoneInfo = LanternData.GetZoneBriefInfoByIndex(Msg.m_NewActivedZone);
        if (zoneInfo != null)
        {
            zoneInfo.m_HasActivated = true;
        }
    }
    /// <summary>
    /// Follows the same order as SwitchToConstellationLobby, but loads "map_of_Lantern" and opens
    /// UI_LanternWorld.
    /// </summary>
    public static IEnumerator SwitchToLanternWorld()
    {
        IEnumerator itor = SwitchingControl.ShowSwitching();
        while (itor.MoveNext())
        {
            yield return null;
        }

        UIMgr.DestoryAllUI();

        AnimationLoader.ClearRoomSceneAnimation();
        AnimationLoader.ClearStageSceneAnimation();
        AnimationLoader.ClearStudioSceneAnimation();
        AnimationLoader.ClearGuideSceneAnimation();

        itor = SceneLoader.LoadStageScene("map_of_Lantern");
        while (itor.MoveNext())
        {
            yield return null;
        }

        LanternScene curScene = null;
        if (CSceneBehaviour.Current != null)
        {
            curScene = CSceneBehaviour.Current.gameObject.AddComponent<LanternScene>();
            // Enters the scene through SendMessage with RequireReceiver, so Unity logs an error if
            // no component on the object has PlayerEnterScene.
            curScene.gameObject.SendMessage("PlayerEnterScene", true, SendMessageOptions.RequireReceiver);
        }

        itor = UIMgr.ShowUIAsync(UIFlag.UI_LanternWorld, null);
        while (itor.MoveNext())
        {
            yield return null;
        }

        SwitchingControl.HideSwitching();
    }
    private IEnumerator LanternToMatch(byte[] stageInfo)
    {
        IEnumerator itor = null;
        // Music stops and the stage loading screen shows before waiting on room creation.
        MediaPlayerControl.StopMusic();
        Loading_StageCtrl.ShowStageLoading(true);

        // The match flags are set first. The coroutine then waits each frame until IsCreatingRoom
        // is false, and only then destroys the UI and builds the room players.
        RoomData.HasInMatch = true;
        RoomData.HasInEquip = false;
        while (RoomData.IsCreatingRoom)
        {
            yield return null;
        }

        UIMgr.DestoryAllUI();

        itor = RoomData.CreateAllRoomPlayer();
        while (itor.MoveNext())
        {
            yield return null;
        }

        // Reports progress 10 to the server before the match is loaded from the stage bytes, then
        // hides the loading screen.
        RequestProgressMsg(10);
        itor = UIMgr.LoadMatch(stageInfo);
        while (itor.MoveNext())
        {
            yield return null;
        }

        Loading_StageCtrl.ShowStageLoading(false);
    }
    private void OnGetCoolDown(GameMsgBase msg)
    {
        GameMsg_S2C_GetCoolDown Msg = msg as GameMsg_S2C_GetCoolDown;
        CoolDownData.SerializeCoolDownData(Msg.m_ListCoolDownData);
    }
    private void OnUpdateCoolDown(GameMsgBase msg)
    {
        GameMsg_S2C_UpdateCoolDown Msg = msg as GameMsg_S2C_UpdateCoolDown;
        // Updates a single item's cooldown, while OnGetCoolDown replaces the whole set.
        CoolDownData.UpdateCoolDown(Msg.m_ItemCoolDown);
    }
    private void OnGetPlayerSettingSuc(GameMsgBase msg)
    {
        GameMSG_S2C_SendPlayerSetting Msg = msg as GameMSG_S2C_SendPlayerSetting;
        // The local settings are cleared and rebuilt from the message. If a key repeats, the last
        // value wins instead of Add throwing.
        PlayerSetting.m_SomePlayerSetting.Clear();
        foreach (KeyValuePair<byte, int> data in Msg.m_data.m_SomePlayerSetting)
        {
            byte type = data.Key;
            int state = data.Value;
            if (!PlayerSetting.m_SomePlayerSetting.ContainsKey(type))
            {
                PlayerSetting.m_SomePlayerSetting.Add(type, state);
            }
            else
            {
                PlayerSetting.m_SomePlayerSetting[type] = state;
            }
        }
    }
    private void OnOptionSettingSuc(GameMsgBase msg)
    {
        GameMSG_S2C_OptionSettingSuc Msg = (GameMSG_S2C_OptionSettingSuc)msg;
        if (Msg != null)
        {
            // AcceptInviteRoom maps to settings key 1 and LBS to key 2. A key missing from the
            // dictionary is not added, and other options are ignored.
            switch ((GameSettingType)Msg.m_nOption)
            {
                case GameSettingType.AcceptInviteRoom:
                    {
                        if (PlayerSetting.m_SomePlayerSetting.ContainsKey((byte)1))
                        {
                            PlayerSetting.m_SomePlayerSetting[(byte)1] = (int)Msg.m_bState;
                        }
                    }
                    break;
                case GameSettingType.LBS:
                    {
                        if (PlayerSetting.m_SomePlayerSetting.ContainsKey((byte)2))
                        {
                            PlayerSetting.m_SomePlayerSetting[(byte)2] = (int)Msg.m_bState;
                        }
                    }
                    break;
            }
        }
    }
    private void OnRoleLoginRes(GameMsgBase msg)
    {
        GameMsg_LoginResult loginRes = (GameMsg_LoginResult)msg;
        // The loading screen is shown only for result 0; other results do nothing in this handler.
        if (loginRes.nResult == 0)
        {
            LoadingControl.ShowLoading(true);
        }
    }
    private void OnShareSuc(string uiFlag)
    {
        int newFlag = 0;
        // If the text does not parse, newFlag stays 0. Flag 0 sends a share notice to the server;
        // any other value, for example "3", is broadcast as (ShareUIFlag)3 to local listeners.
        int.TryParse(uiFlag, out newFlag);
        if (newFlag == 0)
        {
            GameMsg_C2S_SocialShare Msg = new GameMsg_C2S_SocialShare();
            SendMsg(Msg);
        }
        else
        {
            Messenger<ShareUIFlag>.Broadcast("ShareSuc", (ShareUIFlag)newFlag);
        }
    }
    public static void ShareSuc(string uiFlag)
    {
        // Static entry point that forwards to the MainLogic instance; if s_MainLogic is null, the
        // call is dropped.
        if (s_MainLogic != null)
        {
            s_MainLogic.OnShareSuc(uiFlag);
        }
    }
    private void OnSocialShare(GameMsgBase msg)
    {
        GameMsg_S2C_SocialShare Msg = msg as GameMsg_S2C_SocialShare;
        // Shows the server's tip text as it is, without a SystemTips lookup.
        TipsBoxControl.ShowOKTipsBox(Msg.m_strTip, null);
    }
}

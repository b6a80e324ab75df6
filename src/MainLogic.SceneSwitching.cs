/*
 * Drives the client's scene transitions and also handles several server replies and friend
 * requests. The room, live room, wedding, studio, amusement and encounter coroutines follow
 * roughly one pattern. Each raises a module's creating flag, shows the switching overlay, destroys
 * UI and clears old scene animations, then loads a stage scene. It then attaches a scene component
 * to CSceneBehaviour.Current, creates players, runs PlayerEnterScene, shows the target UI and
 * finally hides the overlay. Nested coroutines are pumped by hand with MoveNext, so every inner
 * step costs one frame of the outer coroutine. The On handlers cast the incoming GameMsgBase to
 * its concrete type and pass its data to RoomData, VIPData, AllActivityData, LuckDrawData or the
 * reward message box.
 */
using UnityEngine;
using System.Collections;

public partial class MainLogic : NetMonoBehaviour
{
    /// <summary>
    /// Picks the first scene after login from three flags on the main player's RoleAttr, then runs
    /// the chosen switch to completion.
    /// </summary>
    private IEnumerator ChangeScene()
    {
        if (NewPlayer.MainPlayer != null)
        {
            // 进入世界场景
            ProcGuide guideType = NewPlayer.MainPlayer.RoleAttr.CompleteProcGuide;
            IEnumerator itor = null;
            // A non-default CompleteProcGuide sends the player straight to the world, whatever the
            // other two flags say.
            if (guideType != default(ProcGuide))
            {
                itor = EnterToWorld();
            }
            else
            {
                bool bCompleteTeachGuide = NewPlayer.MainPlayer.RoleAttr.CompleteTeachGuide;
                bool bCompleteDanceAni = NewPlayer.MainPlayer.RoleAttr.CompleteDanceAni;

                // Trace: dance not done and teach done goes to the world; neither done goes to the
                // welcome scene; dance done but teach not done goes to the tradition guide without
                // the overlay; both done goes to the world.
                if (!bCompleteDanceAni)
                {
                    if (bCompleteTeachGuide)
                    {
                        itor = EnterToWorld();
                    }
                    else
                    {
                        itor = SwitchToWelcome();
                    }
                }
                else if (!bCompleteTeachGuide)
                {
                    itor = SwitchToTraditionGuide(false);
                }
                else
                {
                    itor = EnterToWorld();
                }
            }
            // Every branch above assigns itor, so it is not null here. Values yielded by the inner
            // iterator are dropped, so an inner WaitForSeconds would delay only one frame.
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
        else
        {
            // Without a main player nothing loads; the coroutine logs, yields once and ends.
            Debug.LogError("Change scene error, MainPlayer can not be null.");
            yield return null;
        }
    }

    /// <summary>
    /// Loads the teaching stage without the switching overlay, attaches NoviceTeachScene and waits
    /// for its entry steps, then shows the novice teaching UI. With no current scene the entry step
    /// is skipped but the UI is still shown.
    /// </summary>
    private IEnumerator SwitchToWelcome()
    {
        IEnumerator itor = SceneLoader.LoadStageScene("Novice_Teaching");
        while (itor.MoveNext())
        {
            yield return null;
        }

        NoviceTeachScene noviceTeachScene = null;
        if (CSceneBehaviour.Current != null)
        {
            noviceTeachScene = CSceneBehaviour.Current.gameObject.AddComponent<NoviceTeachScene>();
        }
        if (noviceTeachScene != null)
        {
            itor = noviceTeachScene.PlayerEnterScene();
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        itor = UIMgr.ShowUIAsync(UIFlag.UI_NoviceTeaching);
        while (itor.MoveNext())
        {
            yield return null;
        }
    }

    private IEnumerator EnterToWorld()
    {
        IEnumerator itor = SceneLoader.LoadStageScene("world_2015");
        while (itor.MoveNext())
        {
            yield return null;
        }
        if (CSceneBehaviour.Current != null)
        {
            WorldScene worldScene = CSceneBehaviour.Current.gameObject.AddComponent<WorldScene>();
            // SendMessage with RequireReceiver logs an error if no component on the scene object
            // has a PlayerEnterScene method; true is passed as its single argument, and the world
            // UI load starts as soon as the call returns.
            worldScene.gameObject.SendMessage("PlayerEnterScene",
                                              true,
                                              SendMessageOptions.RequireReceiver);
        }


        itor = UIMgr.ShowUIAsync(UIFlag.UI_World);
        while (itor.MoveNext())
        {
            yield return null;
        }
    }

    /// <summary>
    /// Only Tradition and Rhythm are handled; any other mode ends at once without doing anything.
    /// Music is stopped only on the Tradition path.
    /// </summary>
    public static IEnumerator SwitchToGuide(SongMode mode)
    {
        if (mode == SongMode.Tradition)
        {
            MediaPlayerControl.StopMusic();
            IEnumerator itor = SwitchToTraditionGuide(true);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
        else if (mode == SongMode.Rhythm)
        {
            IEnumerator itor = MainLogic.SwitchToRhythmGuide(true);
            while(itor.MoveNext())
            {
                yield return null;
            }
        }
    }

    #region 跳到引导

    private static IEnumerator SwitchToRhythmGuide(bool showFlag)
    {
        IEnumerator itor = null;
        // With showFlag all UI is destroyed and the overlay wraps the guide load; without it the
        // guide loads over whatever is already on screen.
        if (showFlag)
        {
            UIMgr.DestoryAllUI();
            itor = SwitchingControl.ShowSwitching();
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
        //加载音符谱
        itor = UIMgr.LoadGuide(SongMode.Rhythm);
        while (itor.MoveNext())
        {
            yield return null;
        }

        if (showFlag)
        {
            SwitchingControl.HideSwitching();
        }
    }

    public static IEnumerator SwitchToTraditionGuide(bool showFlag)
    {
        IEnumerator itor = null;
        if (showFlag)
        {
            UIMgr.DestoryAllUI();
            itor = SwitchingControl.ShowSwitching();
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        // The NPC reference is cleared before its destruction is awaited, so code running during
        // those frames reads null instead of a player that is being torn down.
        if (MainGame.NpcPlayer != null)
        {
            NewPlayer temp = MainGame.NpcPlayer;
            MainGame.NpcPlayer = null;
            itor = temp.DestroyPlayer();
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        // The guide NPC is built from a fresh BriefAttr with a name from the tips table and a
        // fixed appearance; its logic is created first, its physics loaded second, and only then
        // are the guide notes loaded.
        BriefAttr attr = new BriefAttr();
        attr.m_strRoleName = SystemTips.GetTipsContent("Guide_NpcName");
        attr.m_bIsBoy = false;
        attr.m_nSkinColor = 1;

        MainGame.NpcPlayer = NewPlayer.CreateLogic(attr, true, null, null);
        itor = MainGame.NpcPlayer.CreatePhysics(true, PhysicsType.NPCGuide);
        while (itor.MoveNext())
        {
            yield return null;
        }

        itor = UIMgr.LoadGuide(SongMode.Tradition);
        while (itor.MoveNext())
        {
            yield return null;
        }

        if (showFlag)
        {
            SwitchingControl.HideSwitching();
        }
    }
    #endregion

    #region 加好友，删除好友

    /// <summary>
    /// 向玩家请求加好友
    /// </summary>
    /// <param name="info">玩家信息</param>
    public static void RequestAddFriend(FriendInfo info)
    {
        // The blacklist is checked before the friend list, so a role found in both is handled by
        // the blacklist branch.
        if (FriendData.IsInBlackList(info.m_nRoleID))
        {
            FriendInfo friendInfo = FriendData.GetBlackFriend(info.m_nRoleID);
            // 临时黑名单
            if (friendInfo.m_bRelationType == 0)
            {
                // A temporary blacklist entry opens the same apply window as a brand-new request.
                FriendUIApplyData data = new FriendUIApplyData();
                data.m_nRoleId = info.m_nRoleID;
                data.m_strRoleName = info.m_strRoleName;
                data.m_bSex = info.m_nSex;
                data.m_bIsVIP = info.m_bIsVIP;
                data.m_nVIPLevel = info.m_nVIPLevel;
                UIMgr.ShowUISync(UIFlag.UI_Friend_Apply, data);
            }
            // 永久黑名单
            else
            {
                // A permanent entry opens no window and only sends AddBlackFriend with the role
                // id.
                SendMsg(
                    new GameMsg_C2S_AddBlackFriend()
                    {
                        m_nRoleID = info.m_nRoleID
                    }
                );
            }
        }
        // 已经是好友
        else if (FriendData.IsInFriendList(info.m_nRoleID))
        {
            TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("Fri_ExitFriend"), null);
        }
        else
        {
            // 向对方申请好友
            FriendUIApplyData data = new FriendUIApplyData();
            data.m_nRoleId = info.m_nRoleID;
            data.m_strRoleName = info.m_strRoleName;
            data.m_bSex = info.m_nSex;
            data.m_bIsVIP = info.m_bIsVIP;
            data.m_nVIPLevel = info.m_nVIPLevel;
            UIMgr.ShowUISync(UIFlag.UI_Friend_Apply, data);
        }
    }

    /// <summary>
    /// 屏蔽
    /// </summary>
    public static void RequestForbidFriend(FriendInfo info)
    {
        // The first format argument is an empty string and the second is the display name; info
        // travels with the callback and comes back as its object argument.
        TipsBoxControl.ShowYesNoTipsBox(
            SystemTips.GetTipsContent("Fri_ForbidFriend", new string[] 
            { 
                string.Empty,
                FriendData.GetFriendDisplayName(info)
            }),
            ForbidFriendCallback,
            info,
            null,
            null
        );
    }

    private static void ForbidFriendCallback(object obj)
    {
        // The cast relies on RequestForbidFriend having passed the FriendInfo as the callback
        // argument.
        FriendInfo info = (FriendInfo)obj;

        SendMsg(
            new GameMsg_C2S_AddBlackList()
            {
                m_nRoleId = info.m_nRoleID
            }
        );
    }
    #endregion

    /// <summary>
    /// 向服务器请求验证玩家详细信息
    /// </summary>
    /// <param name="roleId">玩家Id</param>
    public static void RequestViewInfocard(uint roleId)
    {
        SendMsg(
            new GameMsg_C2S_AskPlayerInfo()
            {
                m_nRoleID = roleId
            }
        );
        // The wait is keyed to the reply type MSG_S2C_GetRoleInfo, not to this particular request.
        MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_GetRoleInfo);
    }

    /// <summary>
    /// 请求充值
    /// </summary>
    public static void RequestRecharge()
    {
        GlobalFunc.SendPlatformUnityMsg(2);
    }

    /// <summary>
    /// 销毁玩家资源
    /// </summary>
    public static void DestroyMainPlayer()
    {
        // The static reference is cleared before destruction starts. The destroy coroutine runs on
        // MainGame.maingame, so it does not depend on the caller's object staying alive.
        if (NewPlayer.MainPlayer != null)
        {
            NewPlayer player = NewPlayer.MainPlayer;
            NewPlayer.MainPlayer = null;
            MainGame.maingame.StartCoroutine(player.DestroyPlayer());
        }
    }

    /// <summary>
    /// 销毁引导Npc资源
    /// </summary>
    public static void DestroyGuideNpc()
    {
        // A second call finds NpcPlayer already null and does nothing.
        if (MainGame.NpcPlayer != null)
        {
            NewPlayer player = MainGame.NpcPlayer;
            MainGame.NpcPlayer = null;
            MainGame.maingame.StartCoroutine(player.DestroyPlayer());
        }
    }

    /// <summary>
    /// 销毁玩家资料
    /// </summary>
    public static void DestroyMainPlayerData()
    {
        // Clears or destroys each player-owned data module in turn, including the current room,
        // wedding room, studio, amusement and encounter rooms, and the world camera cache.
        RoomData.DestroyRoom();
        FriendData.ClearFriendCache();
        ChatData.ClearChatCache();
        MailData.ClearMailCache();
        QuestData.ClearQuestCache();
        SigninData.ClearSigninCache();
        ExtraExpData.ClearExtraExpCache();
        MsgBoxData.ClearMsgBoxCache();
        MyDanceGroupData.ClearDanceGroupCache();
        CoupleData.ClearCoupleCache();
        MyWeddingRoomData.DestroyRoom();
        FestivalData.ClearFestivalDataCache();
        LuckDrawData.ClearLuckDrawCache();
        StudioData.DestroyStudio();
        PuzzleData.ClearPuzzleCache();
        AmusementData.DestroyRoom();
        EncounterData.DestroyRoom();
        ClothGroupData.ClearClothGroupCache();
        FresherQuestData.ClearFresherQuestData();
        ChargeData.ClearChargeCache();
        LanternData.ClearLanternData();
        CoolDownData.ClearData();
        WorldCameraControl.ClearCache();
        TimeEggData.DestroyData();
        ShareData.DestroyData();
    }

    /// <summary>
    /// Releases music boards, media data, system data, mall recommendations and VIP data, none of
    /// which DestroyMainPlayerData touches.
    /// </summary>
    public static void DestroyExtraData()
    {
        StaticData.MusicDataMgr.DestoryBoard();
        MediaPlayerData.DestroyMediaData();
        StaticData.SysMgr.DestroySysData();
        CMallCommendData.DestroyData();
        VIPData.Instance.DestroyData();
    }

    /// <summary>
    /// 发送进度
    /// </summary>
    public static void RequestProgressMsg(byte progressVal)
    {
        // progressVal is a byte, so the reported rate is limited to 0 through 255.
        SendMsg(
            new GameMsg_C2S_LoadingStartRoomProgress()
            {
                m_nRate = progressVal
            }
        );
    }

    public IEnumerator SwitchToRoom()
    {
        // IsCreatingRoom stays true while the scene, players, UI and scene entry are set up, and
        // is cleared before the match check.
        RoomData.IsCreatingRoom = true;

        IEnumerator itor = SwitchingControl.ShowSwitching();
        while (itor.MoveNext())
            yield return null;
        
        // The main player's UI camera and all UI are removed before the room scene loads.
        HidePlayer();
        UIMgr.DestoryAllUI();

        // Stage animations are cleared before the room animation set loads, so the two sets are
        // not held at the same time.
        AnimationLoader.ClearStageSceneAnimation();
        itor = AnimationLoader.LoadRoomSceneAnimation();
        while (itor.MoveNext())
            yield return null;

        itor = SceneLoader.LoadStageScene("Room_modify");
        while (itor.MoveNext())
            yield return null;

        // With no current scene, curScene stays null and scene entry and player positioning are
        // skipped, yet players and UI are still created.
        RoomScene curScene = null;
        if (CSceneBehaviour.Current != null)
        {
            curScene = CSceneBehaviour.Current.gameObject.AddComponent<RoomScene>(); 
        }

        itor = RoomData.CreateAllRoomPlayer();
        while (itor.MoveNext())
            yield return null;

        // The room UI is only prepared here; the switch to it happens later and only outside a
        // match.
        itor = UIMgr.PrepareUIAsync(UIFlag.UI_Room);
        while (itor.MoveNext())
            yield return null;

        if (curScene != null)
        {
            curScene.gameObject.SendMessage("PlayerEnterScene",
                                            true,
                                            SendMessageOptions.RequireReceiver);

            // Player positions come from the scene's screen-space positions and are set after
            // PlayerEnterScene has run.
            RoomUI_Control.roomcontrol.InitPlayerPos(curScene.GetTransScreenPos());
        }

        RoomData.IsCreatingRoom = false;

        // Inside a match the room UI stays prepared but hidden, and no VIP sound or effect plays,
        // but the overlay is still hidden below.
        if (!RoomData.HasInMatch)
        {
            itor = UIMgr.SwitchUIAsync(UIFlag.UI_Room);
            while (itor.MoveNext())
                yield return null;

            RoomUI_Control.roomcontrol.PlayVIPSound(VIPData.Instance.VIPInfo.m_bValid, VIPData.Instance.VIPInfo.m_nLevel);

            //播放VIP被动技能动画特效
            itor = NewPlayer.MainPlayer.LoadVIPEnterRoomEffectAsync();
            while (itor.MoveNext())
                yield return null;
        }

        SwitchingControl.HideSwitching();
    }

    /// <summary>
    /// 中秋直播间
    /// </summary>
    public IEnumerator SwitchToLiveRoom()
    {
        // Follows the same sequence as SwitchToRoom with the same Room_modify scene and RoomScene,
        // but prepares and shows the live room UI and positions players through LiveRoomUI_Ctrl.
        RoomData.IsCreatingRoom = true;

        IEnumerator itor = SwitchingControl.ShowSwitching();
        while (itor.MoveNext())
            yield return null;
        

        HidePlayer();
        UIMgr.DestoryAllUI();
        AnimationLoader.ClearStageSceneAnimation();
        itor = AnimationLoader.LoadRoomSceneAnimation();
        while (itor.MoveNext())
            yield return null;
        itor = SceneLoader.LoadStageScene("Room_modify");
        while (itor.MoveNext())
            yield return null;

        RoomScene curScene = null;
        if (CSceneBehaviour.Current != null)
        {
            curScene = CSceneBehaviour.Current.gameObject.AddComponent<RoomScene>();
        }

        itor = RoomData.CreateAllRoomPlayer();
        while (itor.MoveNext())
            yield return null;

        itor = UIMgr.PrepareUIAsync(UIFlag.UI_LiveRoom);
        while (itor.MoveNext())
            yield return null;

        if (curScene != null)
        {
            curScene.gameObject.SendMessage("PlayerEnterScene",
                                            true,
                                            SendMessageOptions.RequireReceiver);

            LiveRoomUI_Ctrl.roomcontrol.InitPlayerPos(curScene.GetTransScreenPos());
        }

        RoomData.IsCreatingRoom = false;

        if (!RoomData.HasInMatch)
        {
            itor = UIMgr.SwitchUIAsync(UIFlag.UI_LiveRoom);
            while (itor.MoveNext())
                yield return null;

            LiveRoomUI_Ctrl.roomcontrol.PlayVIPSound(VIPData.Instance.VIPInfo.m_bValid, VIPData.Instance.VIPInfo.m_nLevel);

            //播放VIP被动技能动画特效
            itor = NewPlayer.MainPlayer.LoadVIPEnterRoomEffectAsync();
            while (itor.MoveNext())
                yield return null;
        }
        SwitchingControl.HideSwitching();
    }


    /// <summary>
    /// 退出房间
    /// </summary>
    public IEnumerator QuitFromRoom(RoomQuitType quitType, RoomQuitTo quitTo, uint nRoleID)
    {
        // Steps of QuitRoom are pumped one per frame; quit type, destination and role id pass
        // through unchanged.
        IEnumerator itor = RoomData.QuitRoom(quitType, quitTo, nRoleID);
        while (itor.MoveNext())
            yield return null;
    }

    /// <summary>
    /// 切换到婚礼场景外
    /// </summary>
    public static IEnumerator SwitchToWeddingOutRoom(byte roomType)
    {
        // SwitchToWeddingInRoom polls m_IsCreatingRoom, so it stays true until all wedding players
        // are created and have entered the scene.
        MyWeddingRoomData.m_IsCreatingRoom = true;

        IEnumerator itor = SwitchingControl.ShowSwitching();
        while (itor.MoveNext())
            yield return null;

        UIMgr.DestoryAllUI();
        // The room, stage, studio and guide animation sets are cleared before the wedding exterior
        // set is loaded.
        AnimationLoader.ClearRoomSceneAnimation();
        AnimationLoader.ClearStageSceneAnimation();
        AnimationLoader.ClearStudioSceneAnimation();
        AnimationLoader.ClearGuideSceneAnimation();

        itor = AnimationLoader.LoadWeddingOutSceneAnimation();
        while (itor.MoveNext())
            yield return null;

        // Room types 1 and 2 both load the exterior stage; any other value loads nothing, and the
        // component is added to whatever scene is current.
        if (roomType == 1)
        {
            itor = SceneLoader.LoadStageScene("Stage_wedding_e_outside");
            while (itor.MoveNext())
                yield return null;
        }
        else if (roomType == 2)
        {
            itor = SceneLoader.LoadStageScene("Stage_wedding_e_outside");
            while (itor.MoveNext())
                yield return null;
        }

        WeddingOutScene curScene = null;
        if (CSceneBehaviour.Current != null)
        {
            curScene = CSceneBehaviour.Current.gameObject.AddComponent<WeddingOutScene>(); 
        }

        itor = MyWeddingRoomData.CreateAllWeddingPlayer();
        while (itor.MoveNext())
            yield return null;

        if (curScene != null)
        {
            // PlayerEnterScene is called directly here rather than through SendMessage, after all
            // wedding players exist.
            curScene.PlayerEnterScene(true);
        }

        MyWeddingRoomData.m_IsCreatingRoom = false;

        // Once the wedding has started the wedding room UI is not shown, but the overlay is hidden
        // either way.
        if (!MyWeddingRoomData.m_StartWedding)
        {
            itor = UIMgr.ShowUIAsync(UIFlag.UI_WeddingRoom);
            while (itor.MoveNext())
                yield return null;
        }

        SwitchingControl.HideSwitching();
    }

    /// <summary>
    /// 切换到婚礼进行时
    /// </summary>
    public static IEnumerator SwitchToWeddingInRoom(byte roomType)
    {
        // 停止室外大厅背景音乐
        MediaPlayerControl.StopMusic();

        // WeddingStart runs first. The coroutine then polls once per frame until any exterior
        // build still in progress clears m_IsCreatingRoom, so the interior does not load over a
        // half-built exterior.
        MyWeddingRoomData.WeddingStart();
        while (MyWeddingRoomData.m_IsCreatingRoom)
        {
            yield return null;
        }

        IEnumerator itor = SwitchingControl.ShowSwitching();
        while (itor.MoveNext())
            yield return null;

        UIMgr.DestoryAllUI();
        AnimationLoader.ClearRoomSceneAnimation();
        AnimationLoader.ClearStageSceneAnimation();
        AnimationLoader.ClearGuideSceneAnimation();
        AnimationLoader.ClearWeddingOutSceneAnimation();
        AnimationLoader.ClearStudioSceneAnimation();

        // As with the exterior, types 1 and 2 load the same interior stage and other values load
        // nothing.
        if (roomType == 1)
        {
            itor = SceneLoader.LoadStageScene("Stage_wedding_e_inside");
            while (itor.MoveNext())
                yield return null;
        }
        else if (roomType == 2)
        {
            itor = SceneLoader.LoadStageScene("Stage_wedding_e_inside");
            while (itor.MoveNext())
                yield return null;
        }

        if (CSceneBehaviour.Current != null)
        {
            WeddingInScene weddingScene = CSceneBehaviour.Current.gameObject.AddComponent<WeddingInScene>();
            if (weddingScene != null)
            {
                itor = weddingScene.PlayerEnterScene(true);
                while (itor.MoveNext())
                    yield return null;
            }
        }

        itor = UIMgr.ShowUIAsync(UIFlag.UI_WeddingStart);
        while (itor.MoveNext())
            yield return null;

        // WeddingEnd runs only after the wedding start UI has finished showing, just before the
        // overlay is hidden.
        MyWeddingRoomData.WeddingEnd();
        SwitchingControl.HideSwitching();
    }

    /// <summary>
    /// 切换到心愿工作室
    /// </summary>
    public static IEnumerator SwitchToStudio()
    {
        // m_IsCreatingStudio stays true until after the overlay is hidden, the very last step.
        StudioData.m_IsCreatingStudio = true;

        IEnumerator itor = SwitchingControl.ShowSwitching();
        while (itor.MoveNext())
            yield return null;

        UIMgr.DestoryAllUI();

        AnimationLoader.ClearRoomSceneAnimation();
        AnimationLoader.ClearStageSceneAnimation();
        AnimationLoader.ClearGuideSceneAnimation();
        AnimationLoader.ClearWeddingOutSceneAnimation();

        itor = AnimationLoader.LoadStudioSceneAnimation();
        while (itor.MoveNext())
            yield return null;

        itor = SceneLoader.LoadStageScene("BJ");
        while (itor.MoveNext())
            yield return null;

        // Studio players and the NPC are created before StudioScene is added, the reverse of the
        // room and wedding order.
        itor = StudioData.CreateStudioPlayer();
        while (itor.MoveNext())
            yield return null;

        itor = StudioData.CreateStudioNPC();
        while (itor.MoveNext())
            yield return null;

        if (CSceneBehaviour.Current != null)
        {
            StudioScene studioscene = CSceneBehaviour.Current.gameObject.AddComponent<StudioScene>();
            if (studioscene != null)
            {
                studioscene.PlayerEnterScene(true);
            }
        }
        itor = UIMgr.ShowUIAsync(UIFlag.UI_Studio_Interior);
        while (itor.MoveNext())
            yield return null;
 
        SwitchingControl.HideSwitching();

        StudioData.m_IsCreatingStudio = false;
    }

    /// <summary>
    /// 切换到游乐场
    /// </summary>
    public static IEnumerator SwitchToAmusement()
    {
        AmusementData.m_IsCreatingRoom = true;
        // m_ReadyPrepareRoom is false for the whole build and becomes true only as the final step.
        AmusementData.m_ReadyPrepareRoom = false;

        IEnumerator itor = SwitchingControl.ShowSwitching();
        while (itor.MoveNext())
            yield return null;

        UIMgr.DestoryAllUI();

        AnimationLoader.ClearRoomSceneAnimation();
        AnimationLoader.ClearStageSceneAnimation();
        AnimationLoader.ClearStudioSceneAnimation();
        AnimationLoader.ClearGuideSceneAnimation();

        // The amusement scenes load the wedding exterior animation set.
        itor = AnimationLoader.LoadWeddingOutSceneAnimation();
        while (itor.MoveNext())
            yield return null;

        // The Unity scene name comes from the static table by m_SceneId; an unknown id loads no
        // scene, and everything after runs on the current one.
        AmusementSceneData sceneInfo = StaticData.AmusementMgr.GetAmusementSceneByID(AmusementData.m_SceneId);
        if (sceneInfo != null)
        {
            itor = SceneLoader.LoadStageScene(sceneInfo.m_UnityName);
            while (itor.MoveNext())
                yield return null;
        }

        AmusementScene curScene = null;
        if (CSceneBehaviour.Current != null)
        {
            curScene = CSceneBehaviour.Current.gameObject.AddComponent<AmusementScene>();
        }

        itor = AmusementData.CreateAllAmusementPlayer();
        while (itor.MoveNext())
            yield return null;

        if (curScene != null)
        {
            curScene.PlayerEnterScene(true);
        }

        // Device invite types, pending actions and events are applied only after all players exist
        // and scene entry has run.
        AmusementData.SetAllDeviceInviteType();
        AmusementData.DoAllAmusementAction();
        AmusementData.DoAllAmusementEvent();

        AmusementData.m_IsCreatingRoom = false;

        itor = UIMgr.ShowUIAsync(UIFlag.UI_AmusementRoom);
        while (itor.MoveNext())
            yield return null;

        // The condition reduces to type not 2 or not first entry. For example, m_RoomType 2 with
        // m_ConstellationFirstEnter true leaves the overlay up, while type 2 with false, or any
        // other type, hides it.
        if (AmusementData.m_RoomType != 2 || (AmusementData.m_RoomType == 2 && !AmusementData.m_ConstellationFirstEnter))
        {
            SwitchingControl.HideSwitching();
        }

        AmusementData.m_ReadyPrepareRoom = true;
    }

    /// <summary>
    /// 切换到邂逅场景
    /// </summary>
    public static IEnumerator SwitchToEncounter()
    {
        // 停止室外大厅背景音乐
        MediaPlayerControl.StopMusic();

        // m_IsCreatingRoom is cleared only after the encounter UI has been shown, just before the
        // overlay is hidden.
        EncounterData.m_IsCreatingRoom = true;

        IEnumerator itor = SwitchingControl.ShowSwitching();
        while (itor.MoveNext())
            yield return null;

        UIMgr.DestoryAllUI();

        AnimationLoader.ClearRoomSceneAnimation();
        AnimationLoader.ClearStageSceneAnimation();
        AnimationLoader.ClearGuideSceneAnimation();
        AnimationLoader.ClearWeddingOutSceneAnimation();
        AnimationLoader.ClearStudioSceneAnimation();

        itor = SceneLoader.LoadStageScene("xiehou");
        while (itor.MoveNext())
            yield return null;

        if (CSceneBehaviour.Current != null)
        {
            EncounterScene encounterScene = CSceneBehaviour.Current.gameObject.AddComponent<EncounterScene>();
            if (encounterScene != null)
            {
                itor = encounterScene.PlayerEnterScene(true);
                while (itor.MoveNext())
                    yield return null;
            }
        }

        itor = UIMgr.ShowUIAsync(UIFlag.UI_EncounterStart);
        while (itor.MoveNext())
            yield return null;

        EncounterData.m_IsCreatingRoom = false;
        SwitchingControl.HideSwitching();
    }

    /// <summary>
    /// Only the main player's UI role camera is destroyed; nothing else on the player is touched.
    /// </summary>
    private void HidePlayer()
    {
        NewPlayer player = NewPlayer.MainPlayer;
        if (player != null)
        {
            player.DestroyUIRoleCamera();
            player = null;
        }
    }

    void OnOpenBoxResult(GameMsgBase msg)
    {
        // A direct cast throws on a wrong message type, so the null check only screens out a null
        // message.
        GameMSG_S2C_OpenBoxResult result = (GameMSG_S2C_OpenBoxResult)msg;
        if (result != null)
        {
            RewardWndParam param = new RewardWndParam();
            param.m_type = RewardWndType.OpenBox;
            param.m_PlayAni = true;
            param.m_money = 0;
            param.m_rewards = result.m_ItemList;

            // m_str is not set for a box result, so the value RewardWndParam starts with is passed
            // as the fourth argument.
            MsgBoxData.AddMsg(MsgBoxInfoType.Message, UIFlag.UI_Reward, param, param.m_str);
        }
    }

    void OnOpenPackageResult(GameMsgBase msg)
    {
        GameMSG_S2C_OpenPackageResult result = (GameMSG_S2C_OpenPackageResult)msg;
        if (result != null)
        {
            RewardWndParam param = new RewardWndParam();
            param.m_type = RewardWndType.OpenPackage;
            param.m_PlayAni = true;
            // Package results carry money as well as items, while box results report 0 money.
            param.m_money = result.m_Money;
            param.m_rewards = result.m_ItemList;

            MsgBoxData.AddMsg(MsgBoxInfoType.Message, UIFlag.UI_Reward, param, param.m_str);
        }
    }

    void OnLevelUpReward(GameMsgBase msg)
    {
        GameMSG_S2C_LevelUpReward result = (GameMSG_S2C_LevelUpReward)msg;
        if (result != null)
        {
            // The reward comes from the VIP privilege table for the new level, not from the
            // message, and an unknown level shows nothing; for level 3, m_str becomes "3" and is
            // passed as the fourth argument.
            CVIPPrivilegeInfo vipInfo = VIPData.Instance.GetVIPPrivilegeInfoByLevel(result.m_nVIPLevel);
            if (vipInfo != null)
            {
                RewardWndParam param = new RewardWndParam();
                param.m_type = RewardWndType.VIPLevelUp;
                param.m_money = vipInfo.m_nMoney;
                param.m_rewards = vipInfo.m_listItem;
                param.m_str = result.m_nVIPLevel.ToString();

                MsgBoxData.AddMsg(MsgBoxInfoType.Message, UIFlag.UI_Reward, param, param.m_str);
            }
        }
    }

    void OnUpdateVIPInfo(GameMsgBase msg)
    {
        GameMsg_S2C_UpdateVIPInfo result = (GameMsg_S2C_UpdateVIPInfo)msg;
        if (result != null)
        {
            VIPData.Instance.VIPInfo = result.m_vipInfo;

            // RefreshMainPlayerVIP uses NewPlayer.MainPlayer without a null check, so this handler
            // expects a main player to exist.
            RefreshMainPlayerVIP();
        }
    }

    void RefreshMainPlayerVIP()
    {
        NewPlayer.MainPlayer.SetRoleAttrVIPInfo(VIPData.Instance.VIPInfo.m_bValid, VIPData.Instance.VIPInfo.m_nLevel);
        NewPlayer.MainPlayer.RefreshVIPIcon();
        NewPlayer.MainPlayer.RefreshVIPAnimation();


        // The room's copy of the main player's VIP state is updated by role id, the same call that
        // OnNotifyRoleVIPInfoChanged makes for other roles.
        RoomData.RefreshVIPInfo(NewPlayer.MainPlayer.RoleAttr.RoleID, VIPData.Instance.VIPInfo.m_bValid, VIPData.Instance.VIPInfo.m_nLevel);
    }

    void OnGetRoomEndReward(GameMsgBase msg)
    {
        GameMsg_S2C_RoomReward result = (GameMsg_S2C_RoomReward)msg;

        RewardWndParam param = new RewardWndParam();
        param.m_type         = RewardWndType.RoomEndReward;
        param.m_money        = 0;
        param.m_rewards      = result.m_RewardList;

        // The reward is stored on RoomData for later use rather than shown at once.
        RoomData.RoomEndReward = param;
    }

    void OnGetFestivalFreeGift(GameMsgBase msg)
    {
        // Each festival handler casts to its reply type and hands the whole message to
        // AllActivityData.
        GameMsg_S2C_GetFestivalFreeGiftInfoSuc result = (GameMsg_S2C_GetFestivalFreeGiftInfoSuc)msg;
        AllActivityData.SerializeFestivalFreeGift(result);
    }

    void OnGetFestivalWish(GameMsgBase msg)
    {
        GameMsg_S2C_GetFestivalWishInfoSuc result = (GameMsg_S2C_GetFestivalWishInfoSuc)msg;
        AllActivityData.SerializeFestivalWish(result);
    }

    void OnGetFestivalBless(GameMsgBase msg)
    {
        GameMsg_S2C_GetFestivalBlessInfoSuc result = (GameMsg_S2C_GetFestivalBlessInfoSuc)msg;
        AllActivityData.SerializeFestivalBless(result);
    }
    /// <summary>
    /// 领取节日免费赠品成功
    /// </summary>
    void OnGetFestivalGift(GameMsgBase msg)
    {
        GameMsg_S2C_GetFestivalGiftSuc result = (GameMsg_S2C_GetFestivalGiftSuc)msg;
        AllActivityData.GetFestivalFreeGift(result.m_Index);
    }

    void OnGetNextWishInfo(GameMsgBase msg)
    {
        GameMsg_S2C_FestivalWishSuc result = (GameMsg_S2C_FestivalWishSuc)msg;
        // The five next-wish values are passed separately, in the order the message holds them.
        AllActivityData.SetNextWishReward(result.m_NextGiftList, result.m_NextGiftMoney, result.m_NextMysterious, result.m_NextCount, result.m_NextCard);
    }

    /// <summary>
    /// 收到直播间节目信息
    /// </summary>
    void OnGetActivityExtraDataSuc(GameMsgBase bmsg)
    {
        GameMsg_S2C_GetExtraActivityInfoSuc result = (GameMsg_S2C_GetExtraActivityInfoSuc)bmsg;

        // Only the amusement scene id is taken from the reply.
        ActivityExtraData.SerializeExtraData(result.m_AmuseSceneID);
    }


    /// <summary>
    /// 领取祝福奖励成功
    /// </summary>
    void OnGetBlessRewardSuc(GameMsgBase msg)
    {
        GameMsg_S2C_GetFestivalBlessRewardSuc result = (GameMsg_S2C_GetFestivalBlessRewardSuc)msg;
        AllActivityData.GetBlessReward(result.m_Index);
    }

    /// <summary>
    /// 收到好友祝福
    /// </summary>
    void OnGetBlessFromFriend(GameMsgBase msg)
    {
        GameMsg_S2C_GetBlessFromFriend result = (GameMsg_S2C_GetBlessFromFriend)msg;
        AllActivityData.GetNewBless(result.m_FriendName, result.m_BlessType);
    }

    /// <summary>
    /// 祝福好友发奖励
    /// </summary>
    void OnGetBlessFriendReward(GameMsgBase msg)
    {
        GameMsg_S2C_BlessFriendSuc result = (GameMsg_S2C_BlessFriendSuc)msg;

        RewardWndParam param     = new RewardWndParam();
        param.m_type             = RewardWndType.BlessReward;
        param.m_money            = result.m_RewardMoney;
        param.m_rewards          = result.m_RewardList;

        MsgBoxData.AddMsg(MsgBoxInfoType.Message, UIFlag.UI_Reward, param, SystemTips.GetTipsContent("Festival_BlessTitle"));
    }
    void OnChangeEquipItemFail(GameMsgBase msg)
    {
        GameMSG_S2C_ChangeEquipItemFail result = (GameMSG_S2C_ChangeEquipItemFail)msg;

        // The tip key is built from the error code, so error 5 looks up "ItemError_5".
        TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("ItemError_"+result.m_nError.ToString()), null);
    }


    void OnNotifyRoleVIPInfoChanged(GameMsgBase msg)
    {
        GameMSG_S2C_NotifyRoleVIPInfoChanged result = (GameMSG_S2C_NotifyRoleVIPInfoChanged)msg;
        if (result != null)
        {
            // Updates another role's VIP data inside the room by id; the local VIPData is left
            // alone.
            RoomData.RefreshVIPInfo(result.m_nRoleID, result.m_bIsVIP, result.m_nVIPLevel);
        }
    }

    /// <summary>
    /// 收到摇一摇玩家数据
    /// </summary>
    void OnGetLuckDrawData(GameMsgBase msg)
    {
        GameMsg_S2C_SyncLuckDrawRes result = (GameMsg_S2C_SyncLuckDrawRes)msg;

        //如果是版本刷新，提醒玩家
        if (LuckDrawData.m_LuckDrawVersion >= 0 && CSceneBehaviour.Current != null)
        {
            // The prompt check reads the version held before this message is applied, because
            // SerializeLuckDraw runs afterwards. A negative version, no current scene, a
            // StageScene component or an active match each suppress the prompt.
            StageScene currentScene = CSceneBehaviour.Current.gameObject.GetComponent<StageScene>();
            if (currentScene == null && !RoomData.HasInMatch)
            {
                string strContent = SystemTips.GetTipsContent("LuckDraw_NeedRefresh");
                TipsBoxControl.ShowOKTipsBox(strContent, null);
            }
        }

        // The new data is stored whether or not the prompt was shown.
        LuckDrawData.SerializeLuckDraw(result);
    }

    /// <summary>
    /// 收到摇一摇兑换数据
    /// </summary>
    void OnGetLuckExchangeData(GameMsgBase msg)
    {
        GameMsg_S2C_SyncLuckExchangeRes result = (GameMsg_S2C_SyncLuckExchangeRes)msg;
        LuckDrawData.SerializeLuckExchange(result);
    }

    /// <summary>
    /// 摇一摇成功
    /// </summary>
    void OnGetLuckDrawRewardSuc(GameMsgBase msg)
    {
        GameMsg_S2C_DoLuckDrawSuc result = (GameMsg_S2C_DoLuckDrawSuc)msg;
        // Only the free chance count is taken from the success reply.
        LuckDrawData.m_FreeChance = result.m_FreeChance;
    }
}

/*
 * Drives the dance result screen. On show, it fills the rank rows and the local player's detail
 * from RoomData, attaches photo capture, and plays the result FSM for dancers. It also shows any
 * end-of-room reward and restarts a 30-second countdown. Rank filling branches on song mode:
 * heart-beat mode groups by heart-beat team and uses HeartBeatScoreUI_Control, while other modes
 * use single placing or red/blue grouping plus the team result panel. When the countdown ends or
 * the back button is clicked, OnQuitResult picks an audition, normal-room or live-room exit, and
 * mInQuiting makes that exit run once and stops the countdown.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;

/// <summary>
/// 舞蹈结算界面
/// </summary>
public class MatchResultUI_Control : UIWnd
{
    [SerializeField]
    private UILabel m_LabelTime;
    /// <summary>
    /// In single mode the rows are indexed by place minus one; in team and heart-beat modes the
    /// winning team fills the first rows and the losing team follows.
    /// </summary>
    [SerializeField]
    private MatchResultUI_Rank[] m_MatchRank;
    [SerializeField]
    private MatchResultUI_Detail m_MatchDetail;
    [SerializeField]
    private UISprite m_MyRank;
    [SerializeField]
    private UISprite m_MyGrade;
    [SerializeField]
    private GameObject m_DoubleS;
    [SerializeField]
    private PlayMakerFSM m_FSM;
    [SerializeField]
    private Transform m_PhotoCaptureDock;
    [SerializeField]
    private TeamMatchResultUI_Control mTeamMatchResultCtrl;
    [SerializeField]
    private HeartBeatScoreUI_Control m_HeartBeatResult;

    /// <summary>
    /// 游戏中心按钮，已失效
    /// </summary>
    [SerializeField]
    private UIImageButton m_GameCenterBtn;
    /// <summary>
    /// 结算界面等待返回
    /// </summary>
    private float mWaitTime = 30.0f;
    // 是否正在退出结算界面
    private bool mInQuiting;

    public override void OnShowWnd(WndData wndData)
    {
        CSceneBehaviour.Current.CameraNoFocus();
        PrepareRankInfo();
        PhotoCaptureControl.AttachPhotoCapture(
            m_PhotoCaptureDock, false, null, null);
        base.OnShowWnd(wndData);

        // The result FSM is shown and played only for a dancer; when RoomData.Me is null or
        // another role, its object is hidden.
        if (RoomData.Me != null && RoomData.Me.RoleType == RoleRoomType.Dancer)
        {
            m_FSM.gameObject.SetActive(true);
            m_FSM.Fsm.Event("play");
        }
        else
        {
            m_FSM.gameObject.SetActive(false);
        }

        // The reward window is shown over this screen only when an end-of-room reward was
        // received.
        if (RoomData.RoomEndReward != null)
        {
            UIMgr.ShowUISync(UIFlag.UI_Reward, RoomData.RoomEndReward);
        }

        // Reset on every show so the countdown runs again and the one-time exit guard in
        // AuditionQuit and QuitResult is cleared.
        mInQuiting = false;
        mWaitTime = 30.0f;
        m_GameCenterBtn.gameObject.SetActive(false); 
    }

    public override void OnHideWnd()
    {
        // Undoes the photo capture attachment made in OnShowWnd.
        PhotoCaptureControl.DettachPhotoCapture();
        base.OnHideWnd();
    }

    public void RequestCompareWithOther(RoomMark markInfo, RoomPlayer playerInfo)
    {
        // Hands another player's mark to the detail panel for its versus view.
        m_MatchDetail.SetVsOtherDetail(markInfo, playerInfo);
    }

    /// <summary>
    /// Fills the rank information lists.
    /// </summary>
    private void PrepareRankInfo()
    {
        // 比赛分数统计
        m_MatchDetail.SetStaticLabel(RoomData.PlaySongMode);

        // 心动模式结算
        if (RoomData.PlaySongMode != SongMode.HeartBeat)
        {
            // Counts placed dancers; afterwards every row from this count onward is hidden. E.g.
            // with three placed players, places 1 to 3 fill rows 0 to 2 and row 3 is hidden.
            int teamCount = 0;
            RoomDanceMode danceMode = RoomData.DanceMode;
            switch (danceMode)
            {
                case RoomDanceMode.SINGLE:
                    for (int i = 0; i < 4; i++)
                    {
                        RoomPlayer player = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, i);
                        if (player != null && player.MarkInfo.Place > 0)
                        {
                            teamCount++;
                            bool isMyself = (player == RoomData.Me) ? true : false;
                            // The row index is Place - 1, so a placing of 1 goes to row 0.
                            m_MatchRank[player.MarkInfo.Place - 1].gameObject.SetActive(true);
                            m_MatchRank[player.MarkInfo.Place - 1].RefreshResult(player, isMyself);
                            if (player == RoomData.Me)
                            {
                                ShowDetail(player.MarkInfo);
                            }
                        }
                    }

                    for (; teamCount < m_MatchRank.Length; teamCount++)
                    {
                        m_MatchRank[teamCount].gameObject.SetActive(false);
                    }

                    // 自己显示复选框
                    if (RoomData.Me != null && RoomData.Me.RoleType == RoleRoomType.Dancer)
                    {
                        if (RoomData.Me.MarkInfo.Place != 1)
                        {
                            m_MatchRank[0].RankCheckbox.CheckedInstantly = true;
                        }
                        else if (m_MatchRank[1].gameObject.activeSelf)
                        {
                            m_MatchRank[1].RankCheckbox.CheckedInstantly = true;
                        }
                    }
                    break;
                case RoomDanceMode.TEAM:
                    PrepareTeamRankInfo();
                    break;
            }
            // 双人团队模式队伍分数统计
            mTeamMatchResultCtrl.gameObject.SetActive(true);
            mTeamMatchResultCtrl.ShowTeamInfo();
            // 禁用心动模式结算节目
            m_HeartBeatResult.gameObject.SetActive(false);
        }
        else
        {
            // 心动模式
            PrepareHeartBeatRankInfo();
            // Activated before InitHeartBeatResult so the panel's FSM and rows are live when
            // filled.
            m_HeartBeatResult.gameObject.SetActive(true);
            m_HeartBeatResult.InitHeartBeatResult();
            // 禁用双人队伍结果
            mTeamMatchResultCtrl.gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// 获取团队结果
    /// </summary>
    private void PrepareTeamRankInfo()
    {
        // Indexed by team color; slot 0 is created but skipped when sorting and when filling rows.
        List<RoomPlayer>[] groupList = new List<RoomPlayer>[3];
        for (int i = 0; i < 3; i++)
        {
            groupList[i] = new List<RoomPlayer>();
        }

        int teamCount = 0;

        // Per-color total of the Mark of each placed member.
        uint[] score = new uint[3];
        for (int i = 0; i < 4; i++)
        {
            RoomPlayer player = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, i);
            if (player != null && player.MarkInfo.Place > 0)
            {
                teamCount++;
                groupList[(int)player.TeamColor].Add(player);
                score[(int)player.TeamColor] += player.MarkInfo.Mark;
            }
        }

        for (int i = 0; i < 3; i++)
        {
            if (i == 0)
            {
                continue;
            }

            groupList[i].Sort(delegate(RoomPlayer a, RoomPlayer b)
            {
                return a.MarkInfo.Place.CompareTo(b.MarkInfo.Place);
            });
        }

        // Red wins ties, since blue is chosen only with a strictly higher total; e.g. red 5000 and
        // blue 5000 gives red.
        RoomTeamColor winningColor = RoomTeamColor.RED;

        if (score[(int)winningColor] < score[(int)RoomTeamColor.BLUE])
        {
            winningColor = RoomTeamColor.BLUE;
        }

        int Idx = 0;
        bool isBegin = false;
        bool isWinner = true;

        // Winners take rows 0 to winnerCount-1 in place order, and losers start at row
        // winnerCount. E.g. two winners and two losers put the first loser in row 2. isBegin flags
        // the first row of each team.
        for (int i = 1; i < 3; i++)
        {
            RoomPlayer player = null;
            isWinner = true;
            if (i != (int)winningColor)
            {
                isWinner = false;
            }

            for (int j = 0; j < groupList[i].Count; j++)
            {
                isBegin = false;
                player = groupList[i][j];
                Idx = j;

                if (j == 0)
                {
                    isBegin = true;
                }

                if (isWinner == false)
                {
                    Idx += groupList[(int)winningColor].Count;
                }

                bool isMyself = (player == RoomData.Me) ? true : false;
                m_MatchRank[Idx].gameObject.SetActive(true);
                m_MatchRank[Idx].RefreshResult(player, isMyself);
                m_MatchRank[Idx].RefreshTeamResult(isWinner, isBegin);
                if (player == RoomData.Me)
                {
                    ShowDetail(player.MarkInfo);
                }
            }
        }


        // 自己显示复选框
        if (RoomData.Me.TeamColor != winningColor)
        {
            m_MatchRank[0].RankCheckbox.CheckedInstantly = true;
        }
        else if (m_MatchRank[groupList[(int)winningColor].Count].gameObject.activeSelf)
        {
            m_MatchRank[groupList[(int)winningColor].Count].RankCheckbox.CheckedInstantly = true;
        }

        // Hides every row past the number of placed dancers.
        for (; teamCount < m_MatchRank.Length; teamCount++)
        {
            m_MatchRank[teamCount].gameObject.SetActive(false);
        }
    }

    private void PrepareHeartBeatRankInfo()
    {
        // Uses the same row layout as PrepareTeamRankInfo, but players are grouped by HBTeam and
        // the winning team comes from RoomData.IsHeartBeatWinner instead of summed marks.
        List<RoomPlayer>[] groupList = new List<RoomPlayer>[3];
        for (int i = 0; i < 3; i++)
        {
            groupList[i] = new List<RoomPlayer>();
        }

        int teamCount = 0;

        uint[] score = new uint[3];
        for (int i = 0; i < 4; i++)
        {
            RoomPlayer player = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, i);
            if (player != null && player.MarkInfo.Place > 0)
            {
                teamCount++;
                groupList[(int)player.HBTeam].Add(player);
                score[(int)player.HBTeam] += player.MarkInfo.Mark;
            }
        }

        for (int i = 0; i < 3; i++)
        {
            if (i == 0)
            {
                continue;
            }

            groupList[i].Sort(delegate(RoomPlayer a, RoomPlayer b)
            {
                return a.MarkInfo.Place.CompareTo(b.MarkInfo.Place);
            });
        }

        // LEFT is kept unless RoomData says it did not win, in which case RIGHT is the winner.
        HeartBeatTeam winningTeam = HeartBeatTeam.LEFT;

        if (!RoomData.IsHeartBeatWinner((byte)winningTeam))
        {
            winningTeam = HeartBeatTeam.RIGHT;
        }

        int Idx = 0;
        bool isBegin = false;
        bool isWinner = true;
        for (int i = 1; i < 3; i++)
        {
            RoomPlayer player = null;
            isWinner = true;
            if (i != (int)winningTeam)
            {
                isWinner = false;
            }

            for (int j = 0; j < groupList[i].Count; j++)
            {
                isBegin = false;
                player = groupList[i][j];
                Idx = j;

                if (j == 0)
                {
                    isBegin = true;
                }

                if (isWinner == false)
                {
                    Idx += groupList[(int)winningTeam].Count;
                }

                bool isMyself = (player == RoomData.Me) ? true : false;
                m_MatchRank[Idx].gameObject.SetActive(true);
                m_MatchRank[Idx].RefreshResult(player, isMyself);
                m_MatchRank[Idx].RefreshTeamResult(isWinner, isBegin);
                if (player == RoomData.Me)
                {
                    ShowDetail(player.MarkInfo);
                }
            }
        }

        // 自己显示复选框
        if (RoomData.Me.HBTeam != winningTeam)
        {
            m_MatchRank[0].RankCheckbox.CheckedInstantly = true;
        }
        else if (m_MatchRank[groupList[(int)winningTeam].Count].gameObject.activeSelf)
        {
            m_MatchRank[groupList[(int)winningTeam].Count].RankCheckbox.CheckedInstantly = true;
        }

        for (; teamCount < m_MatchRank.Length; teamCount++)
        {
            m_MatchRank[teamCount].gameObject.SetActive(false);
        }
    }

    private void Update()
    {
        // The countdown stops once an exit path has set mInQuiting.
        if (!mInQuiting)
        {
            // 倒计时
            mWaitTime -= Time.deltaTime;
            if (mWaitTime <= 0)
            {
                // Each exit path sets mInQuiting first, so this fires only once per show.
                OnQuitResult();
            }
            else
            {
                // The display rounds up and pads to two digits: 12.3 seconds left shows "13", and
                // 0.4 shows "01".
                int displayTime = (int)mWaitTime + 1;
                m_LabelTime.text = displayTime.ToString("D2");
            }
        }
    }

    private void ShowDetail(RoomMark markInfo)
    {
        m_MatchDetail.SetMyselfDetail(markInfo);
        // Any place other than 1, 2 or 3, including 0, uses the fourth-place sprite.
        if (markInfo.Place == 1)
        {
            m_MyRank.spriteName = "pingfen_diyi";
        }
        else if (markInfo.Place == 2)
        {
            m_MyRank.spriteName = "pingfen_dier";
        }
        else if (markInfo.Place == 3)
        {
            m_MyRank.spriteName = "pingfen_disan";
        }
        else
        {
            m_MyRank.spriteName = "pingfen_disi";
        }

        // Both grade visuals are reset before choosing; a grade outside D to SS keeps whatever
        // sprite name was set before.
        m_DoubleS.SetActive(false);
        m_MyGrade.gameObject.SetActive(true);

        if (markInfo.Grade == RoomDanceGrade.D)
        {
            m_MyGrade.spriteName = "pingfen_dad";
        }
        else if (markInfo.Grade == RoomDanceGrade.C)
        {
            m_MyGrade.spriteName = "panding_dac";
        }
        else if (markInfo.Grade == RoomDanceGrade.B)
        {
            m_MyGrade.spriteName = "pingfen_dab";
        }
        else if (markInfo.Grade == RoomDanceGrade.A)
        {
            m_MyGrade.spriteName = "pingfen_daa";
        }
        else if (markInfo.Grade == RoomDanceGrade.S)
        {
            m_MyGrade.spriteName = "pingfen_das";
        }
        else if (markInfo.Grade == RoomDanceGrade.SS)
        {
            // SS hides the grade sprite and shows a separate double-S object. The grade sprite is
            // turned back on for other grades.
            m_MyGrade.gameObject.SetActive(false);
            m_DoubleS.SetActive(true);
        }

    }

    private void OnBackClick(GameObject obj)
    {
        // The back button takes the same exit path as the countdown running out.
        OnQuitResult();
    }

    private void OnQuitResult()
    {
        // Audition mode is checked first; any room type other than Normal goes to the live room
        // and live lobby.
        if (RoomData.InAuditionMode)
        {// 试镜
            AuditionQuit();
        }
        else if (RoomData.RoomType == CreateRoomType.Normal)
        {
            QuitResult(UIFlag.UI_Room, UIFlag.UI_Lobby);
        }
        else
        {
            QuitResult(UIFlag.UI_LiveRoom, UIFlag.UI_LiveLobby);
        }
    }
    /// <summary>
    /// 退出试镜结算界面
    /// </summary>
    private void AuditionQuit()
    {
        if (!mInQuiting)
        {
            mInQuiting = true;
            // If RoomData reports the room as already quit, the room data is destroyed and the
            // client returns to the world at the live lobby with the quit tips. Otherwise it sends
            // the mark-award quit, resets the room, and asks the server to leave the room with
            // m_nQuitTo set to 2.
            if (RoomData.HasQuit)
            {
                BackToWorldData backData = new BackToWorldData();
                backData.m_strTips = RoomData.QuitTips();
                RoomData.DestroyRoom();
                // The coroutine runs on MainGame.maingame rather than this component, so it does
                // not stop if this window's GameObject is deactivated or destroyed.
                MainGame.maingame.StartCoroutine(
                    MainLogic.BackToWorld(UIFlag.UI_LiveLobby, backData));
            }
            else
            {
                MainLogic.SendMsg(new GameMsg_C2S_QuitMarkAward()
                {
                    m_nRoomType = (byte)(RoomData.RoomType)
                });

                RoomData.ResetRoom();

                GameMsg_C2S_QuitRoom opMsg = new GameMsg_C2S_QuitRoom();
                opMsg.m_nQuitTo = 2;
                MainLogic.SendMsg(opMsg);
            }
        }
    }

    /// <param name="uisFrom">normal quit.</param>
    /// <param name="uiGo">Lobby flag.</param>
    private void QuitResult(UIFlag uisFrom, UIFlag uiGo)
    {
        // uisFrom is the room UI to return to while the room still exists; uiGo is the lobby used
        // when the room has already been quit.
        if (!mInQuiting)
        {
            mInQuiting = true;
            if (RoomData.HasQuit)
            {
                BackToWorldData backData = new BackToWorldData();
                backData.m_strTips = RoomData.QuitTips();
                RoomData.DestroyRoom();
                MainGame.maingame.StartCoroutine(
                    MainLogic.BackToWorld(uiGo, backData));
            }
            else
            {
                MainLogic.SendMsg(new GameMsg_C2S_QuitMarkAward()
                {
                    m_nRoomType = (byte)(RoomData.RoomType)
                });
                MainGame.maingame.StartCoroutine(
                    SwitchToRoom(uisFrom));
            }
        }
    }

    /// <summary>
    /// Switch back to the room UI given by flag.
    /// </summary>
    private IEnumerator SwitchToRoom(UIFlag flag)
    {
        // Resets the room data and marks it as being created until the scene and UI are rebuilt
        // below; IsCreatingRoom is cleared only after the room UI is prepared and positioned.
        RoomData.ResetRoom();
        RoomData.IsCreatingRoom = true;
        // Each nested iterator is stepped by hand inside this coroutine, waiting one frame per
        // step, so the steps run strictly in order.
        IEnumerator itor = SwitchingControl.ShowSwitching();
        while (itor.MoveNext())
        {
            yield return null;
        }
        // Runs once the switching overlay is up: all UI is destroyed and the stage animations are
        // cleared before the room animations load.
        UIMgr.DestoryAllUI();
        AnimationLoader.ClearStageSceneAnimation();
        itor = AnimationLoader.LoadRoomSceneAnimation();
        while (itor.MoveNext())
        {
            yield return null;
        }

        /* 服装还原需要异步执行 */
        if ((RoomData.RoomType != CreateRoomType.Normal
            && RoomData.RoomType != CreateRoomType.ProcGuide)
            && RoomData.UseDefaultCloth)
        {
            for (int i = 0; i < 4; i++)
            {
                NewPlayer player = RoomData.GetRoomPlayerByPos(i);
                if (player != null)
                {
                    List<CEquipItem> clothList = RoomData.GetDefaultCloth(player.RoleAttr.IsBoy);
                    if (player != null)
                        itor = player.RevertBodyAsync(false);
                    while (itor.MoveNext())
                        yield return null;
                }
            }
        }
        itor = SceneLoader.LoadStageScene("Room_modify");
        while (itor.MoveNext())
        {
            yield return null;
        }

        RoomScene curScene = null;
        // The RoomScene component is added only if a current scene exists; it later supplies the
        // screen positions for the players.
        if (CSceneBehaviour.Current != null)
        {
            curScene = CSceneBehaviour.Current.gameObject.AddComponent<RoomScene>();
        }

        itor = UIMgr.PrepareUIAsync(flag);
        while (itor.MoveNext())
        {
            yield return null;
        }

        // RequireReceiver makes Unity log an error if no component on the scene object has a
        // PlayerEnterScene method.
        CSceneBehaviour.Current.gameObject.SendMessage("PlayerEnterScene", true, SendMessageOptions.RequireReceiver);

        if (curScene != null)
        {
            // Player positions are set through the room controller that matches the flag; other
            // flags skip this step.
            if (flag == UIFlag.UI_Room)
            {
                RoomUI_Control.roomcontrol.InitPlayerPos(curScene.GetTransScreenPos());
            }
            else if (flag == UIFlag.UI_LiveRoom)
            {
                LiveRoomUI_Ctrl.roomcontrol.InitPlayerPos(curScene.GetTransScreenPos());
            }
        }

        RoomData.IsCreatingRoom = false;

        // The UI switch is skipped if the previous room was matched, but the switching overlay is
        // hidden either way.
        if (!RoomData.HasInMatch)//上个房间没匹配过
        {
            itor = UIMgr.SwitchUIAsync(flag);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        SwitchingControl.HideSwitching();
    }
}

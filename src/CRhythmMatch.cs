/*
 * Runs one rhythm-mode match on top of CMatchBase. OnAwake registers handlers for the server's
 * mark, effect and room-end messages. OnMatchPrepare sets up the dancer or audience view, and
 * SetMatchEvent turns the stage info into timeline events named after handler methods (countdown,
 * ball spawns, show time, round over, match end). The player's own scoring comes in through
 * HandleBeatMark and HandleRoundMark, which refresh the mark board and report to the server, while
 * sync messages update the other dancers. m_bMatchOpen gates the end path so music is cleared
 * once, and two show-time flags hold back rank animations.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class CRhythmMatch : CMatchBase
{
    #region 组件

    [SerializeField]
    private RhythmAnimation m_Animation;
    [SerializeField]
    private CMatchMarkBoard m_MarkBoard;
    [SerializeField]
    private Camera m_OperatorCam;
    [SerializeField]
    private GameObject m_btnQuitRoom;
    [SerializeField]
    private GameObject m_RankEffect;
    #endregion
    #region 属性
    /// <summary>
    /// StageInfo and StageDatail both return the same mStageInfo instance, which SetMatchEvent
    /// reads to build the timeline.
    /// </summary>
    public override CMatchStageInfo StageInfo
    {
        get
        {
            return mStageInfo;
        }
    }

    public CRhythmStageInfo StageDatail
    {
        get { return mStageInfo; }
    }

    public bool MatchOpen
    {
        get { return m_bMatchOpen; }
    }

    public bool IsDancer
    {
        get { return m_bIsDancer; }
    }
    #endregion 属性

    CRhythmStageInfo mStageInfo = new CRhythmStageInfo();
    CMatchLeadDance mLeadDance = new CMatchLeadDance();

    private bool m_bIsDancer;
    private bool m_bMatchOpen;
    /// <summary>
    /// True from OnShowTimeBegin to OnShowTimeEnd; while this flag or the one below is set,
    /// OnRankAction is not sent.
    /// </summary>
    private bool m_bIsShowTime;
    /// <summary>
    /// Set by a timeline event up to two rounds before show time begins, so rank animations stop
    /// early; it is cleared together with m_bIsShowTime.
    /// </summary>
    private bool m_bStopMissForShowTime;
    /// <summary>
    /// The last combo bonus level seen by HandleBeatMark; a report and an effect go out only when
    /// the level changes.
    /// </summary>
    private ContinuousBeatBonus m_OldBeatBonus;

    /// <summary>
    /// These counts are taken once in OnMatchBegin; combo changes are reported only if there is
    /// more than one dancer or any audience.
    /// </summary>
    private int m_nPlayernCount;
    private int m_nAudienceCount;

    float mShowResultDelayTime;

    #region 消息通知

    public override void OnAwake()
    {
        base.OnAwake();
        RegistRhythmMsg();
    }

    /// <summary>
    /// The animation and lead-dance updates run only after the start, while the base update runs on
    /// every call.
    /// </summary>
    public override void OnUpdate()
    {
        if (IsStart)
        {
            m_Animation.OnUpdate();

            mLeadDance.OnUpdate(DeltaTime);
        }
        base.OnUpdate();
    }
    #endregion

    /// <summary>
    /// The delay that ShowResult waits before opening the score UI.
    /// </summary>
    public override void SetShowResultDelayTime(float delayTime)
    {
        mShowResultDelayTime = delayTime;
    }
    
    #region 消息
    private void RegistRhythmMsg()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.S2C_SyncRoundMark, new NetMsgProcessor(OnSyncRoundMark));
        NetObserver.AddNetMsgProcessor(GameMsgType.S2C_EndRoom, new NetMsgProcessor(OnRoomEnd));
        NetObserver.AddNetMsgProcessor(GameMsgType.S2C_SyncEffectState, new NetMsgProcessor(OnEffectState));
        NetObserver.AddNetMsgProcessor(GameMsgType.S2C_GuanKaEndRoom, new NetMsgProcessor(OnRoomEnd));
    }

    private void OnSyncRoundMark(GameMsgBase msgbase)
    {
        GameMsg_S2C_SyncRoundMark msg = (GameMsg_S2C_SyncRoundMark)msgbase;

        // The mark is stored before the board is refreshed, so IsTopMark compares the new value,
        // and a dancer who reaches the top takes the lead.
        RoomData.ChangeMark(RoleRoomType.Dancer, msg.m_nDancerPos, msg.m_nRound, msg.m_nMark);

        //刷新队伍分数
        m_MarkBoard.RefreshMark(msg.m_nDancerPos);

        if (m_MarkBoard.IsTopMark(msg.m_nDancerPos))
        {
            mLeadDance.UpdateLead(msg.m_nDancerPos);
        }

        //动作评级动画
        NewPlayer player = RoomData.GetRoomPlayerByPos(msg.m_nDancerPos);
        if (player != null)
        {
			// The bonus effect below is sent even during show time; only the rank animation is
			// held back by the flags.
			ContinuousBeatBonus rankBonus = GlobalFunc.CalcuPerfectBonus(msg.m_nSpecial);
            if (!m_bIsShowTime && !m_bStopMissForShowTime)
            {
                player.gameObject.SendMessage("OnRankAction", (BeatResultRank)msg.m_nRank, SendMessageOptions.DontRequireReceiver);
            }

            player.gameObject.SendMessage("OnBonusEffect", rankBonus, SendMessageOptions.DontRequireReceiver);
        }
    }

    private void OnRoomEnd(GameMsgBase msgbase)
    {
        // An audience member closes the match and clears the music here. A dancer closes it in
        // OnMatchEnd before sending the end request, so if a dancer's match is still open, neither
        // branch below runs.
        if (!m_bIsDancer && m_bMatchOpen)
        {
            m_bMatchOpen = false;
            this.ClearMusic();
        }

        if (RoomData.HasQuit)
        {
            BackToLobby();
        }
        else if (!m_bMatchOpen)
        {
            for (int i = 0; i < 4; i++)//角色位置播放动画
            {
                NewPlayer player = RoomData.GetRoomPlayerByPos(i);
                if (player != null)
                {
                    bool bIsWinner = false;
                    RoomPlayer info = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, i);
                    RoomDanceMode eMode = RoomData.DanceMode;
                    // In single mode only place 1 wins; in other modes the team result decides.
                    if (eMode == RoomDanceMode.SINGLE)
                    {
                        if (info != null && info.MarkInfo.Place == 1)
                        {
                            bIsWinner = true;
                        }
                    }
                    else
                    {
                        if (info != null)
                        {
                            bIsWinner = RoomData.IsWinnerTeam(info); ;
                        }
                    }
                    // These two checks can override that result through LanternData.m_IsSuc: on
                    // success every non-boss player wins, on failure every boss wins, and any
                    // earlier true stays.
                    if (info != null && !info.IsBoss && LanternData.m_IsSuc) 
                   {
                        bIsWinner = true;
                   }
                    if (info != null && info.IsBoss && !LanternData.m_IsSuc)
                   {
                        bIsWinner = true;
                   }
                    // With RequireReceiver, Unity logs an error if no component on the player
                    // handles OnEndAction.
                    player.gameObject.SendMessage("OnEndAction", bIsWinner, SendMessageOptions.RequireReceiver);
                    if (player.IsMainRole)
                    {
                        // Only the main role gets a cheer clip, chosen from its own win flag.
                        AudioClip cheerClip = bIsWinner ? WinClip : LoseClip;
                        player.gameObject.SendMessage("OnEndCheer", cheerClip, SendMessageOptions.DontRequireReceiver);
                    }
                }
            }
            //结束
			if (RoomData.RoomType == CreateRoomType.Lantern)
			{
				// Lantern rooms open their own score UI at once instead of the delayed result.
				UIMgr.ShowUISync(UIFlag.UI_LanternStageScore, null,UIFlag.UI_Rhythm);
			}
			else
			{
                // The coroutine is started on MainGame.maingame, so it belongs to that object
                // rather than to this match.
                MainGame.maingame.StartCoroutine(ShowResult());
                
			}
            
        }
        
    }
    IEnumerator ShowResult()
    {
        yield return new WaitForSeconds(mShowResultDelayTime);
        UIMgr.ShowUISync(UIFlag.UI_Score, null,UIFlag.UI_Rhythm);
    }

    /// <summary>
    /// Sets up the views by role before the timeline is built: the operator camera and rank effect
    /// only for dancers, the quit button only for the audience.
    /// </summary>
    private void OnMatchPrepare(bool isDancer)
    {
        m_bIsDancer = isDancer;

        //刷新头像框
        m_MarkBoard.InitBoard();

        m_OperatorCam.gameObject.SetActive(isDancer);

        m_RankEffect.SetActive(isDancer);

        m_btnQuitRoom.SetActive(!m_bIsDancer);

        SetMatchEvent();
    }

    /// <summary>
    /// The seat counts are read once here and reused by HandleBeatMark for the whole match.
    /// </summary>
    private void OnMatchBegin()
    {
        m_nPlayernCount = RoomData.DancerCount();
        m_nAudienceCount = RoomData.AudienceCount();
        m_bMatchOpen = true;

        mLeadDance.InitLead();
    }

    /// <summary>
    /// Does its work at most once per open match, because it clears m_bMatchOpen first; only a
    /// dancer sends the end request, tagged with the room type.
    /// </summary>
    private void OnMatchEnd(TimeLineElement tle)
    {
        if (m_bMatchOpen)
        {
            m_bMatchOpen = false;
            ClearMusic();

            if (RoomData.HasQuit)
            {
                BackToLobby();
            }
            else
            {
                if (m_bIsDancer)
                {
                    MainLogic.SendMsg(new GameMsg_C2S_EndRoom() { m_nRoomType = (byte)RoomData.RoomType });
                }
                m_Animation.OnMatchEnd();
            }
        }
    }

    #endregion

    #region 比赛事件
    private void SetMatchEvent()
    {
        // Example: RoundTime 2 and mOffset 10 put Ready and the first adjust event at 8 s and Go
        // at 9.7 s.
        float fNoteTime = mStageInfo.RoundTime;//每拍的时间
        float fMatchTime = mStageInfo.mOffset;//开始后多久进行倒计时

        AddCountDown(fMatchTime - fNoteTime, MatchCountDown.Ready);//1
        AddAdjustTime(fMatchTime - fNoteTime);//1
        AddCountDown(fMatchTime - 0.3f, MatchCountDown.Go);//2

        // Dance prep starts four rounds before the offset when there is room; for example, offset
        // 10 with a round of 2 gives 2 s, and offset 6 falls back to one round earlier, at 4 s.
        float fDanceWait = fNoteTime * 4;
        if (fMatchTime >= fDanceWait)
        {
            AddPrepareDance(fMatchTime - fDanceWait);//3
        }
        else
        {
            AddPrepareDance(fMatchTime - fNoteTime);
        }

        AddStartDance(mStageInfo.mDanceTime);//4
        AddMatchEnd(mStageInfo.mMatchTime);

        OnQueueState(mStageInfo.mDanceTime, RoomData.PlaySongBPM / PlayerStageStyle.DefaultBpm);

        if (m_bIsDancer)
        {
            // Ball timing applies to dancers only. A ball crosses the track in fNoteTime / mKSpeed
            // seconds; for example, track 800 with a round of 2 and speed 2 gives 1 s and a ball
            // speed of 800. Every slot time below starts one crossing before the offset.
            float fTrackLength = m_Animation.TrackLength;
            float fTrackTime = fNoteTime / mStageInfo.mKSpeed;
            float fBallSpeed = fTrackLength / fTrackTime;

            m_Animation.BallSpeed = fBallSpeed;//球速

            float fRoundTime = fMatchTime - fTrackTime;
            float fBallInterval = 0.5f;//轮的间隔时间
            int nEmptyRoundCount = 0;

            bool bHavaBallFlag = false;

            float fLastBallTime = fRoundTime;
            RhythmBallType nLastBallType = RhythmBallType.Begin;
            bool bLastBallIsKeyBall = false;
            int nBallCount = 0;
            float fBallWidth = 0;

            //枚举每轮的每个音符列表
            foreach (var oBallInfo in mStageInfo.RoundInfoList)
            {
                // All-empty rounds only advance time by a full round and add to the count. A run
                // of at least RhythmMode_AdjustRound such rounds adds an adjust event 0.5 s before
                // the next non-empty round.
                if (oBallInfo.m_bAllEmpty)
                {
                    fRoundTime += fNoteTime;
                    ++nEmptyRoundCount;
                }
                else
                {
                    if (nEmptyRoundCount >= PlayerSetting.RhythmMode_AdjustRound)
                    {                        
                        AddAdjustTime(fRoundTime - fBallInterval);
                    }
                    nEmptyRoundCount = 0;
                    if (oBallInfo != null && oBallInfo.BallList.Count > 0)
                    {
                        // The first pass counts the valid balls so the second pass can flag the
                        // last valid one in the round as the key ball.
                        int nBallCountTotal = 0;
                        foreach (var oNoteType in oBallInfo.BallList)
                        {
                            if (CRhythmBallType.IsValid(oNoteType))
                            {
                                ++nBallCountTotal;
                            }
                        }
                        int nBallCountLoop = 0;
                        // The round is split evenly into slots; for example, 2 s over 8 entries
                        // gives 0.25 s. fRoundTime advances by one slot for every entry, whatever
                        // its type.
                        fBallWidth = fNoteTime / oBallInfo.BallList.Count;

                        foreach (var oNoteType in oBallInfo.BallList)
                        {
                            if (CRhythmBallType.IsValid(oNoteType))
                            {
                                nBallCount = 0;
                                // A valid ball is held back until either the next valid ball,
                                // which emits it with no width and a count of 0, or an End marker,
                                // which emits it with a width. A held ball can carry over into
                                // later rounds.
                                if (bHavaBallFlag)
                                {
                                    bHavaBallFlag = false;

                                    AddRoundBall(fLastBallTime, nLastBallType,0,
                                        bLastBallIsKeyBall, 0);
                                }

                                ++nBallCountLoop;
                                bHavaBallFlag = true;

                                fLastBallTime = fRoundTime;
                                nLastBallType = oNoteType;
                                bLastBallIsKeyBall = (nBallCountLoop == nBallCountTotal) ? true : false;
                            }
                            else if (RhythmBallType.Begin == oNoteType)
                            {
                                // Begin and End entries after a held ball count as slots. For
                                // example, ball, Begin, Begin, End gives a count of 3; with 0.25 s
                                // slots and track 800, the width is 3 × 0.25 × 800 = 600.
                                nBallCount++;
                            }
                            else if (RhythmBallType.End == oNoteType)
                            {
                                nBallCount++;

                                if (bHavaBallFlag)
                                {
                                    bHavaBallFlag = false;

                                    AddRoundBall(fLastBallTime, nLastBallType, nBallCount * fBallWidth * fTrackLength,
                                        bLastBallIsKeyBall, nBallCount);
                                }
                                nBallCount = 0;
                            }
                            fRoundTime += fBallWidth;

                        }
                    }
                }
            }

            // Emits the ball still held after the last round, using any Begin count gathered since
            // it and the last round's slot width.
            if (bHavaBallFlag)
            {
                bHavaBallFlag = false;

                AddRoundBall(fLastBallTime, nLastBallType, nBallCount * fBallWidth * fTrackLength,
                    bLastBallIsKeyBall, nBallCount);
            }

            //轮结束
            float fRoundOverTime = fRoundTime + fTrackTime + 0.5f;
            AddRoundOver(fRoundOverTime);
        }

        foreach (var oShowTime in mStageInfo.ShowTimeList)
        {
            // Show-time rounds count from 1. Example: BeginTime 5, EndTime 8, offset 10 and a
            // round of 2 give stop-miss at 16, begin at 18 and end at 24. BeginTime 1 clamps the
            // wait to 0, so stop-miss and begin both fall at 10.
            int nWaitShowTime = oShowTime.BeginTime - 2;
            if (nWaitShowTime < 0)
            {
                nWaitShowTime = 0;
            }
            AddStopMissForShowTime(fMatchTime + fNoteTime * nWaitShowTime); //2轮wait before begin.
            AddShowTimeBegin(fMatchTime + fNoteTime * (oShowTime.BeginTime - 1));
            AddShowTimeEnd(fMatchTime + fNoteTime * (oShowTime.EndTime - 1));
        }
    }

    /// <summary>
    /// 添加每一轮里面，每次音符的事件
    /// </summary>
    /// <param name="ftime">事件发生的时间</param>
    /// <param name="ballType">音符类型</param>
    /// <param name="fBallWidth">背景宽度即音符间隔</param>
    /// <param name="bkeyBall">本轮最后一个音符，可以自动完结</param>
    /// <param name="ballCount">音符后的间隔数</param>
    private void AddRoundBall(float ftime, RhythmBallType ballType, float fBallWidth, bool bkeyBall, int ballCount)
    {
        // ftime has already been moved earlier by the track crossing time in SetMatchEvent; the
        // parameters are pushed as type, width, key flag, count.
        TimeLineElement tle = new TimeLineElement();
        tle.m_functionName = "OnAddRoundBall";
        tle.m_Time = ftime;
        tle.pushParam(ballType);
        tle.pushParam(fBallWidth);
        tle.pushParam(bkeyBall);
        tle.pushParam(ballCount);
        this.AddEvent(tle);

    }

    private void AddStopMissForShowTime(float ftime)
    {
        TimeLineElement tle = new TimeLineElement();
        tle.m_functionName = "OnStopMissForShowTime";
        tle.m_Time = ftime;
        this.AddEvent(tle);
    }

    private void OnStopMissForShowTime(TimeLineElement tle)
    {
        m_bStopMissForShowTime = true;
    }

    /// <summary>
    /// Hides the dancer-only camera and rank effect set up in OnMatchPrepare.
    /// </summary>
    private void OnRoundOver()
    {
        m_OperatorCam.gameObject.SetActive(false);

        m_RankEffect.SetActive(false);
    }

    /// <summary>
    /// Each seated player is told whether its seat currently leads the board.
    /// </summary>
    private void OnShowTimeBegin(TimeLineElement tle)
    {
        m_bIsShowTime = true;

        for (int i = 0; i < 4; i++)
        {
            NewPlayer newplayer = RoomData.GetRoomPlayerByPos(i);
            if (newplayer != null)
            {
                newplayer.gameObject.SendMessage("OnShowTimeBegin", m_MarkBoard.IsTopMark(i), SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    private void OnShowTimeEnd(TimeLineElement tle)
    {
        for (int i = 0; i < 4; i++)
        {
            NewPlayer newplayer = RoomData.GetRoomPlayerByPos(i);
            if (newplayer != null)
            {
                // RequireReceiver makes Unity log an error for a player with no OnEndShowTime
                // handler.
                newplayer.gameObject.SendMessage("OnEndShowTime", SendMessageOptions.RequireReceiver);
            }
        }

        // Clearing both flags here lets rank animations resume.
        m_bIsShowTime = false;
        m_bStopMissForShowTime = false;
    }

    #endregion

    #region 消息通知给rhythm mode

    /// <summary>
    /// 每拍的基础分数( 时间轴消除效果 )消息
    /// </summary>
    public void HandleBeatMark(int round, WrappedInt beatMark, WrappedInt comboCount)
    {
        RoomData.Me.MarkInfo.ObtainMark(round, (uint)beatMark.Value);

        //分数修改值保存
        m_MarkBoard.RefreshMark(RoomData.Me.RolePos);

        // Example: a combo going from 9 to 10 moves Lv1 to Lv2 and sends once; 10 to 11 stays at
        // Lv2 and sends nothing; a combo that falls back under 5 changes to None and also sends.
        ContinuousBeatBonus comboBonus = CalcComboBonus_RhythmMode(comboCount.Value);
        if (m_OldBeatBonus != comboBonus)
        {
            m_OldBeatBonus = comboBonus;
            // Solo matches with no audience skip the report but still show the effect.
            if (m_nPlayernCount > 1 || m_nAudienceCount > 0)
            {
                //Combo奖励通知
                MainLogic.SendMsg(new GameMsg_C2S_ReportEffectChange(RoomData.Me.MarkInfo.Mark, comboCount.Value, (byte)round, RoomData.CheckKey) { m_nRoomType = (byte)RoomData.RoomType });
            }

            //击打评级动画(非4p  好2个加号 和 4p 好一个加号)
            NewPlayer.MainPlayer.gameObject.SendMessage("OnBonusEffect", comboBonus, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// 每轮的最终轮分数统计发送消息
    /// </summary>
    public void HandleRoundMark(int round, WrappedInt roundMark, WrappedInt keyRank, List<WrappedInt> roundRank)
    {
        // Only the local seat is checked for the lead here; other seats change the lead through
        // the server sync handlers.
        if (m_MarkBoard.IsTopMark(RoomData.Me.RolePos))
        {
            mLeadDance.UpdateLead(RoomData.Me.RolePos);
        }

        GameMsg_C2S_ReportRoundMark msg = new GameMsg_C2S_ReportRoundMark();

        msg.m_nRound = (byte)round;
        // Casting to byte keeps the low 8 bits, so a value of 300 would be sent as 44.
        msg.m_nKeyRank = (byte)keyRank.Value;
        msg.m_nMark = (uint)roundMark.Value;
        msg.m_nRoomType = (byte)RoomData.RoomType;

        //只发每轮最终评分
        foreach (var rank in roundRank)
        {
            msg.m_lstRoundRank.Add((byte)rank.Value);
        }
        msg.m_strMD5Code = RoomData.CheckKey;

        //Send Message
        MainLogic.SendMsg(msg);


        //动作评级动画 Miss Good Nice Perfect
        if (!m_bIsShowTime && !m_bStopMissForShowTime)
        {
            NewPlayer.MainPlayer.gameObject.SendMessage("OnRankAction", (BeatResultRank)keyRank.Value, SendMessageOptions.DontRequireReceiver);
        }
    }

    public static ContinuousBeatBonus CalcComboBonus_RhythmMode(int comboCount)
    {
        // The thresholds are lower bounds: 4 gives None, 5 gives Lv1, 49 gives Lv3, and 80 or more
        // gives Lv5; negative counts give None.
        ContinuousBeatBonus ret = ContinuousBeatBonus.None;

        //Combo color rule: combo，较 OSU 降3个等级
        //5   combo  blue
        //10  combo  green
        //30  combo  yellow
        //50  combo  red
        //80+ combo  rainbow
        if (comboCount >= 80)
        {
            ret = ContinuousBeatBonus.Lv5;
        }
        else if (comboCount >= 50)
        {
            ret = ContinuousBeatBonus.Lv4;
        }
        else if (comboCount >= 30)
        {
            ret = ContinuousBeatBonus.Lv3;
        }
        else if (comboCount >= 10)
        {
            ret = ContinuousBeatBonus.Lv2;
        }
        else if (comboCount >= 5)
        {
            ret = ContinuousBeatBonus.Lv1;
        }

        return ret;
    }

    #endregion

    private void OnEffectState(GameMsgBase msgbase)
    {
        GameMsg_S2C_SyncEffectState msg = (GameMsg_S2C_SyncEffectState)msgbase;

        RoomData.ChangeMark(RoleRoomType.Dancer, msg.m_nDancerPos, msg.m_nRound, msg.m_nMark);

        //刷新队伍分数
        m_MarkBoard.RefreshMark(msg.m_nDancerPos);

        if (m_MarkBoard.IsTopMark(msg.m_nDancerPos))
        {
            mLeadDance.UpdateLead(msg.m_nDancerPos);
        }

        //动作评级动画
        NewPlayer player = RoomData.GetRoomPlayerByPos(msg.m_nDancerPos);
        if (player != null)
        {
            // Unlike OnSyncRoundMark, m_nSpecial is read with the rhythm-mode combo rule, and no
            // rank animation is sent.
            ContinuousBeatBonus comboBonus = CalcComboBonus_RhythmMode(msg.m_nSpecial);

            player.gameObject.SendMessage("OnBonusEffect", comboBonus, SendMessageOptions.DontRequireReceiver);
        }
    }

    private void OnClick_QuitRoom()
    {

        // The quit button is active only for the audience, as set in OnMatchPrepare.
        OnQuitRoom();

    }
}

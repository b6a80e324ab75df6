/*
 * Runs a timed drum match on the CMatchBase timeline: SetMatchEvent queues the countdowns, dances,
 * show times, and, for a dancer, one event per ball one travel time before its beat. OnRoundBall
 * spawns each ball and records its beat, UpdateBalls slides the balls and misses those that run
 * too late, and OnDrumDown judges the oldest ball. Judge scores the ball through COsuResult,
 * reports combo changes and, on a key ball, the round mark to the server. Server messages update
 * the other dancers' marks and effects, and OnRoomEnd closes the match for the audience and shows
 * the results.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The taiko match. Drum balls run from the begin point to the check point in one round (at KSpeed
/// 1) and reach it on their beat. A drum pad (TaiguDrumBeat) judges the first waiting ball by its
/// time off the check point, in the traditional windows, when the pad fits the ball (left for red,
/// right for blue, both for mixed); a press outside the windows is ignored, and a ball past the
/// last window, or hit with the wrong pad, is a Miss. A round is reported when its key ball (its
/// last) is judged.
/// </summary>
public class CTaiguMatch : CMatchBase
{
    [SerializeField]
    private CMatchMarkBoard m_MarkBoard;
    [SerializeField]
    private Camera m_OperatorCam;
    [SerializeField]
    private TaiguDrumBall[] m_BallPrefabs;
    [SerializeField]
    private Transform m_BeginPos;
    [SerializeField]
    private Transform m_CheckPos;
    [SerializeField]
    private Transform m_BallParent;
    [SerializeField]
    private GameObject m_Sound;
    [SerializeField]
    private GameObject m_btnQuitRoom;

    /// <summary>
    /// Read by SetMatchEvent for every time the match schedules.
    /// </summary>
    private CTaiguStageInfo mStageInfo = new CTaiguStageInfo();
    private CMatchLeadDance mLeadDance = new CMatchLeadDance();
    private COsuResult mResult = new COsuResult();
    private List<TaiguDrumBall> mBalls = new List<TaiguDrumBall>();
    /// <summary>
    /// The beat time of each live ball, used both to place it and to measure a hit; an entry is
    /// removed together with the ball in Judge.
    /// </summary>
    private Dictionary<TaiguDrumBall, float> mArriveTime = new Dictionary<TaiguDrumBall, float>();
    /// <summary>
    /// Stays 1 until SetMatchEvent divides the round time by KSpeed.
    /// </summary>
    private float mTravelTime = 1f;
    private float mBallSpeed;

    private bool mIsDancer;
    private bool mMatchOpen;
    private bool mIsShowTime;
    /// <summary>
    /// The last combo bonus level, compared in HandleBeatMark so that effects fire only when it
    /// changes.
    /// </summary>
    private ContinuousBeatBonus m_OldBeatBonus;
    /// <summary>
    /// The dancer and audience counts are taken once in OnMatchBegin and decide whether combo
    /// changes are reported.
    /// </summary>
    private int m_nPlayernCount;
    private int m_nAudienceCount;

    public override CMatchStageInfo StageInfo
    {
        get { return mStageInfo; }
    }

    public CTaiguStageInfo StageDatail
    {
        get { return mStageInfo; }
    }

    public bool IsDancer
    {
        get { return mIsDancer; }
    }

    public override void OnAwake()
    {
        base.OnAwake();
        mResult.InitOsuResult();
        // The three server messages carry other dancers' round marks, the end of the room and
        // their combo effects.
        NetObserver.AddNetMsgProcessor(GameMsgType.S2C_SyncRoundMark, new NetMsgProcessor(OnSyncRoundMark));
        NetObserver.AddNetMsgProcessor(GameMsgType.S2C_EndRoom, new NetMsgProcessor(OnRoomEnd));
        NetObserver.AddNetMsgProcessor(GameMsgType.S2C_SyncEffectState, new NetMsgProcessor(OnEffectState));
    }

    public override void OnUpdate()
    {
        // Balls move and the lead dance advances only while the match has started.
        if (IsStart)
        {
            UpdateBalls();
            mLeadDance.OnUpdate(DeltaTime);
        }
        base.OnUpdate();
    }

    private void SetMatchEvent()
    {
        float fRoundTime = mStageInfo.RoundTime;
        float fOffset = mStageInfo.mOffset;
        // For example, RoundTime 2 and KSpeed 2 give a travel time of 1 second, and a
        // begin-to-check distance of 10 units gives a speed of 10 units per second.
        mTravelTime = fRoundTime / mStageInfo.mKSpeed;
        mBallSpeed = Mathf.Abs(m_CheckPos.position.x - m_BeginPos.position.x) / mTravelTime;

        // The adjust time and the Ready countdown come one round before the offset, and the Go
        // countdown 0.3 seconds before it.
        AddAdjustTime(fOffset - fRoundTime);
        AddCountDown(fOffset - fRoundTime, MatchCountDown.Ready);
        // The prepare dance starts four rounds early when the offset leaves room for that,
        // otherwise one round early: offset 10 with RoundTime 2 gives 2, and offset 5 gives 3.
        if (fOffset >= fRoundTime * 4)
        {
            AddPrepareDance(fOffset - fRoundTime * 4);
        }
        else
        {
            AddPrepareDance(fOffset - fRoundTime);
        }
        AddCountDown(fOffset - 0.3f, MatchCountDown.Go);
        AddStartDance(mStageInfo.mDanceTime);
        AddMatchEnd(mStageInfo.mMatchTime);
        OnQueueState(mStageInfo.mDanceTime, RoomData.PlaySongBPM / PlayerStageStyle.DefaultBpm);

        // Only a dancer gets balls and a round-over event; the audience gets only the shared
        // events.
        if (mIsDancer)
        {
            float fRoundEnd = fOffset;
            foreach (KeyValuePair<int, TaiguRoundInfo> info in mStageInfo.RoundInfoMap)
            {
                // Rounds marked all empty add no balls and do not move fRoundEnd.
                if (info.Value.m_bAllEmpty)
                {
                    continue;
                }
                // Round k begins k-1 rounds after the offset; its slots share the round evenly,
                // and the last ball of types 1 to 3 is the key ball.
                int nNoteCount = 0;
                foreach (TaiguBallType type in info.Value.BallList)
                {
                    if (type > TaiguBallType.None && type < TaiguBallType.Max)
                    {
                        nNoteCount++;
                    }
                }
                // Example: offset 5, RoundTime 2, round 3 with 4 slots, so the beats fall at 9,
                // 9.5, 10 and 10.5; an empty slot still moves the beat forward by 0.5.
                float fBeat = fOffset + fRoundTime * (info.Key - 1);
                float fSlotTime = fRoundTime / info.Value.BallList.Count;
                int nNotePos = 0;
                foreach (TaiguBallType type in info.Value.BallList)
                {
                    if (type > TaiguBallType.None && type < TaiguBallType.Max)
                    {
                        nNotePos++;
                        // The key flag goes to the ball whose running count reaches the round's
                        // ball count, which is the last real ball of the round.
                        AddRoundBall(fBeat - mTravelTime, type, nNotePos == nNoteCount, info.Key);
                    }
                    fBeat += fSlotTime;
                }
                // Set to the end of the round visited last: round 3 in the example above ends at 5
                // + 2 × 3 = 11, so the round-over event is queued at 11.5.
                fRoundEnd = fOffset + fRoundTime * info.Key;
            }
            AddRoundOver(fRoundEnd + 0.5f);
        }

        foreach (CTaiguShowTime info in mStageInfo.ShowTimeList)
        {
            // Show-time bounds are given in round numbers and turned into seconds the same way as
            // a round start.
            AddShowTimeBegin(fOffset + fRoundTime * (info.BeginTime - 1));
            AddShowTimeEnd(fOffset + fRoundTime * (info.EndTime - 1));
        }
    }

    /// <summary>
    /// Parameters: ball type, key ball, round. The ball is added one travel time before its beat.
    /// </summary>
    private void AddRoundBall(float fTime, TaiguBallType ballType, bool keyBall, int round)
    {
        TimeLineElement tle = new TimeLineElement();
        tle.m_functionName = "OnRoundBall";
        tle.m_Time = fTime;
        tle.pushParam(ballType);
        tle.pushParam(keyBall);
        tle.pushParam(round);
        AddEvent(tle);
    }

    private void OnRoundBall(TimeLineElement tle)
    {
        TaiguBallType ballType = (TaiguBallType)tle.GetParamByIndex(0);
        // The prefab index is the ball type minus one, so Red (1) uses the first prefab.
        TaiguDrumBall ball = (TaiguDrumBall)Instantiate(m_BallPrefabs[(int)ballType - 1]);
        ball.transform.parent = m_BallParent;
        ball.transform.position = m_BeginPos.position;
        ball.IsKeyBall = (bool)tle.GetParamByIndex(1);
        ball.RoundIndex = (int)tle.GetParamByIndex(2);
        // The spawn time plus the travel time is the ball's beat, the moment it should reach the
        // check point.
        mArriveTime[ball] = tle.m_Time + mTravelTime;
        mBalls.Add(ball);
    }

    private void UpdateBalls()
    {
        // The check point may lie on either side of the begin point; the sign keeps balls moving
        // toward it.
        float fDirection = (m_CheckPos.position.x >= m_BeginPos.position.x) ? 1f : -1f;
        // Iterates over a copy, because Judge removes balls from mBalls, and removing from the
        // list being enumerated would throw.
        foreach (TaiguDrumBall ball in mBalls.ToArray())
        {
            float fLate = CurrentTime - mArriveTime[ball];
            Vector3 pos = ball.transform.position;
            // At spawn fLate equals minus the travel time, so x works out to the begin point:
            // check.x − 1 × 10 × dir with the numbers above. At the beat x is the check point, and
            // after that the ball keeps moving past it.
            pos.x = m_CheckPos.position.x + fLate * mBallSpeed * fDirection;
            ball.transform.position = pos;
            // A ball is judged as a Miss once it runs later than the last window allows.
            if (IsPast(fLate))
            {
                Judge(ball, BeatResultRank.Miss);
            }
        }
    }

    private void OnDrumDown(TaiguBeatType beatType)
    {
        // A press with no ball in flight is ignored.
        if (mBalls.Count == 0)
        {
            return;
        }
        // Only the oldest spawned ball is judged, since balls are added in spawn order.
        TaiguDrumBall ball = mBalls[0];
        BeatResultRank rank = JudgeHit(ball, beatType, CurrentTime - mArriveTime[ball]);
        if (rank != BeatResultRank.None)
        {
            Judge(ball, rank);
        }
    }

    /// <summary>
    /// The rank of a pad's hit this far off the ball's beat: None outside every window (the hit is
    /// ignored), a Miss when the pad does not fit the ball.
    /// </summary>
    public static BeatResultRank JudgeHit(TaiguDrumBall ball, TaiguBeatType beatType, float fOffsetTime)
    {
        // Early and late hits are ranked alike by the size of the offset.
        BeatResultRank rank = CTranditionalAnimation.CalcRank(Mathf.Abs(fOffsetTime));
        if (rank == BeatResultRank.Miss)
        {
            return BeatResultRank.None;
        }
        // Left (2) fits Red (1), Right (3) Blue (2), LRMix (4) RBMix (3).
        if ((int)beatType - 1 != (int)ball.BallType)
        {
            rank = BeatResultRank.Miss;
        }
        return rank;
    }

    /// <summary>
    /// A ball this late past its beat is past the last window, a Miss.
    /// </summary>
    public static bool IsPast(float fLate)
    {
        // The fLate > 0 test keeps balls that are still early from counting as missed.
        return fLate > 0 && CTranditionalAnimation.CalcRank(fLate) == BeatResultRank.Miss;
    }

    private void Judge(TaiguDrumBall ball, BeatResultRank rank)
    {
        // The ball leaves both collections before scoring, so UpdateBalls and OnDrumDown never see
        // it again.
        mBalls.Remove(ball);
        mArriveTime.Remove(ball);
        mResult.AddRank(rank);
        m_Sound.SendMessage("OnBeatResult", rank, SendMessageOptions.DontRequireReceiver);
        m_Sound.SendMessage("OnBeatCombo", mResult.ComboCount.Value, SendMessageOptions.DontRequireReceiver);
        // The beat mark and combo are read after AddRank, so they already include this hit.
        HandleBeatMark(ball.RoundIndex, mResult.LatestBeatMark.Value, mResult.ComboCount.Value);
        if (ball.IsKeyBall)
        {
            // The round report uses the rank of the key ball itself; StartNewRound then resets the
            // per-round result for the next round.
            HandleRoundMark(ball.RoundIndex, rank);
            mResult.StartNewRound();
        }
        Destroy(ball.gameObject);
    }

    /// <summary>
    /// Records the mark locally; the combo is reported and shown only when its level changes.
    /// </summary>
    private void HandleBeatMark(int round, int nBeatMark, int comboCount)
    {
        // The mark is recorded locally first, so the board shows it before any server reply.
        RoomData.Me.MarkInfo.ObtainMark(round, (uint)nBeatMark);
        m_MarkBoard.RefreshMark(RoomData.Me.RolePos);
        ContinuousBeatBonus bonus = CHeartBeatMatch.CalcuTaiguComboBonus(comboCount);
        if (m_OldBeatBonus != bonus)
        {
            m_OldBeatBonus = bonus;
            // The effect change goes to the server only when another dancer or any audience member
            // is present.
            if (m_nPlayernCount > 1 || m_nAudienceCount > 0)
            {
                MainLogic.SendMsg(new GameMsg_C2S_ReportEffectChange(RoomData.Me.MarkInfo.Mark, comboCount, (byte)round, RoomData.CheckKey) { m_nRoomType = (byte)RoomData.RoomType });
            }
            NewPlayer.MainPlayer.gameObject.SendMessage("OnBonusEffect", bonus, SendMessageOptions.DontRequireReceiver);
        }
    }

    private void HandleRoundMark(int round, BeatResultRank keyRank)
    {
        // After the mark is recorded, the lead moves to this player if the player now holds the
        // top mark.
        if (m_MarkBoard.IsTopMark(RoomData.Me.RolePos))
        {
            mLeadDance.UpdateLead(RoomData.Me.RolePos);
        }
        GameMsg_C2S_ReportRoundMark msg = new GameMsg_C2S_ReportRoundMark();
        msg.m_nRound = (byte)round;
        msg.m_nKeyRank = (byte)keyRank;
        msg.m_nMark = (uint)mResult.LatestRoundMark.Value;
        msg.m_nRoomType = (byte)RoomData.RoomType;
        // The per-ball ranks of the finished round are sent as bytes, in the order they were
        // recorded.
        foreach (WrappedInt rank in mResult.LatestRoundRank)
        {
            msg.m_lstRoundRank.Add((byte)rank.Value);
        }
        msg.m_strMD5Code = RoomData.CheckKey;
        MainLogic.SendMsg(msg);

        // During show time the rank reaction is skipped for both this player and the remote
        // dancers.
        if (!mIsShowTime)
        {
            NewPlayer.MainPlayer.gameObject.SendMessage("OnRankAction", keyRank, SendMessageOptions.DontRequireReceiver);
        }
    }

    private void OnRoundOver()
    {
        m_OperatorCam.gameObject.SetActive(false);
    }

    private void OnMatchPrepare(bool isDancer)
    {
        // mIsDancer has to be set before SetMatchEvent, which reads it to decide whether to queue
        // balls.
        mIsDancer = isDancer;
        m_MarkBoard.InitBoard();
        m_OperatorCam.gameObject.SetActive(isDancer);
        m_btnQuitRoom.SetActive(!mIsDancer);
        SetMatchEvent();
    }

    private void OnMatchBegin()
    {
        // These counts are a snapshot for the match; players who join or leave later do not change
        // them.
        m_nPlayernCount = RoomData.DancerCount();
        m_nAudienceCount = RoomData.AudienceCount();
        mMatchOpen = true;
        mLeadDance.InitLead();
    }

    private void OnMatchEnd(TimeLineElement tle)
    {
        // The match is closed only once, whether by this timeline event or by OnRoomEnd.
        if (mMatchOpen)
        {
            mMatchOpen = false;
            ClearMusic();
            if (RoomData.HasQuit)
            {
                BackToLobby();
            }
            else if (mIsDancer)
            {
                // Only a dancer that has not quit asks the server to end the room; the reply comes
                // back through OnRoomEnd.
                MainLogic.SendMsg(new GameMsg_C2S_EndRoom() { m_nRoomType = (byte)RoomData.RoomType });
            }
        }
    }

    private void OnSyncRoundMark(GameMsgBase msgbase)
    {
        GameMsg_S2C_SyncRoundMark msg = (GameMsg_S2C_SyncRoundMark)msgbase;
        // A remote dancer's round mark is applied in the same way as the player's own mark: the
        // board is refreshed and the lead may move to that dancer.
        RoomData.ChangeMark(RoleRoomType.Dancer, msg.m_nDancerPos, msg.m_nRound, msg.m_nMark);
        m_MarkBoard.RefreshMark(msg.m_nDancerPos);
        if (m_MarkBoard.IsTopMark(msg.m_nDancerPos))
        {
            mLeadDance.UpdateLead(msg.m_nDancerPos);
        }
        NewPlayer player = RoomData.GetRoomPlayerByPos(msg.m_nDancerPos);
        if (player != null && !mIsShowTime)
        {
            player.gameObject.SendMessage("OnRankAction", (BeatResultRank)msg.m_nRank, SendMessageOptions.DontRequireReceiver);
        }
    }

    private void OnEffectState(GameMsgBase msgbase)
    {
        GameMsg_S2C_SyncEffectState msg = (GameMsg_S2C_SyncEffectState)msgbase;
        RoomData.ChangeMark(RoleRoomType.Dancer, msg.m_nDancerPos, msg.m_nRound, msg.m_nMark);
        m_MarkBoard.RefreshMark(msg.m_nDancerPos);
        NewPlayer player = RoomData.GetRoomPlayerByPos(msg.m_nDancerPos);
        if (player != null)
        {
            // For remote players, the message's m_nSpecial field is used as the combo count that
            // picks the bonus level.
            ContinuousBeatBonus bonus = CHeartBeatMatch.CalcuTaiguComboBonus(msg.m_nSpecial);
            player.gameObject.SendMessage("OnBonusEffect", bonus, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// A dancer closed the match in OnMatchEnd; the audience closes it here. The results show once
    /// the match is closed.
    /// </summary>
    private void OnRoomEnd(GameMsgBase msgbase)
    {
        // An audience member has no match-end step of its own, so the match is closed here
        // instead.
        if (!mIsDancer && mMatchOpen)
        {
            mMatchOpen = false;
            ClearMusic();
        }
        if (RoomData.HasQuit)
        {
            BackToLobby();
        }
        else if (!mMatchOpen)
        {
            // Results are shown only when the match is closed; the four dancer positions are
            // checked, and empty positions are skipped.
            for (int i = 0; i < 4; i++)
            {
                NewPlayer player = RoomData.GetRoomPlayerByPos(i);
                if (player != null)
                {
                    RoomPlayer info = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, i);
                    bool bWinner = false;
                    if (info != null)
                    {
                        // In single mode only first place wins; otherwise the winning team
                        // decides.
                        bWinner = (RoomData.DanceMode == RoomDanceMode.SINGLE) ? info.MarkInfo.Place == 1 : RoomData.IsWinnerTeam(info);
                        // In lantern rooms the players win on success and the boss on failure.
                        if (info.IsBoss != LanternData.m_IsSuc)
                        {
                            bWinner = true;
                        }
                    }
                    // RequireReceiver logs an error if no script on the player handles
                    // OnEndAction.
                    player.gameObject.SendMessage("OnEndAction", bWinner, SendMessageOptions.RequireReceiver);
                    if (player.IsMainRole)
                    {
                        player.gameObject.SendMessage("OnEndCheer", bWinner ? WinClip : LoseClip, SendMessageOptions.DontRequireReceiver);
                    }
                }
            }
            if (RoomData.RoomType == CreateRoomType.Lantern)
            {
                UIMgr.ShowUISync(UIFlag.UI_LanternStageScore, null, UIFlag.UI_TaiGu);
            }
            else
            {
                UIMgr.ShowUISync(UIFlag.UI_Score, null, UIFlag.UI_TaiGu);
            }
        }
    }

    private void OnShowTimeBegin(TimeLineElement tle)
    {
        // The flag also suppresses rank reactions until OnShowTimeEnd clears it, and each dancer
        // is told whether it holds the top mark.
        mIsShowTime = true;
        for (int i = 0; i < 4; i++)
        {
            NewPlayer player = RoomData.GetRoomPlayerByPos(i);
            if (player != null)
            {
                player.gameObject.SendMessage("OnShowTimeBegin", m_MarkBoard.IsTopMark(i), SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    private void OnShowTimeEnd(TimeLineElement tle)
    {
        mIsShowTime = false;
        for (int i = 0; i < 4; i++)
        {
            NewPlayer player = RoomData.GetRoomPlayerByPos(i);
            if (player != null)
            {
                player.gameObject.SendMessage("OnEndShowTime", SendMessageOptions.RequireReceiver);
            }
        }
    }

    private void OnClick_QuitRoom()
    {
        OnQuitRoom();
    }
}

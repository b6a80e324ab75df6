/*
 * Runs an osu-style dance match on top of the match base. At prepare time it builds a timeline
 * from the stage info: countdowns, dance start and end, round changes, show-time windows and one
 * event per note. Timeline callbacks and server messages then drive it. Local hits come in through
 * HandleBeatMark and HandleRoundMark, which update the mark board and lead dancer and report to
 * the server. Server sync messages update other dancers the same way. mMatchOpen and mIsDancer
 * hold the match state, and room end either returns to the lobby or plays win or lose actions and
 * opens a result screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class COsuMatch : CMatchBase {
    /// <summary>
    /// Chart coordinate space for operator positions, x in 0..512 and y in 0..384, which
    /// COsuOperator.InitGameObject maps onto sAvaiableRect.
    /// </summary>
    public const float sXMax = 512f;
    public const float sYMax = 384f;
    [SerializeField]
    COsuAnimation m_Ani;
    [SerializeField]
    CMatchMarkBoard m_MarkBoard;
    [SerializeField]
    Camera m_OperatorCam;
    [SerializeField]
    Transform m_AvaiableRectTL;
    [SerializeField]
    Transform m_AvaiableRectRB;
    [SerializeField]
    GameObject m_btnQuitRoom;
    /// <summary>
    /// World rectangle between the two corner transforms, set in SetMatchEvent; operators read it
    /// statically, so it must be set before any operator is placed.
    /// </summary>
    public static Rect sAvaiableRect;

    COsuStageInfo mStageInfo = new COsuStageInfo();
    CMatchLeadDance mLeadDance = new CMatchLeadDance();
    bool mMatchOpen = false;
    bool mIsDancer = false;

    public override CMatchStageInfo StageInfo { get { return mStageInfo; } }
    public COsuStageInfo OsuStageInfo { get { return mStageInfo; } }

	/// <summary>
	/// Combo thresholds, one row per song level (row = ChoosedSongLevel - 1), with columns for
	/// bonus levels Lv1 to Lv5.
	/// </summary>
	public static int[,] s_bComboBonus={{5,10,25,30,40},{5,10,30,40,50},{5,10,30,40,50}};

    /// <summary>
    /// Last bonus level handled by HandleBeatMark, so a report and effect are produced only when
    /// the level changes.
    /// </summary>
    ContinuousBeatBonus m_OldBeatBonus;

    int m_nPlayernCount;
    int m_nAudienceCount;
    public override void OnAwake() {
        base.OnAwake();
        RegistOsuMsg();
    }

    /// <summary>
    /// Lead-dance tracking advances only once the match has started, and before the base update.
    /// </summary>
    public override void OnUpdate() {
        if (IsStart) {
            mLeadDance.OnUpdate(DeltaTime);
        }
        base.OnUpdate();
    }

    float mShowResultDelayTime = 0f;
    public override void SetShowResultDelayTime(float delayTime) {
        mShowResultDelayTime = delayTime;
    }

    /// <summary>
    /// Dancer and audience counts are captured here because HandleBeatMark uses them to decide
    /// whether effect changes need reporting.
    /// </summary>
    void OnMatchBegin() {
        m_nPlayernCount = RoomData.DancerCount();
        m_nAudienceCount = RoomData.AudienceCount();
        mMatchOpen = true;
        mLeadDance.InitLead();
    }

    /// <summary>
    /// mMatchOpen keeps this from running twice and lets OnRoomEnd tell whether the match is still
    /// open; only a dancer who has not quit asks the server to end the room.
    /// </summary>
    void OnMatchEnd(TimeLineElement tle) {
        if (mMatchOpen) {
            mMatchOpen = false;
            ClearMusic();
            if (RoomData.HasQuit) {
                BackToLobby();
            } else if (mIsDancer) {
                MainLogic.SendMsg(new GameMsg_C2S_EndRoom { m_nRoomType = (byte)RoomData.RoomType });
            }
        }
    }

    /// <summary>
    /// Records the role, resets the board, shows the quit button only to non-dancers, then
    /// schedules every timeline event.
    /// </summary>
    void OnMatchPrepare(bool isDancer) {
        mIsDancer = isDancer;
        m_MarkBoard.InitBoard();
        m_btnQuitRoom.SetActive(!mIsDancer);
        SetMatchEvent();
	}

    void SetMatchEvent() {
        float duration = mStageInfo.RoundTime;
        // The first ring has to appear one ring time before the song offset, so the countdown is
        // placed relative to readyOffset.
        float readyOffset = mStageInfo.mOffset - COsuOpBaseMono.GetRingTime();

        AddCountDown(readyOffset - duration, MatchCountDown.Ready);
        AddAdjustTime(readyOffset - duration);
        AddCountDown(readyOffset - 0.3f, MatchCountDown.Go);
        // Prepare dance starts four round times before the offset if that fits before the first
        // ring, otherwise one round time before. Example: offset 10, ring time 0.82 and round time
        // 2 give readyOffset 9.18, Ready and a time adjust at 7.18, Go at 8.88, and since 9.18 >=
        // 8, prepare dance at 2.
        float fTimeOffset = duration * 4;
        if (readyOffset >= fTimeOffset) {
            AddPrepareDance(mStageInfo.mOffset - fTimeOffset);
        }
        else {
            AddPrepareDance(mStageInfo.mOffset - duration);
        }

        AddStartDance(mStageInfo.mOffset);
        AddMatchEnd(mStageInfo.mMatchTime);
        // Passes the ratio of the song BPM to the default BPM.
        OnQueueState(mStageInfo.mOffset, RoomData.PlaySongBPM / PlayerStageStyle.DefaultBpm);

        // The rectangle's x is the left edge and its y the top edge; operators subtract from y to
        // move downward.
        sAvaiableRect = new Rect(m_AvaiableRectTL.position.x, m_AvaiableRectTL.position.y, Mathf.Abs(m_AvaiableRectRB.position.x - m_AvaiableRectTL.position.x), Mathf.Abs(m_AvaiableRectTL.position.y - m_AvaiableRectRB.position.y));
        // Seconds at the end of each round given to the next round's countdown and cut from its
        // show time.
        float fShowTime = 4.5f;
        int count = 0;
        // count marks the position in the list, so the last round tag gets only a round end, with
        // no countdown or next-round begin after it.
        foreach (COsuOperator coo in mStageInfo.OperatorList) {
            count++;
            if (coo.OpType == EOSU_OPERATOR_TYPE.EOSU_OPERATOR_TYPE_ROUNDTAG) {
                COsuOperatorRoundTag osuRoundTag = (COsuOperatorRoundTag)coo;
                if (mIsDancer) {
                    AddOsuRoundEnd(osuRoundTag.BeginTime);
                    if (count < mStageInfo.OperatorList.Count) {
                        // Example: a tag at 30 with duration 20 gives round end at 30, countdown
                        // and time adjust at 45.5, and the next round begin at 50.
                        AddOsuRoundCount(osuRoundTag.BeginTime + osuRoundTag.m_Duration, fShowTime);
                        AddAdjustTime(osuRoundTag.BeginTime + osuRoundTag.m_Duration - fShowTime);
                        AddOsuRoundBegin(osuRoundTag.BeginTime + osuRoundTag.m_Duration);
                    }
                }

                // Show time is scheduled for the audience too and ends 4.5 seconds before the
                // round's end.
                if (osuRoundTag.m_bShowTime) {
                    AddShowTimeBegin(osuRoundTag.BeginTime);
                    AddShowTimeEnd(osuRoundTag.BeginTime + osuRoundTag.m_Duration - fShowTime);
                }
            }
            else if (mIsDancer) {
                // Note operators are scheduled only for dancers, one ring time early, so the ring
                // closes at the operator's BeginTime.
                AddOperator(coo.BeginTime - COsuOpBaseMono.GetRingTime(), coo);
            }
        }
    }

    /// <summary>
    /// Each Add* helper queues a TimeLineElement that names the callback to run at m_Time, with
    /// optional parameters.
    /// </summary>
    void AddOperator(float fbegin, COsuOperator coo) {
        TimeLineElement tle = new TimeLineElement();
        tle.m_functionName = "OnOperator";
        tle.m_Time = fbegin;
        tle.pushParam(coo);
        AddEvent(tle);
    }

    void AddOsuRoundEnd(float fbegin) {
        TimeLineElement tle = new TimeLineElement();
        tle.m_functionName = "OnOsuRoundEnd";
        tle.m_Time = fbegin;
        AddEvent(tle);
    }

    void AddOsuRoundCount(float fbegin, float fDruation) {
        TimeLineElement tle = new TimeLineElement();
        tle.m_functionName = "OnOsuRoundBeginCount";
        // Fires fDruation seconds before fbegin and carries the duration so the countdown knows
        // its length.
        tle.m_Time = fbegin - fDruation;
        tle.pushParam(fDruation);
        AddEvent(tle);
    }

    void AddOsuRoundBegin(float fbegin) {
        TimeLineElement tle = new TimeLineElement();
        tle.m_functionName = "OnOsuRoundBegin";
        tle.m_Time = fbegin;
        AddEvent(tle);
    }

    /// <summary>
    /// Adds the hit mark to the local player's round, refreshes that row and works out the combo
    /// bonus level. On a level change, the server is told only if another dancer or any audience
    /// member is present, but the main player always shows the new effect.
    /// </summary>
    public void HandleBeatMark(int round, int nbeatMark, int comboCount) {
        RoomData.Me.MarkInfo.ObtainMark(round, (uint)nbeatMark);
        m_MarkBoard.RefreshMark(RoomData.Me.RolePos);
        ContinuousBeatBonus effectBonus = CalcuOsuComboBonus(comboCount);
        if (m_OldBeatBonus != effectBonus) {
            m_OldBeatBonus = effectBonus;
            if (m_nPlayernCount > 1 || m_nAudienceCount > 0) {
                MainLogic.SendMsg(new GameMsg_C2S_ReportEffectChange(RoomData.Me.MarkInfo.Mark, comboCount, (byte)round, RoomData.CheckKey)
                    { m_nRoomType = (byte)RoomData.RoomType });
            }
            NewPlayer.MainPlayer.gameObject.SendMessage("OnBonusEffect", effectBonus, SendMessageOptions.DontRequireReceiver);
        }	
    }

    /// <summary>
    /// Moves the lead to the local player if they now top the board, then reports the round mark,
    /// key rank, rank list narrowed to bytes, and check key.
    /// </summary>
    public void HandleRoundMark(int round, int roundMark, int keyRank, List<WrappedInt> roundRank) {
        if (m_MarkBoard.IsTopMark(RoomData.Me.RolePos)) {
            mLeadDance.UpdateLead(RoomData.Me.RolePos);
        }
        GameMsg_C2S_ReportRoundMark msg = new GameMsg_C2S_ReportRoundMark();
        msg.m_nRound = (byte)round;
        msg.m_nKeyRank = (byte)keyRank;
        msg.m_nMark = (uint)roundMark;
        msg.m_nRoomType = (byte)RoomData.RoomType;
        foreach (WrappedInt wpi in roundRank) {
            msg.m_lstRoundRank.Add((byte)wpi.Value);
        }
        msg.m_strMD5Code = RoomData.CheckKey;
        MainLogic.SendMsg(msg);
    }


    void OnRoundOver() {
        m_OperatorCam.gameObject.SetActive(false);
    }

    /// <summary>
    /// Both room-end message types share OnRoomEnd.
    /// </summary>
    private void RegistOsuMsg() {
        NetObserver.AddNetMsgProcessor(GameMsgType.GAME_S2C_SyncRoundMark, OnSyncRoundMark);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ROOM_END, OnRoomEnd);
        NetObserver.AddNetMsgProcessor(GameMsgType.GAME_S2C_SyncEffectState, OnEffectState);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_OSU_S2C_ROOM_END, OnRoomEnd);
    }

    /// <summary>
    /// Audience members never send the end request, so their music is stopped here. For a dancer
    /// whose match is still open, no result is shown in this call.
    /// </summary>
    void OnRoomEnd(GameMsgBase msgbase) {
        if (!mIsDancer && mMatchOpen) { // 观众收到结束信息，需要停止音乐
            mMatchOpen = false;
            ClearMusic();
        }
        if (RoomData.HasQuit) {
            BackToLobby();
        }
        else if (!mMatchOpen) {
            // Checks the four dancer positions and skips empty ones.
            for (int index = 0; index < 4; index++) {
                NewPlayer pp = RoomData.GetRoomPlayerByPos(index);
                if (pp != null) {
                    bool bWin = false;
                    RoomPlayer rp = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, index);
                    RoomDanceMode danceMode = RoomData.DanceMode;
                    // Single mode wins only on first place; other modes use the team result. The
                    // lantern check afterwards can only turn a loss into a win: a non-boss wins on
                    // lantern success and a boss wins on lantern failure.
                    if (danceMode == RoomDanceMode.SINGLE) {
                        if (rp != null && rp.MarkInfo.Place == 1) {
                            bWin = true;
                        }
                    }
                    else {
                        if (rp != null) {
                            bWin = RoomData.IsWinnerTeam(rp);
                        }
                    }
                    
                    if (rp != null && !rp.IsBoss && LanternData.m_IsSuc) {
                        bWin = true;
                    }
                    if (rp != null && rp.IsBoss && !LanternData.m_IsSuc) {
                        bWin = true;
                    }
                    pp.gameObject.SendMessage("OnEndAction", bWin, SendMessageOptions.RequireReceiver);
                    if (pp.IsMainRole) {
                        // Only the main role gets the win or lose cheer clip.
                        AudioClip ac = bWin ? WinClip : LoseClip;
                        pp.gameObject.SendMessage("OnEndCheer", ac, SendMessageOptions.DontRequireReceiver);
                    }
                }
            }
            // Lantern rooms open their own score window at once; other rooms open the score after
            // the delay from SetShowResultDelayTime, via a coroutine run on the main game object.
            if (RoomData.RoomType == CreateRoomType.Lantern) {
                UIMgr.ShowUISync(UIFlag.UI_LanternStageScore, null, UIFlag.UI_Osu);
            }
            else {                
                MainGame.maingame.StartCoroutine(ShowResult());
            }
        }
    }
    
    IEnumerator ShowResult() {
        yield return new WaitForSeconds(mShowResultDelayTime);
        UIMgr.ShowUISync(UIFlag.UI_Score, null, UIFlag.UI_Osu);
    }

    /// <summary>
    /// Another dancer's round mark updates the data and board, moves the lead if that dancer now
    /// tops it, and plays the all-combo animation when the rank is above 1.
    /// </summary>
    void OnSyncRoundMark(GameMsgBase msgbase) {
        GameMsg_S2C_SyncRoundMark msg = (GameMsg_S2C_SyncRoundMark)msgbase;
        RoomData.ChangeMark(RoleRoomType.Dancer, msg.m_nDancerPos, msg.m_nRound, msg.m_nMark);
        m_MarkBoard.RefreshMark(msg.m_nDancerPos);
        if (m_MarkBoard.IsTopMark(msg.m_nDancerPos)) {
            mLeadDance.UpdateLead(msg.m_nDancerPos);
        }
        if (msg.m_nRank > 1) {
            m_Ani.PlayAllCombo(msg.m_nDancerPos);
        }
    }

    void OnEffectState(GameMsgBase msgbase) {
        GameMsg_S2C_SyncEffectState msg = (GameMsg_S2C_SyncEffectState)msgbase;
        // m_nSpecial is passed as the combo count that sets this dancer's bonus effect level.
        RoomData.ChangeMark(RoleRoomType.Dancer, msg.m_nDancerPos, msg.m_nRound, msg.m_nMark);
        m_MarkBoard.RefreshMark(msg.m_nDancerPos);
        if (m_MarkBoard.IsTopMark(msg.m_nDancerPos)) {
            mLeadDance.UpdateLead(msg.m_nDancerPos);
        }
        NewPlayer pp = RoomData.GetRoomPlayerByPos(msg.m_nDancerPos);
        if (pp != null) {
            ContinuousBeatBonus beatBonus =  CalcuOsuComboBonus(msg.m_nSpecial);
            pp.gameObject.SendMessage("OnBonusEffect", beatBonus, SendMessageOptions.DontRequireReceiver);
        }

    }
	/// <summary>
	/// Checks from the highest threshold down and returns the first level reached. Example at song
	/// level 1: combo 27 passes 25 but not 30, giving Lv3, and combo 4 gives None. ChoosedSongLevel
	/// must be 1 to 3 to pick a row.
	/// </summary>
	public  ContinuousBeatBonus CalcuOsuComboBonus(int comboCount){
        int songLevelIndex = (int)RoomData.ChoosedSongLevel - 1;
		ContinuousBeatBonus effectBonus= ContinuousBeatBonus.None;
		if(comboCount>=s_bComboBonus[songLevelIndex,4])
		{
			effectBonus=ContinuousBeatBonus.Lv5;
		}else if(comboCount>=s_bComboBonus[songLevelIndex,3])
		{
			effectBonus=ContinuousBeatBonus.Lv4;
		}
		else if(comboCount>=s_bComboBonus[songLevelIndex,2])
		{
			effectBonus=ContinuousBeatBonus.Lv3;
		}
		else if(comboCount>=s_bComboBonus[songLevelIndex,1])
		{
			effectBonus=ContinuousBeatBonus.Lv2;
		}
		else if(comboCount>=s_bComboBonus[songLevelIndex,0])
		{
			effectBonus=ContinuousBeatBonus.Lv1;
		}
		return effectBonus;
	}

    /// <summary>
    /// Each present player is told whether they top the board as show time begins.
    /// </summary>
    void OnShowTimeBegin(TimeLineElement tle) {
        for (int index = 0; index < 4; index++) {
            NewPlayer pp = RoomData.GetRoomPlayerByPos(index);
            if (pp != null) {
                pp.gameObject.SendMessage("OnShowTimeBegin", m_MarkBoard.IsTopMark(index), SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    void OnShowTimeEnd(TimeLineElement tle) {
        for (int index = 0; index < 4; index++) {
            NewPlayer pp = RoomData.GetRoomPlayerByPos(index);
            if (pp != null) {
                pp.gameObject.SendMessage("OnEndShowTime", SendMessageOptions.RequireReceiver);
            }
        }
    }

    private void OnClick_QuitRoom() {
        OnQuitRoom();
    }
    
}

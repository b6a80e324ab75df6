/*
 * Drives one heartbeat dance match on the client. OnMatchPrepare turns the stage data in
 * mStageInfo into timed TimeLineElement events, and the handlers here for those events switch
 * between select, show, traditional and taigu phases by toggling flags and operator cameras.
 * Server messages bound in OnAwake update marks, selection state and the end-of-room result, while
 * the public Handle methods take the local player's scores, refresh the mark board and report them
 * to the server. Shared flags tie the two paths together: select buttons need both the timeline's
 * select window and the server's start-select message, and m_bAfterSelect sends every mark refresh
 * to the heartbeat board. OnUpdate ticks the two rhythm animators and dancer positions only once
 * the match has started.
 */
using System.Collections.Generic;
using UnityEngine;

public class CHeartBeatMatch : CMatchBase
{
    [SerializeField]
    private HeartBeatUI_Control m_Control = null;

    [SerializeField]
    private HeartBeatSelectControl m_SelectControl = null;

    [SerializeField]
    private HeartBeatEffectControl m_EffectControl = null;

    [SerializeField]
    private CHeartBeatTraAni m_TraAni = null;

    [SerializeField]
    private CHeartBeatTGAni m_TGAni = null;

    /// <summary>
    /// Input-view cameras for the traditional and taigu modes; they are enabled only for dancers
    /// and only inside their mode windows.
    /// </summary>
    [SerializeField]
    private Camera m_TraOperatorCam = null;

    [SerializeField]
    private Camera m_TGOperatorCam = null;

    /// <summary>
    /// Disabled when select time begins and enabled again when it ends.
    /// </summary>
    [SerializeField]
    private Camera m_SelectHideCam = null;

    [SerializeField]
    private CMatchMarkBoard m_MarkBoard = null;

    [SerializeField]
    private HeartBeatMark m_HeartBeatMark = null;

    [SerializeField]
    private Animation m_ReadyAni = null;

    [SerializeField]
    private Animation m_GoAni = null;

    [SerializeField]
    private CShowTimeFx m_ShowTimeFx = null;

    [SerializeField]
    private GameObject m_SelectEffectPrefab = null;

    /// <summary>
    /// The x distance between these two points sets the taigu ball speed in SetMatchEvent.
    /// </summary>
    [SerializeField]
    private Transform m_TGBeginPos = null;

    [SerializeField]
    private Transform m_TGCheckPos = null;

    [SerializeField]
    private Transform m_TGCheckEdgeRight = null;

    /// <summary>
    /// Points along the traditional timeline that SetMatchEvent turns into times; only their x
    /// coordinates are used, and m_TraTimeLineBegin is moved when mKSpeed is not 1.
    /// </summary>
    [SerializeField]
    private Transform m_TraTimeLine = null;

    [SerializeField]
    private Transform m_TraTimeLineShow = null;

    [SerializeField]
    private Transform m_TraTimeLineBegin = null;

    [SerializeField]
    private Transform m_TraTimeLineEnd = null;

    [SerializeField]
    private Transform m_TraCheckLine = null;

    [SerializeField]
    private Transform m_TraCheckEdgeRight = null;

    /// <summary>
    /// Stage timing and round layout read by SetMatchEvent; StageInfo and StageDatail both return
    /// this same object, one as the base type and one as the heartbeat type.
    /// </summary>
    private CHeartBeatStageInfo mStageInfo = new CHeartBeatStageInfo();

    [SerializeField]
    private GameObject m_btnQuitRoom = null;

	HeartBeatDancerPos m_HeartBeatDancerPos = new HeartBeatDancerPos();
	
    /// <summary>
    /// Set in OnMatchPrepare; only dancers get the rhythm timeline events, the operator cameras and
    /// the end-of-room request.
    /// </summary>
    private bool mIsDancer = false;

    /// <summary>
    /// True from OnMatchBegin until OnMatchEnd or, for non-dancers, OnRoomEnd; the end paths check
    /// it so music is cleared once.
    /// </summary>
    private bool mMatchOpen = false;

    /// <summary>
    /// Becomes true when the server ends selection and stays true until the next OnMatchPrepare;
    /// while set, every mark refresh goes to the heartbeat board instead of the plain one.
    /// </summary>
    private bool m_bAfterSelect = false;

    /// <summary>
    /// Server half of the select gate, set by S2C_StartSelect and cleared by S2C_EndSelect;
    /// m_bIsSelectTime is the timeline half, and both must be true for buttons and partner effects.
    /// </summary>
    private bool m_bIsStartSelect = false;

    private bool m_bIsSelectTime = false;

    /// <summary>
    /// Stop-miss flags are set one round before a select or show window and cleared when that
    /// window ends.
    /// </summary>
    private bool m_bStopMissForSelectTime = false;

    private bool m_bIsShowTime = false;

    private bool m_bStopMissForShowTime = false;

    /// <summary>
    /// Mode flags read by OnSyncRoundMark to choose the bonus formula; select and show time clear
    /// both.
    /// </summary>
    private bool m_bIsTaiguTime = false;

    private bool m_bIsTranditionTime = false;

    private bool m_bIsShowWinner = false;

    /// <summary>
    /// Last bonus level shown for the local player; HandleBeatMark only reports and shows a bonus
    /// when the new level differs from this.
    /// </summary>
    private ContinuousBeatBonus m_OldBeatBonus = ContinuousBeatBonus.None;

    /// <summary>
    /// Bonus from the last traditional round; HandleBeatMark uses it as a floor while a taigu combo
    /// runs and clears it on the next change.
    /// </summary>
    private ContinuousBeatBonus m_TraBeatBonus = ContinuousBeatBonus.None;
    
    /// <summary>
    /// Dancer and audience counts captured at match begin; HandleBeatMark skips the effect report
    /// when no one else is in the room.
    /// </summary>
    private int m_nPlayernCount = 0;

    private int m_nAudienceCount = 0;

    public override CMatchStageInfo StageInfo
    {
        get { return mStageInfo; }
    }

    public CHeartBeatStageInfo StageDatail
    {
        get { return mStageInfo; }
    }

    public bool IsDancer
    {
        get { return mIsDancer; }
    }

    public bool MatchOpen
    {
        get { return mMatchOpen; }
    }

    public bool IsSelectTime
    {
        get { return m_bIsSelectTime; }
    }

    public bool IsShowWinner
    { 
        get { return m_bIsShowWinner; }
    }

    /// <summary>
    /// Network handlers are bound once here, after the base setup.
    /// </summary>
    public override void OnAwake()
    {
        base.OnAwake();
        RegistHeartBeatModelMsg();
    }

    public override void OnUpdate()
    {
        // Animators and dancer positions tick only after the match has started; the base update
        // runs every frame regardless.
        if (IsStart)
        {
            m_TraAni.OnUpdate();
            m_TGAni.OnUpdate();
			m_HeartBeatDancerPos.OnUpdate(DeltaTime);
			}
        base.OnUpdate();
    }

    /// <summary>
    /// Each server message type is bound to one handler; each handler casts the message base to its
    /// concrete type without a check.
    /// </summary>
    private void RegistHeartBeatModelMsg()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.S2C_SyncRoundMark, new NetMsgProcessor(OnSyncRoundMark));
        NetObserver.AddNetMsgProcessor(GameMsgType.S2C_RoomEnd, new NetMsgProcessor(OnRoomEnd));
        NetObserver.AddNetMsgProcessor(GameMsgType.S2C_SyncEffectState, new NetMsgProcessor(OnEffectState));
        NetObserver.AddNetMsgProcessor(GameMsgType.S2C_StartSelect, new NetMsgProcessor(OnStartSelectTime));
        NetObserver.AddNetMsgProcessor(GameMsgType.S2C_EndSelect, new NetMsgProcessor(OnEndSelectTime));
        NetObserver.AddNetMsgProcessor(GameMsgType.S2C_SelectPartner, new NetMsgProcessor(OnSelectPartner));
        NetObserver.AddNetMsgProcessor(GameMsgType.S2C_RefreshHeartBeatMark, new NetMsgProcessor(OnRefreshHeartBeatMark));
    }

    /// <summary>
    /// Converts mStageInfo into timeline events. Times are seconds of music and rounds are 1-based,
    /// so round k starts at fOffset + RoundTime * (k - 1), with fOffset first moved forward by the
    /// time the beat bar needs to reach the check line. Dancer-only events (round bars, balls,
    /// speed changes, hide windows) are added only if mIsDancer is already set, which is why
    /// OnMatchPrepare assigns it first.
    /// </summary>
    private void SetMatchEvent()
    {
        float fRoundMusicLen = mStageInfo.RoundTime;
        float fOffset = mStageInfo.mOffset;

        // Example: RoundTime 2 and mOffset 9 put an adjust event and the Ready countdown at 7, one
        // round before the offset.
        float fOffsetTime = fOffset - fRoundMusicLen;
        AddAdjustTime(fOffsetTime);

        // A speed factor other than 1 stretches the traditional timeline by moving its start away
        // from the fixed end: begin 0, end 10 and mKSpeed 2 make begin 10 - 20 = -10.
        if (!Mathf.Approximately(mStageInfo.mKSpeed, 1f))
        {
            Vector3 trapos = m_TraTimeLineBegin.position;
            trapos.x = m_TraTimeLineEnd.position.x - ((m_TraTimeLineEnd.position.x - m_TraTimeLineBegin.position.x) * mStageInfo.mKSpeed);
            m_TraTimeLineBegin.position = trapos;
        }

        float fTotalLen = m_TraTimeLineEnd.position.x - m_TraTimeLineBegin.position.x;
        // Distance the bar covers outside the visible part: from the check line to the end, plus
        // from the start to where it first shows.
        float fOffsetLen = (m_TraTimeLineEnd.position.x - m_TraCheckLine.position.x) + (m_TraTimeLineShow.position.x - m_TraTimeLineBegin.position.x);
        // With mOffset 9 and RoundTime 2, nRound is 4 - 1 = 3 and fPrepareDanceTime is 9 - 6 = 3.
        int nRound = (int)(fOffset / fRoundMusicLen);
        nRound -= 1;                                                                    //从0开始计算
        float fPrepareDanceTime = fOffset - (fRoundMusicLen * nRound);
        AddCountDown(fOffset - fRoundMusicLen, MatchCountDown.Ready);
        float fDanceTime = fRoundMusicLen * 4;
        // If the offset holds at least four rounds, prepare-dance fires four rounds before it (9 -
        // 8 = 1 above); otherwise at fPrepareDanceTime (offset 5 gives nRound 1 and time 3).
        if (fOffset >= fDanceTime)
        {
            AddPrepareDance(fOffset - fDanceTime);
        }
        else
        {
            AddPrepareDance(fPrepareDanceTime);
        }
        // Turns the extra distance into time at one round per full timeline length: length 10,
        // extra 2.5 and RoundTime 2 add 0.5 seconds. Every later round, select, show and mode time
        // is measured from this shifted offset, and Go fires 0.3 seconds before it.
        fOffset += (fOffsetLen * fRoundMusicLen / fTotalLen);
        AddCountDown(fOffset - 0.3f, MatchCountDown.Go);
        AddStartDance(mStageInfo.mDanceTime);
        AddMatchEnd(mStageInfo.mMatchTime);

        // The speed ratio passed on is the song BPM over the default BPM.
        OnQueueState(mStageInfo.mDanceTime, RoomData.PlaySongBPM / PlayerStageStyle.DefaultBpm);

        if (mIsDancer)
        {
            // The bar first moves fast enough to cross the whole timeline within the prepare time,
            // then at fPrepareDanceTime switches to one timeline length per round.
            float fbreakspeed = fTotalLen / fPrepareDanceTime;
            m_TraAni.TimeLineSpeed = fbreakspeed;
            
            fbreakspeed = fTotalLen / fRoundMusicLen;
            AddAdjustSpeed(fPrepareDanceTime, fbreakspeed);
            
            float froundoffset = 0;

            // Time for the bar to go from its show point to the right edge of the check area; used
            // as each traditional round's end delay and in the round-over padding.
            float fConBeginUITime = (m_TraCheckEdgeRight.position.x - m_TraTimeLineShow.position.x) * fRoundMusicLen / fTotalLen; // 节拍条显示时间
            float fDistance = Mathf.Abs(m_TGCheckPos.position.x - m_TGBeginPos.position.x);
            float fMusicLenTGTimeLine = fRoundMusicLen / mStageInfo.mKSpeed; // 太古检测通过时间
            // Taigu balls go from begin to check in RoundTime / mKSpeed seconds: distance 6,
            // RoundTime 2 and mKSpeed 1 give speed 3.
            float fTGSpeed = fDistance / fMusicLenTGTimeLine;
            m_TGAni.BallSpeed = fTGSpeed;

            // Taigu bar times start from mOffset_2 moved back by that travel time.
            float iRoundBarOffset = mStageInfo.mOffset_2 - fMusicLenTGTimeLine; // 时间虚拟偏执值

            // Lead-in bars step back one round at a time and stop once the time is no longer above
            // one round: from 8 with RoundTime 2, bars go at 6 and 4.
            for (float fstarttime = (iRoundBarOffset - fRoundMusicLen); fstarttime > fRoundMusicLen; fstarttime -= fRoundMusicLen)
            {
                AddRoundBar(fstarttime);
            }

            // fAdjustTime puts the resync half a second before a resumed bar; fBalance trims 0.1
            // seconds off each side of a hide window.
            float fAdjustTime = 0.5f;
            float fBalance = 0.1f;
            int nContinueBarCount = 0;
            // Entries are handled in the order the map yields them, and iRoundBarOffset carries
            // over from one entry to the next.
            foreach (KeyValuePair<int, HeartBeatRoundInfo> info in mStageInfo.RoundInfoMap)
            {
                // Round type 2 is a traditional round: begin at its round start, end
                // fConBeginUITime later; it also resets the taigu clock to mOffset_2 plus the same
                // number of rounds and clears the empty-round count.
                if (info.Value.m_RoundType == 2)
                {
                    froundoffset = (fOffset + (fRoundMusicLen * (info.Key - 1)));
                    AddRound(froundoffset, froundoffset + fConBeginUITime, info.Key);

                    iRoundBarOffset = mStageInfo.mOffset_2 + (fRoundMusicLen * (info.Key - 1));
                    nContinueBarCount = 0;
                }
                else if (info.Value.m_RoundType == 1)
                {
                    // An all-empty taigu round adds no bar or ball; it only moves the clock one
                    // round and counts towards a hide window.
                    if (info.Value.m_TaiguInfo.m_bAllEmpty)
                    {
                        iRoundBarOffset += fRoundMusicLen;
                        nContinueBarCount++;
                        continue;
                    }

                    // After at least AdjustRound empty rounds in a row, the UI is hidden across
                    // the surplus ones and a time adjust fires 0.5 seconds before the next bar.
                    // Example with AdjustRound 2, three empty rounds, RoundTime 2 and the bar at
                    // 20: surplus 1, hide from 18.1 to 19.9, adjust at 19.5.
                    if (nContinueBarCount >= SystemSetting.AdjustRound)
                    {
                        int iAdjustCount = nContinueBarCount - SystemSetting.AdjustRound;
                        float fHideBeginTime = (iRoundBarOffset - iAdjustCount * fRoundMusicLen);
                        AddHideUIBegin(fHideBeginTime + fBalance);
                        AddHideUIEnd((iRoundBarOffset - fBalance));
                        AddAdjustTime(iRoundBarOffset - fAdjustTime);
                    }
                    nContinueBarCount = 0;

                    AddRoundBar(iRoundBarOffset);
                    if (info.Value.m_TaiguInfo != null && info.Value.m_TaiguInfo.BallList.Count > 0)
                    {
                        // Only types 1 to 3 count as hit notes; the last of them in the round is
                        // flagged as the key ball.
                        int iNormalNoteCount = 0;
                        foreach (TaiguBallType type in info.Value.m_TaiguInfo.BallList)
                        {
                            if ((int)type > 0 && (int)type < 4)
                            {
                                ++iNormalNoteCount;
                            }
                        }

                        int iNormalNotePos = 0;
                        // Every entry, hit note or not, takes an equal slot: RoundTime 2 and four
                        // entries give 0.5-second slots, so types [1, 0, 2, 3] place balls at +0,
                        // +1 and +1.5, the type-3 ball is key, and the clock ends one full round
                        // later.
                        float singleBarTime = fRoundMusicLen / info.Value.m_TaiguInfo.BallList.Count;
                        foreach (TaiguBallType type in info.Value.m_TaiguInfo.BallList)
                        {
                            if ((int)type > 0 && (int)type < 4)
                            {
                                ++iNormalNotePos;
                                bool keyBall = iNormalNotePos == iNormalNoteCount ? true : false;
                                AddRoundBall(iRoundBarOffset, type, keyBall, info.Key);
                            }
                            iRoundBarOffset += singleBarTime;
                        }
                    }

                    // froundoffset keeps the end of the last non-empty taigu round for the
                    // round-over event.
                    froundoffset = iRoundBarOffset;
                }
            }

            // 回合结束占位
            float froundover = froundoffset + fConBeginUITime + 0.5f;
            // Round over fires after the last round plus the bar display time and half a second;
            // OnRoundOver then disables both operator cameras.
            AddRoundOver(froundover);
        }

        // Miss counting stops one round before the select window, clamped to fOffset; select
        // begins at round BeginTime and ends at the start of round EndTime. With fOffset 10,
        // RoundTime 2, BeginTime 5 and EndTime 8: 16, 18 and 24.
        foreach (HeartBeatSelectTime info in mStageInfo.SelectTimeList)
        {
            int nBeginTime = info.BeginTime - 2;
            if (nBeginTime < 0)
            {
                nBeginTime = 0;
            }
            AddStopMissForSelectTime(fOffset + (fRoundMusicLen * nBeginTime));
            AddSelectTimeBegin(fOffset + (fRoundMusicLen * (info.BeginTime - 1)));
            AddSelectTimeEnd(fOffset + (fRoundMusicLen * (info.EndTime - 1)));
        }
        foreach (HeartBeatTranditionalTime info in mStageInfo.TranditionalTimeList)
        {
            // Traditional time ends at the end of round EndTime, not at its start.
            AddTranditionalTimeBegin(fOffset + (fRoundMusicLen * (info.BeginTime - 1)));
            AddTranditionalTimeEnd(fOffset + (fRoundMusicLen * info.EndTime));
        }
        foreach (HeartBeatTaiguTime info in mStageInfo.TaiguTimeList)
        {
            // Taigu time opens one round before round BeginTime and closes at the end of round
            // EndTime.
            AddTaiguTimeBegin(fOffset + (fRoundMusicLen * (info.BeginTime - 2)));
            AddTaiguTimeEnd(fOffset + (fRoundMusicLen * info.EndTime));
        }
        foreach (HeartBeatShowTime info in mStageInfo.ShowTimeList)
        {
            // Same layout as the select windows, including the clamp.
            int nBeginTime = info.BeginTime - 2;
            if (nBeginTime < 0)
            {
                nBeginTime = 0;
            }
            AddStopMissForShowTime(fOffset + (fRoundMusicLen * nBeginTime));
            AddShowTimeBegin(fOffset + (fRoundMusicLen * (info.BeginTime - 1)));
            AddShowTimeEnd(fOffset + (fRoundMusicLen * (info.EndTime - 1)));
        }
    }

    /// <summary>
    /// The name string pairs with OnStopMissForShowTime in this class, so the two must be renamed
    /// together; the other Add helpers follow the same pattern.
    /// </summary>
    private void AddStopMissForShowTime(float ftime)
    {
        TimeLineElement tle = new TimeLineElement();
        tle.m_functionName = "OnStopMissForShowTime";
        tle.m_Time = ftime;
        AddEvent(tle);
    }

    private void AddStopMissForSelectTime(float ftime)
    {
        TimeLineElement tle = new TimeLineElement();
        tle.m_functionName = "OnStopMissForSelectTime";
        tle.m_Time = ftime;
        AddEvent(tle);
    }

    private void AddSelectTimeBegin(float fbegin)
    {
        TimeLineElement tle = new TimeLineElement();
        tle.m_functionName = "OnSelectTimeBegin";
        tle.m_Time = fbegin;
        AddEvent(tle);
    }

    private void AddSelectTimeEnd(float fbegin)
    {
        TimeLineElement tle = new TimeLineElement();
        tle.m_functionName = "OnSelectTimeEnd";
        tle.m_Time = fbegin;
        AddEvent(tle);
    }

    private void AddTranditionalTimeBegin(float fbegin)
    {
        TimeLineElement tle = new TimeLineElement();
        tle.m_functionName = "OnTranditionalTimeBegin";
        tle.m_Time = fbegin;
        AddEvent(tle);
    }

    private void AddTranditionalTimeEnd(float fbegin)
    {
        TimeLineElement tle = new TimeLineElement();
        tle.m_functionName = "OnTranditionalTimeEnd";
        tle.m_Time = fbegin;
        AddEvent(tle);
    }

    private void AddTaiguTimeBegin(float fbegin)
    {
        TimeLineElement tle = new TimeLineElement();
        tle.m_functionName = "OnTaiguTimeBegin";
        tle.m_Time = fbegin;
        AddEvent(tle);
    }

    private void AddTaiguTimeEnd(float fbegin)
    {
        TimeLineElement tle = new TimeLineElement();
        tle.m_functionName = "OnTaiguTimeEnd";
        tle.m_Time = fbegin;
        AddEvent(tle);
    }

    private void AddHideUIBegin(float ftime)
    {
        TimeLineElement tle = new TimeLineElement();
        tle.m_functionName = "OnHideUIBegin";
        tle.m_Time = ftime;
        AddEvent(tle);
    }

    private void AddHideUIEnd(float ftime)
    {
        TimeLineElement tle = new TimeLineElement();
        tle.m_functionName = "OnHideUIEnd";
        tle.m_Time = ftime;
        AddEvent(tle);
    }

    /// <summary>
    /// Parameters are pushed as ball type, key flag, round index, so a reader by index sees them in
    /// that order.
    /// </summary>
    private void AddRoundBall(float ftime, TaiguBallType ballType, bool keyBall, int index)
    {
        TimeLineElement tle = new TimeLineElement();
        tle.m_functionName = "OnRoundBall";
        tle.m_Time = ftime;
        tle.pushParam(ballType);
        tle.pushParam(keyBall);
        tle.pushParam(index);
        AddEvent(tle);
    }

    private void AddRoundBar(float ftime)
    {
        TimeLineElement tle = new TimeLineElement();
        tle.m_functionName = "OnRoundBar";
        tle.m_Time = ftime;
        AddEvent(tle);
    }

    /// <summary>
    /// The new speed is the only parameter.
    /// </summary>
    private void AddAdjustSpeed(float ftime, float speed)
    {
        TimeLineElement tle = new TimeLineElement();
        tle.m_functionName = "OnAdjustSpeed";
        tle.m_Time = ftime;
        tle.pushParam(speed);
        AddEvent(tle);
    }

    /// <summary>
    /// Adds two events: the begin event carries the round index, the end event carries none.
    /// </summary>
    private void AddRound(float fbegin, float fend, int index)
    {
        TimeLineElement tle = new TimeLineElement();
        tle.m_functionName = "OnRoundBegin";
        tle.m_Time = fbegin;
        tle.pushParam(index);
        AddEvent(tle);

        tle = new TimeLineElement();
        tle.m_functionName = "OnRoundEnd";
        tle.m_Time = fend;
        AddEvent(tle);
    }

    private void OnRoundOver()
    {
        m_TraOperatorCam.enabled = false;
        m_TGOperatorCam.enabled = false;
    }

    /// <summary>
    /// Resets selection state and the mark board, enables the traditional camera only for dancers
    /// and shows the quit button only for non-dancers; mIsDancer is stored before SetMatchEvent
    /// because that method reads it.
    /// </summary>
    private void OnMatchPrepare(bool isDancer)
    {
        mIsDancer = isDancer;
        m_MarkBoard.InitBoard();
        m_bAfterSelect = false;
        m_bIsStartSelect = false;
        m_bIsShowWinner = false;
        m_TraOperatorCam.enabled = mIsDancer;
        m_TGOperatorCam.enabled = false;
        m_btnQuitRoom.SetActive(!mIsDancer);
        SetMatchEvent();
    }

    /// <summary>
    /// Player counts taken here feed the report check in HandleBeatMark.
    /// </summary>
    void OnMatchBegin()
    {
        m_nPlayernCount = RoomData.DancerCount();
        m_nAudienceCount = RoomData.AudienceCount();
        mMatchOpen = true;
		m_HeartBeatDancerPos.InitDancerPos();
    }

    /// <summary>
    /// The mMatchOpen check lets the body run once: a player who has quit returns to the lobby, a
    /// dancer asks the server to end the room, and an audience member does nothing more here.
    /// </summary>
    void OnMatchEnd(TimeLineElement tle)
    {
        if (mMatchOpen)
        {
            mMatchOpen = false;
            ClearMusic();
            if (RoomData.HasQuit)
            {
                BackToLobby();
            }
            else
            {
                if (mIsDancer)
                {
                    MainLogic.SendMsg(new GameMsg_C2S_EndRoom());
                }
            }
        }
    }

    /// <summary>
    /// Parameter 0 carries the countdown kind; Go also hides the Ready animation.
    /// </summary>
    void OnStartCountDown(TimeLineElement tle)
    {
        MatchCountDown type = (MatchCountDown)tle.GetParamByIndex(0);
        if (type == MatchCountDown.Ready)
        {
            m_ReadyAni.gameObject.SetActive(true);
            m_ReadyAni.Play();
        }
        else if (type == MatchCountDown.Go)
        {
            m_ReadyAni.gameObject.SetActive(false);
            m_GoAni.gameObject.SetActive(true);
            m_GoAni.Play();
        }
    }

    /// <summary>
    /// Broadcasts to every position from 0 to Pos.Max - 1; empty seats give null and are skipped,
    /// and players with no receiver are ignored.
    /// </summary>
    void OnPrepareDance(TimeLineElement tle)
    {
        for (int i = 0; i < (int)Pos.Max; ++i)
        {
            NewPlayer player = RoomData.GetRoomPlayerByPos(i);
            if (player != null)
            {
                player.gameObject.SendMessage("OnPrepareDance", null, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    void OnStartDance(TimeLineElement tle)
    {
        for (int i = 0; i < (int)Pos.Max; ++i)
        {
            NewPlayer player = RoomData.GetRoomPlayerByPos(i);
            if (player != null)
            {
                player.gameObject.SendMessage("OnStartDance", null, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    void OnStopMissForSelectTime(TimeLineElement tle)
    {
        m_bStopMissForSelectTime = true;
    }

    /// <summary>
    /// Select time ends any taigu or traditional mode and disables the operator cameras; the
    /// buttons appear here only if the server's start-select message has already arrived, otherwise
    /// OnStartSelectTime shows them.
    /// </summary>
    void OnSelectTimeBegin(TimeLineElement tle)
    {
        m_bIsSelectTime = true;
        m_bIsTaiguTime = false;
        m_bIsTranditionTime = false;
        m_TGOperatorCam.enabled = false;
        m_TraOperatorCam.enabled = false;
        m_SelectHideCam.enabled = false;
        m_EffectControl.OnSelectTimeBegin();
        for (int i = 0; i < (int)Pos.Max; ++i)
        {
            NewPlayer player = RoomData.GetRoomPlayerByPos(i);
            if (player != null)
            {
                player.gameObject.SendMessage("OnRankAction", BeatResultRank.None, SendMessageOptions.DontRequireReceiver);
                player.gameObject.SendMessage("OnSelectTimeBegin", SendMessageOptions.DontRequireReceiver);
            }
        }
        // The scene camera is fixed only when the player setting has not fixed it; OnSelectTimeEnd
        // releases it under the same condition.
        if (!PlayerSetting.FixedCamera)
        {
            CSceneBehaviour.Current.CameraFixed(true);
        }
        ShowSelectBtn();
    }

    /// <summary>
    /// Clears the stop-miss flag with select time and returns the scene camera to no focus.
    /// </summary>
    void OnSelectTimeEnd(TimeLineElement tle)
    {
        m_bIsSelectTime = false;
        m_bStopMissForSelectTime = false;
        m_SelectHideCam.enabled = true;
        m_EffectControl.OnSelectTimeEnd();
        for (int i = 0; i < (int)Pos.Max; ++i)
        {
            NewPlayer player = RoomData.GetRoomPlayerByPos(i);
            if (player != null)
            {
                player.gameObject.SendMessage("OnSelectTimeEnd", SendMessageOptions.DontRequireReceiver);
            }
        }
        if (!PlayerSetting.FixedCamera)
        {
            CSceneBehaviour.Current.CameraFixed(false);
        }
        SetCamera(null);
        HideSelectBtn();
    }

    void OnStopMissForShowTime(TimeLineElement tle)
    {
        m_bStopMissForShowTime = true;
    }

    void OnShowTimeBegin(TimeLineElement tle)
    {
        m_bIsShowTime = true;
        m_bIsTaiguTime = false;
        m_bIsTranditionTime = false;
        m_TGOperatorCam.enabled = false;
        m_TraOperatorCam.enabled = false;
        if (m_ShowTimeFx != null)
        {
            m_ShowTimeFx.Play();
        }
        // Whenever LEFT is not reported as winner, the RIGHT show-time effect plays.
        if (RoomData.IsHeartBeatWinner((byte)HeartBeatTeam.LEFT))
        {
            m_EffectControl.ShowShowTimeEffect((int)HeartBeatTeam.LEFT);
        }
        else
        {
            m_EffectControl.ShowShowTimeEffect((int)HeartBeatTeam.RIGHT);
        }
        for (int i = 0; i < (int)Pos.Max; ++i)
        {
            NewPlayer player = RoomData.GetRoomPlayerByPos(i);
            if (player != null)
            {
                // Each player is told whether its position holds a top mark on the board.
                player.gameObject.SendMessage("OnShowTimeBegin", m_MarkBoard.IsTopMark(i), SendMessageOptions.DontRequireReceiver);
                player.gameObject.SendMessage("OnRankAction", BeatResultRank.None, SendMessageOptions.DontRequireReceiver);
            }
        }

        CSceneBehaviour.Current.SendMessage("OnBeginShowTime");
    }

    void OnShowTimeEnd(TimeLineElement tle)
    {
        m_bIsShowTime = false;
        m_bStopMissForShowTime = false;
        m_EffectControl.OnShowTimeEnd();
        for (int i = 0; i < (int)Pos.Max; ++i)
        {
            NewPlayer player = RoomData.GetRoomPlayerByPos(i);
            if (player != null)
            {
                // This broadcast uses RequireReceiver, so Unity logs an error for a player object
                // with no OnEndShowTime method, unlike the other broadcasts.
                player.gameObject.SendMessage("OnEndShowTime", SendMessageOptions.RequireReceiver);
            }
        }

        CSceneBehaviour.Current.SendMessage("OnEndShowTime");
    }

    void OnTranditionalTimeBegin(TimeLineElement tle)
    {
        m_bIsTranditionTime = true;
        // The camera stays disabled for audience members.
        m_TraOperatorCam.enabled = mIsDancer;
    }

    void OnTranditionalTimeEnd(TimeLineElement tle)
    {
        m_bIsTranditionTime = false;
        m_TraOperatorCam.enabled = false;
    }

    void OnTaiguTimeBegin(TimeLineElement tle)
    {
        m_bIsTaiguTime = true;
        m_TGOperatorCam.enabled = mIsDancer;
    }

    void OnTaiguTimeEnd(TimeLineElement tle)
    {
        m_bIsTaiguTime = false;
        m_TGOperatorCam.enabled = false;
    }

    void OnPlayAnimation(TimeLineElement tle)
    {
        for (int i = 0; i < (int)Pos.Max; ++i)
        {
            NewPlayer player = RoomData.GetRoomPlayerByPos(i);
            if (player != null)
            {
                player.gameObject.SendMessage("OnPlayAnimation", tle, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    void OnBlendAnimation(TimeLineElement tle)
    {
        for (int i = 0; i < (int)Pos.Max; ++i)
        {
            NewPlayer player = RoomData.GetRoomPlayerByPos(i);
            if (player != null)
            {
                player.gameObject.SendMessage("OnBlendAnimation", tle, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    void OnRemoveAnimation(TimeLineElement tle)
    {
        for (int i = 0; i < (int)Pos.Max; ++i)
        {
            NewPlayer player = RoomData.GetRoomPlayerByPos(i);
            if (player != null)
            {
                player.gameObject.SendMessage("OnRemoveAnimation", tle, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    /// <summary>
    /// Spawns the select effect at the selector and sends it toward the partner; an instance
    /// without HeartBeatSelectEffect is destroyed at once.
    /// </summary>
    void ShowSelectEffect(Transform fromTrans, Transform toTrans)
    {
        GameObject go = (GameObject)Instantiate(m_SelectEffectPrefab, fromTrans.position, Quaternion.identity);
        if (go != null)
        {
            go.hideFlags = HideFlags.DontSave;
            HeartBeatSelectEffect selectEffect = go.GetComponent<HeartBeatSelectEffect>();
            if (selectEffect != null)
            {
                selectEffect.StartSpringPos(toTrans);
            }
            else
            {
                Destroy(go);
            }
        }
    }

    /// <summary>
    /// Needs both the timeline flag and the server flag, so it is called from both sides and shows
    /// the buttons on whichever arrives last.
    /// </summary>
    void ShowSelectBtn()
    {
        if (m_bIsSelectTime && m_bIsStartSelect)
        {
            m_SelectControl.ShowSelectItem();
        }
    }

    void HideSelectBtn()
    {
        m_SelectControl.HideSelectItem();
    }
    void ShowSelectEndEffect()
    {
        m_SelectControl.ShowSelectEffect();
    }

    /// <summary>
    /// A null transform releases camera focus; nothing happens when no scene behaviour is current.
    /// </summary>
    void SetCamera(Transform trans)
    {
        if (CSceneBehaviour.Current != null)
        {
            if (trans != null)
            {
                CSceneBehaviour.Current.CameraInFocus(trans);
            }
            else
            {
                CSceneBehaviour.Current.CameraNoFocus();
            }
        }
    }

    /// <summary>
    /// Applies another dancer's round mark to RoomData and to the board in use, then sends a bonus
    /// chosen by mode: taigu combo thresholds, traditional perfect bonus, or None when both or
    /// neither flag is set; None is still sent to the player.
    /// </summary>
    void OnSyncRoundMark(GameMsgBase msgbase)
    {
        GameMsg_S2C_SyncRoundMark msg = (GameMsg_S2C_SyncRoundMark)msgbase;
        RoomData.ChangeMark(RoleRoomType.Dancer, msg.m_nDancerPos, msg.m_nRound, msg.m_nMark);
        if (m_bAfterSelect)
        {
            m_MarkBoard.RefreshHeartBeatMark(msg.m_nDancerPos);
        }
        else
        {
            m_MarkBoard.RefreshMark(msg.m_nDancerPos);
        }
        NewPlayer player = RoomData.GetRoomPlayerByPos(msg.m_nDancerPos);
        if (player != null)
        {
            ContinuousBeatBonus bonus = ContinuousBeatBonus.None;
            if (m_bIsTaiguTime && !m_bIsTranditionTime)
            {
                bonus = CalcuTaiguComboBonus(msg.m_nSpecial);
            }
            else if (m_bIsTranditionTime && !m_bIsTaiguTime)
            {
                bonus = GlobalFunc.CalcuPerfectBonus(msg.m_nSpecial);
            }
            player.gameObject.SendMessage("OnBonusEffect", bonus, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// For audience members this message closes the match. Results play only when the match is
    /// already closed; for a dancer that means OnMatchEnd has run first, otherwise the block is
    /// skipped.
    /// </summary>
    void OnRoomEnd(GameMsgBase msgbase)
    {
        if (!mIsDancer && mMatchOpen)
        {
            mMatchOpen = false;
            ClearMusic();
        }
        if (RoomData.HasQuit)
        {
            BackToLobby();
        }
        else
        {
            if (!mMatchOpen)
            {
                // teamType ends as the team of the last winning player found, or NONE when no
                // player is on a winning team.
                HeartBeatTeam teamType = HeartBeatTeam.NONE;
                //播放头像动画
                for (int i = 0; i < (int)Pos.Max; ++i)
                {
                    NewPlayer player = RoomData.GetRoomPlayerByPos(i);
                    if (player != null)
                    {
                        bool bWinner = false;
                        RoomPlayer roomplayer = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, i);
                        if (RoomData.IsHeartBeatWinner((byte)roomplayer.HBTeam))
                        {
                            bWinner = true;
                            teamType = roomplayer.HBTeam;
                        }
                        player.gameObject.SendMessage("OnEndAction", bWinner, SendMessageOptions.DontRequireReceiver);
                        // Only the local main role gets the win or lose cheer clip and can set
                        // m_bIsShowWinner.
                        if (player.IsMainRole)
                        {
                            AudioClip clip = bWinner ? WinClip : LoseClip;
                            player.gameObject.SendMessage("OnEndCheer", clip, SendMessageOptions.DontRequireReceiver);

                            if (bWinner)
                            {
                                m_bIsShowWinner = true;
                            }
                        }
                    }
                }
                UIMgr.HideUI(UIFlag.UI_HeartBeat);
                m_EffectControl.ShowWinnerEffect((int)teamType);
            }
        }
    }

    /// <summary>
    /// Same mark update as OnSyncRoundMark, but the bonus always comes from the taigu combo
    /// thresholds, whatever the mode.
    /// </summary>
    void OnEffectState(GameMsgBase msgbase)
    {
        GameMsg_S2C_SyncEffectState msg = (GameMsg_S2C_SyncEffectState)msgbase;
        RoomData.ChangeMark(RoleRoomType.Dancer, msg.m_nDancerPos, msg.m_nRound, msg.m_nMark);
        if (m_bAfterSelect)
        {
            m_MarkBoard.RefreshHeartBeatMark(msg.m_nDancerPos);
        }
        else
        {
            m_MarkBoard.RefreshMark(msg.m_nDancerPos);
        }
        NewPlayer player = RoomData.GetRoomPlayerByPos(msg.m_nDancerPos);
        if (player != null)
        {
            ContinuousBeatBonus bonus = CalcuTaiguComboBonus(msg.m_nSpecial);
            player.gameObject.SendMessage("OnBonusEffect", bonus, SendMessageOptions.DontRequireReceiver);
        }
    }

    void OnStartSelectTime(GameMsgBase msgbase)
    {
        m_bIsStartSelect = true;
        ShowSelectBtn();
    }

    /// <summary>
    /// Ends server selection: marks go to the heartbeat board from now on, both heartbeat mark
    /// views are reset, and dancers are placed by team with ShowSelectEndEffect as the callback.
    /// </summary>
    void OnEndSelectTime(GameMsgBase msgbase)
    {
        m_bIsStartSelect = false;
        m_bAfterSelect = true;
        HideSelectBtn();
        for (int i = 0; i < (int)Pos.Max; ++i)
        {
            NewPlayer player = RoomData.GetRoomPlayerByPos(i);
            if (player != null)
            {
                player.gameObject.SendMessage("OnSelectTimeEndMsg", SendMessageOptions.DontRequireReceiver);
            }
        }
        m_HeartBeatMark.InitHeartBeatMark();
        m_MarkBoard.InitHeartBeatMarkBoard();
        m_HeartBeatDancerPos.HeartBeatTeamPos(ShowSelectEndEffect);
    }

    /// <summary>
    /// Partner effects show only inside an open selection window and only when both selector and
    /// partner are found in the room.
    /// </summary>
    void OnSelectPartner(GameMsgBase msgbase)
    {
        if (m_bIsStartSelect && m_bIsSelectTime)
        {
            GameMsg_S2C_SelectPartner msg = (GameMsg_S2C_SelectPartner)msgbase;
            NewPlayer player1 = RoomData.GetRoomPlayerByID(msg.m_SelectorID);
            NewPlayer player2 = RoomData.GetRoomPlayerByID(msg.m_PartnerID);
            if (player1 != null && player2 != null)
            {
                ShowSelectEffect(player1.transform, player2.transform);
            }
        }
    }

    void OnRefreshHeartBeatMark(GameMsgBase msgbase)
    {
        m_HeartBeatMark.SetHeartBeatMark();
    }

    /// <summary>
    /// Records the local beat mark, then works out the bonus. A running combo never shows less than
    /// the last traditional bonus (compared by enum value); a combo of 0 drops to the plain result.
    /// Example: after a traditional Lv2, combo 7 gives Lv1, is raised to Lv2, matches
    /// m_OldBeatBonus and sends nothing; combo 0 gives None, which differs, so the floor is
    /// cleared, the change is reported if others are present, and the main player is told.
    /// </summary>
    public void HandleBeatMark(int round, WrappedInt beatMark, WrappedInt comboCount)
    {
        RoomData.Me.MarkInfo.ObtainMark(round, (uint)beatMark.Value);
        if (m_bAfterSelect)
        {
            m_MarkBoard.RefreshHeartBeatMark(RoomData.Me.RolePos);
        }
        else
        {
            m_MarkBoard.RefreshMark(RoomData.Me.RolePos);
        }

        ContinuousBeatBonus bonusType = CalcuTaiguComboBonus(comboCount.Value);
        if (comboCount.Value != 0)
        {
            if (bonusType < m_TraBeatBonus)
            {
                bonusType = m_TraBeatBonus;
            }
        }

        if (m_OldBeatBonus != bonusType)
        {
            m_TraBeatBonus = ContinuousBeatBonus.None;

            m_OldBeatBonus = bonusType;
            if (m_nPlayernCount > 1 || m_nAudienceCount > 0)
            {
                GameMsg_C2S_ReportEffectChange msg = new GameMsg_C2S_ReportEffectChange(RoomData.Me.MarkInfo.Mark, comboCount.Value, (byte)round, RoomData.CheckKey);
                MainLogic.SendMsg(msg);
            }

            NewPlayer.MainPlayer.gameObject.SendMessage("OnBonusEffect", bonusType, SendMessageOptions.DontRequireReceiver);
        }        
    }

    /// <summary>
    /// Only reports the taigu round to the server; unlike HandleRoundMarkTra it does not add to the
    /// local mark. Round, key rank and each rank in the list are narrowed to bytes.
    /// </summary>
    public void HandleRoundMarkTG(int round, WrappedInt roundMark, WrappedInt keyRank, List<WrappedInt> roundRank)
    {
        GameMsg_C2S_ReportRoundMark msg = new GameMsg_C2S_ReportRoundMark();
        msg.m_nRound = (byte)round;
        msg.m_nKeyRank = (byte)keyRank.Value;
        msg.m_nMark = (uint)roundMark.Value;
        foreach (WrappedInt info in roundRank)
        {
            msg.m_lstRoundRank.Add((byte)info.Value);
        }
        msg.m_strMD5Code = RoomData.CheckKey;
        MainLogic.SendMsg(msg);
    }

    /// <summary>
    /// Adds the traditional round mark locally and reports it, using the one rank as key rank and
    /// as a one-entry rank list. The perfect bonus goes into both bonus fields, so HandleBeatMark
    /// treats it as current level and floor.
    /// </summary>
    public void HandleRoundMarkTra(int round, WrappedInt roundMark, WrappedInt rank, int nContinuousPCount)
    {
        RoomData.Me.MarkInfo.ObtainMark(round, (uint)roundMark.Value);
        if (m_bAfterSelect)
        {
            m_MarkBoard.RefreshHeartBeatMark(RoomData.Me.RolePos);
        }
        else
        {
            m_MarkBoard.RefreshMark(RoomData.Me.RolePos);
        }

        GameMsg_C2S_ReportRoundMark msg = new GameMsg_C2S_ReportRoundMark();
        msg.m_nRound = (byte)round;
        msg.m_nKeyRank = (byte)rank.Value;
        msg.m_nMark = (uint)roundMark.Value;
        msg.m_lstRoundRank.Add((byte)rank.Value);
        msg.m_strMD5Code = RoomData.CheckKey;
        MainLogic.SendMsg(msg);

        ContinuousBeatBonus bonus = GlobalFunc.CalcuPerfectBonus(nContinuousPCount);
        m_TraBeatBonus = bonus;
        m_OldBeatBonus = bonus;
        NewPlayer.MainPlayer.gameObject.SendMessage("OnBonusEffect", bonus, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Matches only the exact counts 5, 10, 30, 50 and 80, marking the step where a combo reaches a
    /// level: 30 gives Lv3, 31 gives None.
    /// </summary>
    public static ContinuousBeatBonus CalcuTaiguComboStep(int comboCount)
    {
        ContinuousBeatBonus bonus = ContinuousBeatBonus.None;
        if (comboCount == 80)
        {
            bonus = ContinuousBeatBonus.Lv5;
        }
        else if (comboCount == 50)
        {
            bonus = ContinuousBeatBonus.Lv4;
        }
        else if (comboCount == 30)
        {
            bonus = ContinuousBeatBonus.Lv3;
        }
        else if (comboCount == 10)
        {
            bonus = ContinuousBeatBonus.Lv2;
        }
        else if (comboCount == 5)
        {
            bonus = ContinuousBeatBonus.Lv1;
        }
        return bonus;
    }

    /// <summary>
    /// The highest threshold not above the count wins: 31 gives Lv3, while 4 or any negative count
    /// gives None.
    /// </summary>
    public static ContinuousBeatBonus CalcuTaiguComboBonus(int comboCount)
    {
        ContinuousBeatBonus bonus = ContinuousBeatBonus.None;
        if (comboCount >= 80)
        {
            bonus = ContinuousBeatBonus.Lv5;
        }
        else if (comboCount >= 50)
        {
            bonus = ContinuousBeatBonus.Lv4;
        }
        else if (comboCount >= 30)
        {
            bonus = ContinuousBeatBonus.Lv3;
        }
        else if (comboCount >= 10)
        {
            bonus = ContinuousBeatBonus.Lv2;
        }
        else if (comboCount >= 5)
        {
            bonus = ContinuousBeatBonus.Lv1;
        }
        return bonus;
    }

    /// <summary>
    /// Button handler that passes straight to OnQuitRoom.
    /// </summary>
    void OnClick_QuitRoom()
    {
        OnQuitRoom();
    }
}

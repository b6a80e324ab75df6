/*
 * Runs a traditional-mode match. OnMatchPrepare records whether the local player dances and sets
 * up the mark board, camera and quit button. SetMatchEvent then turns the stage's round length,
 * offsets and timeline geometry into timed events: countdowns, rounds, speed changes and show-time
 * windows. During play, the local result comes in through HandleRoundMark and other dancers' marks
 * through the S2C_SyncRoundMark handler. Both paths update RoomData, the mark board and the lead
 * dancer, and both play rank and bonus effects. The match closes only once, guarded by mMatchOpen,
 * and the end-room handler then plays win or lose actions and opens the score UI.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CTranditionalMatch : CMatchBase
{
    [SerializeField]
    private CTranditionalAnimation m_Ani;
    [SerializeField]
    private CMatchMarkBoard m_MarkBoard;
    [SerializeField]
    private Camera m_OperatorCam;
    [SerializeField]
    private Transform m_TimeLine;
    [SerializeField]
    private Transform m_TimeLineShow;
    [SerializeField]
    private Transform m_TimeLineBegin;
    [SerializeField]
    private Transform m_TimeLineEnd;
    [SerializeField]
    private Transform m_CheckLine;
    [SerializeField]
    private Transform m_CheckEdgeRight;
    [SerializeField]
    private GameObject m_btnQuitRoom;

    /// <summary>
    /// Set in OnMatchPrepare. It decides whether round events are scheduled and whether OnMatchEnd
    /// sends the end-room request.
    /// </summary>
    private bool mIsDancer;
    /// <summary>
    /// True from OnMatchBegin until the first close in OnMatchEnd or OnRoomEnd, so music clearing
    /// and the end-room request run at most once.
    /// </summary>
    private bool mMatchOpen;
    /// <summary>
    /// Both flags suppress OnRankAction. mIsShowTime covers the show time itself,
    /// bStopMissForShowTime starts up to two rounds earlier, and OnShowTimeEnd clears both.
    /// </summary>
    private bool mIsShowTime;
    private bool bStopMissForShowTime;

    private CTranditionalStageInfo mStageInfo = new CTranditionalStageInfo();
    private CMatchLeadDance mLeadDance = new CMatchLeadDance();
    /// <summary>
    /// Seconds that ShowResult waits before opening the score UI; it stays 0 until
    /// SetShowResultDelayTime is called.
    /// </summary>
    private float mShowResultDelayTime;

    public override CMatchStageInfo StageInfo
    {
        get
        {
            return mStageInfo;
        }
    }

    /// <summary>
    /// The same object as StageInfo, typed as CTranditionalStageInfo so callers can reach
    /// RoundInfoMap and ShowTimeList.
    /// </summary>
    public CTranditionalStageInfo StageDatail
    {
        get
        {
            return mStageInfo;
        }
    }

    public override void OnAwake()
    {
        base.OnAwake();
  
        RegistTranditionalMsg();
    }

    public override void OnUpdate()
    {
        // Animation and lead dance advance only after the match has started, while the base update
        // runs every frame.
        if ( IsStart )
        {
            m_Ani.OnUpdate();
            mLeadDance.OnUpdate( DeltaTime );
        }

        base.OnUpdate();
    }

    public override void SetShowResultDelayTime( float delayTime )
    {
        mShowResultDelayTime = delayTime;
    }

    /// <summary>
    /// Other players' round marks go to OnSyncRoundMark, and both end-room message types share
    /// OnRoomEnd.
    /// </summary>
    private void RegistTranditionalMsg()
    {
        NetObserver.AddNetMsgProcessor( GameMsgType.S2C_SyncRoundMark, OnSyncRoundMark );
        NetObserver.AddNetMsgProcessor( GameMsgType.S2C_EndRoom, OnRoomEnd );
        NetObserver.AddNetMsgProcessor( GameMsgType.S2C_GuanKaEndRoom, OnRoomEnd );
    }

    /// <summary>
    /// The time line's length in world x counts as one round, so a distance along it converts to
    /// seconds as distance * RoundTime / length. Every event time set here is in seconds.
    /// </summary>
    private void SetMatchEvent()
    {
        float fRoundTime = mStageInfo.RoundTime;
        float fDanceTime = mStageInfo.mOffset;

        // A speed factor other than 1 moves the begin marker toward the end marker. Example: end x
        // 10, begin x 0 and mKSpeed 0.5 give begin x 5, which halves the length.
        if ( !Mathf.Approximately( mStageInfo.mKSpeed, 1 ) )
        {
            Vector3 vTimeBegin = m_TimeLineBegin.position;

            vTimeBegin.x = m_TimeLineEnd.position.x - ( m_TimeLineEnd.position.x - m_TimeLineBegin.position.x ) * mStageInfo.mKSpeed;
            m_TimeLineBegin.position = vTimeBegin;
        }

        // 计算必须时间
        float fTimelineLength = m_TimeLineEnd.position.x - m_TimeLineBegin.position.x;
        // This is a distance in world x, not seconds: check line to end, plus begin marker to show
        // point. It is converted to seconds where fDanceTime is shifted below.
        float fGetReadyTime = m_TimeLineEnd.position.x - m_CheckLine.position.x + ( m_TimeLineShow.position.x - m_TimeLineBegin.position.x );
        // Example: RoundTime 2 and offset 9 give iSkipIndex int(4.5) - 1 = 3 and fSkipOffsetTime 9
        // - 6 = 3. Offset 5 gives 1 and 3. For an offset of at least one round the result falls
        // between one round and just under two; a shorter offset gives index -1 and adds a round.
        int iSkipIndex = (int)( fDanceTime / fRoundTime ) - 1;
        float fSkipOffsetTime = fDanceTime - fRoundTime * iSkipIndex; /// 算起跳时间

        // Ready plays one round before the unshifted offset.
        AddCountDown( fDanceTime - fRoundTime, MatchCountDown.Ready );

        // Four rounds of lead-in. With RoundTime 2 and offset 9 the prepare dance starts at 1 s;
        // an offset under 8 s falls back to fSkipOffsetTime.
        float fPrepareTime = fRoundTime * 4;

        if ( fDanceTime >= fPrepareTime )
        {
            AddPrepareDance( fDanceTime - fPrepareTime );
        }
        else
        {
            AddPrepareDance( fSkipOffsetTime );
        }

        // Shifts by the ready distance in seconds. Example: distance 3, length 6 and RoundTime 2
        // add 1 s. Go, every round and every show-time event use this shifted value.
        fDanceTime += fGetReadyTime * fRoundTime / fTimelineLength;
        // Go fires 0.3 s before the first round begins.
        AddCountDown( fDanceTime - 0.3f, MatchCountDown.Go );
        AddStartDance( mStageInfo.mDanceTime );
        AddMatchEnd( mStageInfo.mMatchTime );
        // The second argument is the song's BPM relative to the default BPM.
        OnQueueState( mStageInfo.mDanceTime, RoomData.PlaySongBPM / PlayerStageStyle.DefaultBpm );

        // Only dancers get round events, the operator timeline speed and the round-over event.
        if ( mIsDancer )
        {
            // Until fSkipOffsetTime the marker crosses the whole line in fSkipOffsetTime seconds;
            // after that, one line length takes one round. Example: length 6, RoundTime 2 and
            // fSkipOffsetTime 3 give speed 2, then 3.
            float fadjustSpeed = fTimelineLength / fSkipOffsetTime;
            m_Ani.TimeLineSpeed = fadjustSpeed;

            fadjustSpeed = fTimelineLength / fRoundTime;
            AddAdjustSpeed( fSkipOffsetTime, fadjustSpeed );

            float ftempFightTime = 0;
            // Seconds the marker needs to travel from the show point to the check edge, which is
            // how long each round stays open.
            float ftodoFightMove = ( m_CheckEdgeRight.position.x - m_TimeLineShow.position.x ) * fRoundTime / fTimelineLength; // 算做题时间

            // RoundInfoMap is sorted, so rounds are added in ascending order and the last pass
            // holds the highest round. Round n begins n - 1 rounds after the shifted offset.
            foreach ( KeyValuePair<int, TranditionalRoundInfo> v in mStageInfo.RoundInfoMap )
            {
                ftempFightTime = fDanceTime + fRoundTime * ( v.Key - 1 );

                AddRound( ftempFightTime, ftempFightTime + ftodoFightMove, v.Key );
            }

            // Half a second after the last round closes. With no rounds, ftempFightTime stays 0
            // and this becomes ftodoFightMove + 0.5.
            float fOverTime = ftempFightTime + ftodoFightMove + 0.5f;

            AddRoundOver( fOverTime );
        }

        // Misses are silenced from two rounds before a show time's first round, clamped to round
        // 1. Example: BeginTime 5 puts the stop at fDanceTime + 3 rounds and the begin at + 4
        // rounds; BeginTime 1 puts both at fDanceTime.
        foreach ( CTranditionShowTime v in mStageInfo.ShowTimeList )
        {
            int ftempBeginTime = v.BeginTime - 2;

            if ( ftempBeginTime < 0 )
            {
                ftempBeginTime = 0;
            }

            AddStopMissForShowTime( fDanceTime + fRoundTime * ftempBeginTime );
            AddShowTimeBegin( fDanceTime + fRoundTime * ( v.BeginTime - 1 ) );
            AddShowTimeEnd( fDanceTime + fRoundTime * ( v.EndTime - 1 ) );
        } 
    }

    /// <summary>
    /// The event is identified by its name string, and the speed is pushed as its only parameter.
    /// </summary>
    private void AddAdjustSpeed( float ftime, float speed )
    {
        TimeLineElement tle = new TimeLineElement();
        tle.m_functionName = "OnAdjustSpeed";
        tle.m_Time = ftime;
        tle.pushParam( speed );
        AddEvent( tle );
    }

    private void AddStopMissForShowTime( float ftime )
    {
        TimeLineElement tle = new TimeLineElement();
        tle.m_functionName = "OnStopMissForShowTime";
        tle.m_Time = ftime;
        AddEvent( tle );
    }

    /// <summary>
    /// Schedules a begin and end pair; only the begin event carries the round number.
    /// </summary>
    private void AddRound( float fbegin, float fend, int index )
    {
        TimeLineElement tle = new TimeLineElement();
        tle.m_functionName = "OnRoundBegin";
        tle.m_Time = fbegin;
        tle.pushParam( index );
        AddEvent( tle );

        tle = new TimeLineElement();
        tle.m_functionName = "OnRoundEnd";
        tle.m_Time = fend;
        AddEvent( tle );
    }

    /// <summary>
    /// Hides the operator camera once the round-over time is reached.
    /// </summary>
    private void OnRoundOver()
    {
        m_OperatorCam.gameObject.SetActive( false );
    }

    /// <summary>
    /// mIsDancer must be set before SetMatchEvent, which branches on it. The operator camera is
    /// shown only to dancers and the quit button only to non-dancers.
    /// </summary>
    private void OnMatchPrepare( bool isDancer )
    {
        mIsDancer = isDancer;
        m_MarkBoard.InitBoard();
        m_OperatorCam.gameObject.SetActive( isDancer );

        m_btnQuitRoom.SetActive(!mIsDancer);

        SetMatchEvent();
    }

    private void OnMatchBegin()
    {
        mMatchOpen = true;
        mLeadDance.InitLead();
    }

    /// <summary>
    /// The body runs only while the match is open, so later calls do nothing. A player who quit
    /// returns to the lobby; otherwise only a dancer asks the server to end the room.
    /// </summary>
    private void OnMatchEnd( TimeLineElement tle )
    {
        if ( mMatchOpen )
        {
            mMatchOpen = false;
            ClearMusic();
            if ( RoomData.HasQuit )
            {
                BackToLobby();
            }
            else if ( mIsDancer )
            {
                GameMsg_C2S_EndRoom endRoom = new GameMsg_C2S_EndRoom();
                endRoom.m_nRoomType = (byte)RoomData.RoomType;

                MainLogic.SendMsg( endRoom );
            }
        }
    }

    /// <summary>
    /// The server reports a dancer's mark. It is stored for that position, the board is refreshed,
    /// and the lead moves if that position now tops the board. The rank action is skipped during a
    /// show time or its lead-in, but the bonus effect is always sent to a present player.
    /// </summary>
    private void OnSyncRoundMark( GameMsgBase msgbase )
    {
        GameMsg_S2C_SyncRoundMark msg = (GameMsg_S2C_SyncRoundMark)msgbase;

        RoomData.ChangeMark( RoleRoomType.Dancer, msg.m_nDancerPos, msg.m_nRound, msg.m_nMark );
        m_MarkBoard.RefreshMark( msg.m_nDancerPos );

        if ( m_MarkBoard.IsTopMark( msg.m_nDancerPos ) )
        {
            mLeadDance.UpdateLead( msg.m_nDancerPos );
        }

        NewPlayer newPlayer = RoomData.GetRoomPlayerByPos( msg.m_nDancerPos );

        if ( newPlayer != null )
        {
            if ( !mIsShowTime && !bStopMissForShowTime )
            {
                newPlayer.gameObject.SendMessage( "OnRankAction", (BeatResultRank)msg.m_nRank, SendMessageOptions.DontRequireReceiver );
            }

            ContinuousBeatBonus bouns = GlobalFunc.CalcuPerfectBonus( msg.m_nSpecial );

            newPlayer.gameObject.SendMessage( "OnBonusEffect", bouns, SendMessageOptions.DontRequireReceiver );
        }
    }

    /// <summary>
    /// A watcher closes the match here, because only dancers take the end branch in OnMatchEnd. For
    /// a dancer whose match is still open, this message plays no end actions.
    /// </summary>
    private void OnRoomEnd( GameMsgBase msgbase )
    {
        if ( !mIsDancer && mMatchOpen )
        {
            mMatchOpen = false;
            ClearMusic();
        }

        if ( RoomData.HasQuit )
        {
            BackToLobby();
            return;
        }

        if ( !mMatchOpen )
        {
            // Seats 0 to 3; empty seats are skipped.
            for ( int i = 0; i < 4; i ++ )
            {
                NewPlayer player = RoomData.GetRoomPlayerByPos( i );

                if ( player != null )
                {
                    bool bWinner = false;
                    RoomPlayer roomPlayer = RoomData.GetPlayerInfoByPos( RoleRoomType.Dancer, i );
                    RoomDanceMode mode = RoomData.DanceMode;

                    // In single mode only first place wins; other modes use the team result.
                    switch ( mode )
                    {
                        case RoomDanceMode.SINGLE:
                            if ( roomPlayer != null && roomPlayer.MarkInfo.Place == 1 )
                            {
                                bWinner = true;
                            }
                            break;

                        default:
                            if ( roomPlayer != null )
                            {
                                bWinner = RoomData.IsWinnerTeam( roomPlayer );
                            }
                            break;
                    }

                    // These checks run after the mode result and can only turn it to true. With
                    // LanternData.m_IsSuc set every non-boss wins; without it every boss wins.
                    if ( roomPlayer != null && !roomPlayer.IsBoss && LanternData.m_IsSuc )
                    {
                        bWinner = true;
                    }

                    if ( roomPlayer != null && roomPlayer.IsBoss && !LanternData.m_IsSuc )
                    {
                        bWinner = true;
                    }

                    // With RequireReceiver, Unity logs an error if no component handles
                    // OnEndAction.
                    player.gameObject.SendMessage( "OnEndAction", bWinner, SendMessageOptions.RequireReceiver );

                    if ( player.IsMainRole )
                    {
                        AudioClip winner = bWinner ? WinClip : LoseClip;
                        player.gameObject.SendMessage( "OnEndCheer", winner, SendMessageOptions.DontRequireReceiver );
                    }
                }
            }

            if ( RoomData.RoomType == CreateRoomType.Lantern )
            {
                UIMgr.ShowUISync( UIFlag.UI_LanternStageScore, null, UIFlag.UI_Tranditional );
            }
            else
            {
                // The coroutine runs on MainGame.maingame rather than on this object.
                MainGame.maingame.StartCoroutine( ShowResult() );
            }
        }
    }
    private IEnumerator ShowResult()
    {
        yield return new WaitForSeconds( mShowResultDelayTime ); //结束前等平台结果回来
        UIMgr.ShowUISync( UIFlag.UI_Score, null, UIFlag.UI_Tranditional );

    }
    /// <summary>
    /// Handles the local player's round: it stores the mark, updates the board and lead, then
    /// reports round, rank, mark and the room's check key to the server. Round, rank and room type
    /// are narrowed to byte, so values above 255 wrap.
    /// </summary>
    public void HandleRoundMark( int round, WrappedInt roundMark, WrappedInt rank, int nContinuousPCount )
    {
        RoomData.Me.MarkInfo.ObtainMark( round, (uint)roundMark.Value );
        m_MarkBoard.RefreshMark( RoomData.Me.RolePos );

        if ( m_MarkBoard.IsTopMark( RoomData.Me.RolePos ) )
        {
            mLeadDance.UpdateLead( RoomData.Me.RolePos );
        }

        GameMsg_C2S_ReportRoundMark msg = new GameMsg_C2S_ReportRoundMark();
        msg.m_nRound = (byte)round;
        msg.m_nKeyRank = (byte)rank.Value;
        msg.m_nMark = (uint)roundMark.Value;
        msg.m_lstRoundRank.Add( (byte)rank.Value );
        msg.m_strMD5Code = RoomData.CheckKey;
        msg.m_nRoomType = (byte)RoomData.RoomType;
        MainLogic.SendMsg( msg );

        // Uses the same suppression as other players' rank actions.
        if ( !mIsShowTime && !bStopMissForShowTime )
        {
            NewPlayer.MainPlayer.gameObject.SendMessage( "OnRankAction", (BeatResultRank)rank.Value, SendMessageOptions.DontRequireReceiver );
        }

        ContinuousBeatBonus bouns = GlobalFunc.CalcuPerfectBonus( nContinuousPCount );

        NewPlayer.MainPlayer.gameObject.SendMessage( "OnBonusEffect", bouns, SendMessageOptions.DontRequireReceiver );
    }

    /// <summary>
    /// Stays set until OnShowTimeEnd.
    /// </summary>
    private void OnStopMissForShowTime( TimeLineElement tle )
    {
        bStopMissForShowTime = true;
    }

    /// <summary>
    /// Each present player is told whether it holds the top mark.
    /// </summary>
    private void OnShowTimeBegin( TimeLineElement tle )
    {
        mIsShowTime = true;

        for ( int i = 0; i < 4; i++ )
        {
            NewPlayer player = RoomData.GetRoomPlayerByPos( i );

            if ( player != null )
            {
                player.gameObject.SendMessage( "OnShowTimeBegin", m_MarkBoard.IsTopMark( i ), SendMessageOptions.DontRequireReceiver );
            }
        }
    }

    /// <summary>
    /// Notifies every present player with RequireReceiver, then clears both suppression flags.
    /// </summary>
    private void OnShowTimeEnd( TimeLineElement tle )
    {
        for ( int i = 0; i < 4; i++ )
        {
            NewPlayer player = RoomData.GetRoomPlayerByPos( i );

            if ( player != null )
            {
                player.gameObject.SendMessage( "OnEndShowTime", SendMessageOptions.RequireReceiver );
            }
        }

        mIsShowTime = false;
        bStopMissForShowTime = false;
    }

    private void OnClick_QuitRoom()
    {
        OnQuitRoom();
    }
}

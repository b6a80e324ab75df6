using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the dance matches. PrepareMatch reads the stage, loads the song and sends OnMatchPrepare
/// (the subclass schedules its timeline there); when the server starts the room the song plays,
/// OnMatchBegin is sent, and every TimeLineElement is sent by its function name to this object and
/// its children once the match clock passes its time. The clock runs with the frame time and is
/// set back to the song's time at each adjust event.
/// </summary>
public abstract class CMatchBase : NetMonoBehaviour
{
    [SerializeField]
    private AudioClip m_WinClip;
    [SerializeField]
    private AudioClip m_LoseClip;

    private List<TimeLineElement> m_TimeLine = new List<TimeLineElement>();
    private int m_nNextEvent;
    private AudioSource m_MusicAudio;
    private MusicLoader m_MusicLoader;
    private bool m_bStart;
    private float m_fCurrentTime;
    private float m_fDeltaTime;

    public abstract CMatchStageInfo StageInfo { get; }

    public AudioClip WinClip
    {
        get { return m_WinClip; }
    }

    public AudioClip LoseClip
    {
        get { return m_LoseClip; }
    }

    public bool IsStart
    {
        get { return m_bStart; }
    }

    /// <summary>
    /// Seconds of song time since the match began.
    /// </summary>
    public float CurrentTime
    {
        get { return m_fCurrentTime; }
    }

    public float DeltaTime
    {
        get { return m_fDeltaTime; }
    }

    /// <summary>
    /// The guide room shows the hand hints on the notes.
    /// </summary>
    public bool HasGuide
    {
        get { return RoomData.RoomType == CreateRoomType.ProcGuide; }
    }

    void Awake()
    {
        OnAwake();
    }

    void Update()
    {
        OnUpdate();
    }

    void OnDestroy()
    {
        ClearMusic();
    }

    public virtual void OnAwake()
    {
        m_MusicAudio = gameObject.AddComponent<AudioSource>();
        m_MusicAudio.playOnAwake = false;
    }

    public virtual void OnUpdate()
    {
        if (m_bStart)
        {
            m_fDeltaTime = Time.deltaTime;
            m_fCurrentTime += m_fDeltaTime;
            while (m_nNextEvent < m_TimeLine.Count && m_TimeLine[m_nNextEvent].m_Time <= m_fCurrentTime)
            {
                TimeLineElement tle = m_TimeLine[m_nNextEvent];
                m_nNextEvent++;
                gameObject.BroadcastMessage(tle.m_functionName, tle, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    public virtual void SetShowResultDelayTime(float delayTime)
    {
    }

    public void PrepareMatch(byte[] stageData)
    {
        StartCoroutine(Prepare(stageData));
    }

    private IEnumerator Prepare(byte[] stageData)
    {
        StageInfo.Load(stageData);

        CMusicInfo musicInfo = StaticData.MusicDataMgr.GetMusicByID((ushort)RoomData.ChoosedSongID);
        if (musicInfo != null)
        {
            m_MusicLoader = new MusicLoader(musicInfo.m_strMusicSource);
            IEnumerator itor = m_MusicLoader.LoadMusic(false);
            while (itor.MoveNext())
            {
                yield return null;
            }
            m_MusicAudio.clip = m_MusicLoader.audioClip;
        }

        gameObject.BroadcastMessage("OnMatchPrepare", RoomData.SelfRoomType == RoleRoomType.Dancer, SendMessageOptions.DontRequireReceiver);

        // Loading is done; the server starts the room once every dancer has loaded.
        MainLogic.RequestProgressMsg(100);
        while (RoomData.RoomStatus != LiveRoomStatus.Playing)
        {
            yield return null;
        }

        m_fCurrentTime = 0;
        m_nNextEvent = 0;
        m_MusicAudio.Play();
        m_bStart = true;
        gameObject.BroadcastMessage("OnMatchBegin", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Keeps the timeline in time order; an element equal in time goes after those already added.
    /// </summary>
    public void AddEvent(TimeLineElement tle)
    {
        int index = m_TimeLine.Count;
        while (index > m_nNextEvent && m_TimeLine[index - 1].m_Time > tle.m_Time)
        {
            index--;
        }
        m_TimeLine.Insert(index, tle);
    }

    private void AddEvent(string functionName, float fTime)
    {
        TimeLineElement tle = new TimeLineElement();
        tle.m_functionName = functionName;
        tle.m_Time = fTime;
        AddEvent(tle);
    }

    protected void AddCountDown(float fTime, MatchCountDown countDown)
    {
        TimeLineElement tle = new TimeLineElement();
        tle.m_functionName = "OnStartCountDown";
        tle.m_Time = fTime;
        tle.pushParam(countDown);
        AddEvent(tle);
    }

    protected void AddAdjustTime(float fTime)
    {
        AddEvent("OnAdjustTime", fTime);
    }

    protected void AddPrepareDance(float fTime)
    {
        AddEvent("OnPrepareDance", fTime);
    }

    protected void AddStartDance(float fTime)
    {
        AddEvent("OnStartDance", fTime);
    }

    protected void AddMatchEnd(float fTime)
    {
        AddEvent("OnMatchEnd", fTime);
    }

    protected void AddRoundOver(float fTime)
    {
        AddEvent("OnRoundOver", fTime);
    }

    protected void AddShowTimeBegin(float fTime)
    {
        AddEvent("OnShowTimeBegin", fTime);
    }

    protected void AddShowTimeEnd(float fTime)
    {
        AddEvent("OnShowTimeEnd", fTime);
    }

    /// <summary>
    /// Queues the dancers' dance at the given time, played at the given speed.
    /// </summary>
    protected void OnQueueState(float fTime, float fSpeed)
    {
        TimeLineElement tle = new TimeLineElement();
        tle.m_functionName = "OnPlayAnimation";
        tle.m_Time = fTime;
        tle.pushParam(fSpeed);
        AddEvent(tle);
    }

    private void OnAdjustTime(TimeLineElement tle)
    {
        if (m_MusicAudio.isPlaying)
        {
            m_fCurrentTime = m_MusicAudio.time;
        }
    }

    public void ClearMusic()
    {
        if (m_MusicAudio != null)
        {
            m_MusicAudio.Stop();
            m_MusicAudio.clip = null;
        }
        if (m_MusicLoader != null)
        {
            m_MusicLoader.Realease();
            m_MusicLoader = null;
        }
    }

    /// <summary>
    /// Leaves the match for the lobby once the player has quit the room during it.
    /// </summary>
    protected void BackToLobby()
    {
        ClearMusic();
        RoomData.HasInMatch = false;
        MainGame.maingame.StartCoroutine(RoomData.QuitRoom(RoomQuitType.Active, RoomQuitTo.Lobby, 0));
    }

    /// <summary>
    /// The quit button of the audience: asks the server to leave; the match goes back when the
    /// room ends.
    /// </summary>
    protected void OnQuitRoom()
    {
        GameMsg_C2S_QuitRoom msg = new GameMsg_C2S_QuitRoom();
        msg.m_nQuitTo = (byte)RoomQuitTo.Lobby;
        MainLogic.SendMsg(msg);
    }
}

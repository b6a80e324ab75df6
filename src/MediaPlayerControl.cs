/*
 * Plays a playlist of tracks on a persistent media panel that callers can reparent into their own
 * UI. Tracks come from MediaPlayerData.Next and Previous, are loaded through MusicLoader in the
 * PlayMusic coroutine, and play on an AudioSource added in Awake. Each frame, Update advances the
 * progress bar by the change in playback fraction, starts the next track when one ends, and
 * scrolls the track name as a marquee. MediaPlayerData.PlayMusic is the shared play/pause flag,
 * while m_bIsPlay and the static external-pause flag let Pause and Resume restore only music that
 * was playing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MediaPlayerControl : MonoBehaviour
{
    enum MediaState
    {
        Playing = 0,
        Pausing,
        LoadingBegin,
        LoadingEnd,
    }

    [SerializeField]
    private Transform	        totalProgress;
    [SerializeField]
    private Transform           currentProgress;
    [SerializeField]
    private Transform	        progressPoint;
    [SerializeField]
    private UILabel			    musicName;
    [SerializeField]
    private UIImageButton       btnPlay;
    [SerializeField]
    private UIImageButton       btnPause;
    [SerializeField]
    private UIImageButton       btnPrevious;
    [SerializeField]
    private UIImageButton       btnNext;
    [SerializeField]
    private Transform           playerPanel;

    private Vector3             musicNameLocPos         = Vector3.zero;
    private Vector3             progressPointLocPos     = Vector3.zero;
    private Vector3             progressBarLocPos       = Vector3.zero;
    private Vector3             progressBarLocScale     = Vector3.zero;

    private float				m_fDeltaRate            = 0.0f;
    private float               m_fLineWidth            = 0.0f;
    private float			    m_fDeltaWidth           = 0.0f;
    /// <summary>
    /// Marquee scroll speed, in local units per second.
    /// </summary>
    private float               m_fSpeed                = 20f;

    private AudioSource         m_Audio;
    private MusicLoader			m_MusicLoader;
    private CMusicInfo			m_CurPlayMusic;
    private bool                m_bIsPlay;
    /// <summary>
    /// Static, so OnDestroy resets it explicitly.
    /// </summary>
    private static bool         m_bHasPauseExternal     = false;

    void Awake()
    {
        s_MediaPlayer           = this;

        DontDestroyOnLoad(gameObject);


        m_Audio                 = gameObject.AddComponent<AudioSource>();
        // Looping is off so that a finished clip stops and Update can detect the end and move to
        // the next track.
        m_Audio.loop            = false;

        MediaPlayerData.PlayMusic   = true;
        
        GlobalFunc.SetFont(gameObject);
    }

    void OnDestroy()
    {
        s_MediaPlayer           = null;

        m_bHasPauseExternal     = false;
    }

    void Start()
    {
        // Starting positions and scale are cached here for ResetProgress and ResetMusicNamePos to
        // restore.
        musicNameLocPos         = musicName.transform.localPosition;
        progressPointLocPos     = progressPoint.localPosition;
        progressBarLocPos       = currentProgress.localPosition;
        progressBarLocScale     = currentProgress.localScale;
    }

    void Update()
    {
        if (m_Audio.clip != null)
        {
            if (MediaPlayerData.PlayMusic)
            {
                if (m_Audio.isPlaying)
                {
                    float rate = m_Audio.time / m_Audio.clip.length;
                    // The first frame after a reset moves the bar by the whole current fraction;
                    // later frames move it by the change. For example, fractions of 0.10 then 0.12
                    // give a delta of 0.02.
                    if (m_fDeltaRate == 0)
                    {
                        m_fDeltaRate = rate;
                    }
                    else
                    {
                        m_fDeltaRate = rate - m_fDeltaRate;
                    }

                    RefreshProgress(m_fDeltaRate);
                    m_fDeltaRate = rate;
                }
                else if (m_Audio.time == 0)
                {
                    // A clip that is not playing and whose time is back at 0 is treated as
                    // finished.
                    m_Audio.Stop();
                    ResetProgress();
                    PlayNext();
                }
            }

            // m_fDeltaWidth is the distance left to scroll. Once it is spent, the name restarts
            // one clip width to the right and must cross its own width plus the clip width. For
            // example, 300 + 200 = 500 units, which takes 25 seconds at speed 20.
            if (m_fDeltaWidth > 0)
            {
                float delta         = m_fSpeed * Time.deltaTime;
                musicName.transform.localPosition = new Vector3(musicName.transform.localPosition.x - delta, musicName.transform.localPosition.y, musicName.transform.localPosition.z);
                m_fDeltaWidth       = m_fDeltaWidth - delta;
            }
            else if (m_fLineWidth > 0)
            {
                musicName.transform.localPosition = new Vector3(musicNameLocPos.x + musicName.panel.clipRange.z, musicNameLocPos.y, musicNameLocPos.z);
                m_fDeltaWidth = m_fLineWidth + musicName.panel.clipRange.z;
            }

            
        }
    }

    private static MediaPlayerControl s_MediaPlayer = null;

    public static void AttachMedia(UnityEngine.Transform parentNode)
    {
        // These static entry points use the instance saved in Awake, so one must exist.
        s_MediaPlayer.AttachToPlay(parentNode);
    }

    public static void DettachMedia()
    {
        s_MediaPlayer.DettachToStop();
    }

    public static void StopMusic()
    {
        s_MediaPlayer.ReleaseMusic();
    }

    public static void StartMusic()
    {
        s_MediaPlayer.PlayNext();
    }
	
    public static void Pause()
    {
        // PauseMusic leaves m_bIsPlay set, which is how Resume later knows this music was playing
        // before the external pause.
        if (s_MediaPlayer.m_bIsPlay)
        {
            MediaPlayerData.PlayMusic = false;
            m_bHasPauseExternal = true;
            s_MediaPlayer.PauseMusic();
        }
    }

    public static void Resume()
    {
        if (s_MediaPlayer.m_bIsPlay && m_bHasPauseExternal)
        {
            MediaPlayerData.PlayMusic = true;
            s_MediaPlayer.ResumeMusic();
        }

        // The external-pause flag is cleared and the play flag restored even if nothing restarted.
        if(m_bHasPauseExternal)
        {
            MediaPlayerData.PlayMusic = true;
            m_bHasPauseExternal = false;
        }
    }

    void AttachToPlay(Transform trans)
    {
        playerPanel.parent = trans;
        playerPanel.localPosition = Vector3.zero;

        // Attaching starts the next track only when nothing is already playing.
        if (m_Audio.isPlaying == false)
            PlayNext();
    }

    void DettachToStop()
    {
        // Detaching moves the panel back under this object; playback continues.
        playerPanel.parent = transform;
        playerPanel.localPosition = Vector3.zero;
    }

    #region 进度条 与 滚动条
    void RefreshProgress(float delta)
    {
        // totalProgress.localScale.y serves as the bar length. With a length of 200 and a delta of
        // 0.02, the point moves 4 units and the bar grows by 4. The bar's center moves by 2, which
        // keeps its left edge in place.
        progressPoint.localPosition     = new Vector3(progressPoint.localPosition.x + delta * totalProgress.localScale.y, progressPoint.localPosition.y, progressPoint.localPosition.z);
        currentProgress.localPosition   = new Vector3(currentProgress.localPosition.x + delta * totalProgress.localScale.y * 0.5f, currentProgress.localPosition.y, currentProgress.localPosition.z);
        currentProgress.localScale      = new Vector3(currentProgress.localScale.x, currentProgress.localScale.y + delta * totalProgress.localScale.y, currentProgress.localScale.z);
    }

    void ResetProgress()
    {
        m_fDeltaRate                    = 0.0f;
        progressPoint.localPosition     = progressPointLocPos;
        currentProgress.localPosition   = progressBarLocPos;
        currentProgress.localScale      = progressBarLocScale;
    }

    void ResetMusicNamePos()
    {
        musicName.transform.localPosition = musicNameLocPos;
        Vector2 v               = musicName.relativeSize;
        // The first scroll pass starts at the cached position and covers exactly the text's width.
        m_fLineWidth            = v.x * musicName.transform.localScale.x;
        m_fDeltaWidth           = m_fLineWidth;
    }

    #endregion

    #region 左右点击事件
    void OnClickPlay()
    {
        MediaPlayerData.PlayMusic = true;

        if (m_CurPlayMusic != null)
        {
            StartCoroutine(PlayMusic(m_CurPlayMusic));
        }
        else
        {
            PlayNext();
        }
    }

    void OnClickPause()
    {
        MediaPlayerData.PlayMusic = false;
        // Clearing m_bIsPlay here stops an external Resume from restarting music the user paused.
        m_bIsPlay = false;
        PauseMusic();
    }

    void OnClickPrevious()
    {
        MediaPlayerData.PlayMusic = true;
        PlayPrevious();
    }

    void OnClickNext()
    {
        MediaPlayerData.PlayMusic = true;
        PlayNext();
    }

    #endregion

    IEnumerator PlayMusic(CMusicInfo musicInfo)
    {
        // A different track is released and then loaded; the same track skips loading and only
        // plays.
        if (m_CurPlayMusic != musicInfo)
        {
            ReleaseMusic();

            musicName.text = musicInfo.m_strMusicName + " - " + musicInfo.m_strSingerName;
            ResetMusicNamePos();
            ResetProgress();
            
            IEnumerator iter = LoadMusicAsync(musicInfo);
            while (iter.MoveNext())
            {
                yield return null;
            }

            if (m_MusicLoader != null)
            {
                // Waits until the loaded clip can play before handing it to the AudioSource.
                while (!m_MusicLoader.audioClip.isReadyToPlay)
                {
                    yield return null;
                }

                m_Audio.clip = m_MusicLoader.audioClip;

                m_CurPlayMusic = musicInfo;
            }
            else
            {
                ReleaseMusic();
            }
        }

        // If the play flag was cleared during loading, the track stays loaded but does not start.
        if (MediaPlayerData.PlayMusic)
        {
            SetState(MediaState.Playing);
            m_Audio.Play();
            m_bIsPlay = true;
        }
    }

    private void PauseMusic()
    {
        SetState(MediaState.Pausing);
        m_Audio.Pause();
    }

    void PlayPrevious()
    {
        CMusicInfo prev = MediaPlayerData.Previous();
        if(prev != null)
        {
            StartCoroutine(PlayMusic(prev));
        }
    }

    void PlayNext()
    {
        CMusicInfo next = MediaPlayerData.Next();
        if (next != null)
        {
            StartCoroutine(PlayMusic(next));
        }
    }

    IEnumerator LoadMusicAsync(CMusicInfo musicInfo)
    {
        SetState(MediaState.LoadingBegin);
        m_MusicLoader					= new MusicLoader(musicInfo.m_strMusicSource);
        IEnumerator iter				= m_MusicLoader.LoadMusic(false);
        while (iter.MoveNext())
        {
            yield return null;
        }

        SetState(MediaState.LoadingEnd);
    }

    void ReleaseMusic()
    {
        m_bIsPlay = false;
        m_Audio.Stop();

        if (m_MusicLoader != null)
        {
            m_MusicLoader.Realease();
            m_MusicLoader = null;
        }

        if (m_Audio.clip != null)
        {
            // The AudioSource clip is destroyed here. m_CurPlayMusic is cleared only when a clip
            // was assigned.
            Destroy(m_Audio.clip);
            m_Audio.clip = null;
            m_CurPlayMusic = null;
        }
    }

    void ResumeMusic()
    {
        if (m_CurPlayMusic != null)
        {
            StartCoroutine(PlayMusic(m_CurPlayMusic));
        }
    }

    private void SetState(MediaState state)
    {
        // Playing and Pausing swap which of the play and pause buttons is shown. The loading
        // states disable all four buttons while a track loads and re-enable them afterwards.
        if(state == MediaState.Playing)
        {
            btnPlay.gameObject.SetActive(false);
            btnPause.gameObject.SetActive(true);
        }
        else if(state == MediaState.Pausing)
        {
            btnPlay.gameObject.SetActive(true);
            btnPause.gameObject.SetActive(false);
        }
        else if(state == MediaState.LoadingBegin)
        {
            btnPlay.isEnabled       = false;
            btnPause.isEnabled      = false;
            btnNext.isEnabled       = false;
            btnPrevious.isEnabled   = false;
        }
        else if(state == MediaState.LoadingEnd)
        {
            btnPlay.isEnabled       = true;
            btnPause.isEnabled      = true;
            btnNext.isEnabled       = true;
            btnPrevious.isEnabled   = true;
        }
    }
}

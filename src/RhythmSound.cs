/*
 * Plays rhythm-stage audio through three AudioSources added in Start: one for round cues, one for
 * hit and beat sounds, and one for combo bonuses. A combo clip plays only when the bonus tier
 * changes, and a miss stops the combo sound and resets the tier.
 */
using UnityEngine;

#region RhythmSound音效
/// <summary>
/// Rhythm关卡中的音效处理
/// </summary>
public class RhythmSound : MonoBehaviour
{
    [SerializeField]
    private AudioClip m_ReadyClip;
    [SerializeField]
    private AudioClip m_GoClip;

    [SerializeField]
    private AudioClip[] m_HitClip;
    [SerializeField]
    private AudioClip[] m_BeatClip;
    [SerializeField]
    private AudioClip[] m_ContinuousPClip;
    [SerializeField]
    private AudioClip m_ShowTime;
    [SerializeField]
    private AudioClip m_MissClip;

    private AudioSource mRoundAudio;
    private AudioSource mBeatAudio;
    private AudioSource mComboAudio;
    private ContinuousBeatBonus m_BeatBouns;

    /// <summary>
    /// The play methods use these sources, so they need Start to have run first.
    /// </summary>
    void Start()
    {
        mRoundAudio = gameObject.AddComponent<AudioSource>() ;
        mRoundAudio.hideFlags = HideFlags.NotEditable | HideFlags.HideInInspector;

        mBeatAudio = gameObject.AddComponent<AudioSource>();
        mBeatAudio.hideFlags = HideFlags.NotEditable | HideFlags.HideInInspector;

        mComboAudio = gameObject.AddComponent<AudioSource>();
        mComboAudio.hideFlags = HideFlags.NotEditable | HideFlags.HideInInspector; 
    }

    void OnShowTimeBegin( TimeLineElement tle )
    {
        if (m_ShowTime != null)
            mRoundAudio.PlayOneShot(m_ShowTime);
    }

    //在开始会有出现1-2-3-go。
    void OnStartCountDown(TimeLineElement tle)
    {
        // The first timeline parameter is cast to int and then to MatchCountDown; values other
        // than Ready and Go play nothing.
        MatchCountDown indexValue = (MatchCountDown)((int)tle.GetParamByIndex(0)) ;
        //倒计时
        if (indexValue == MatchCountDown.Ready)
        {
            mRoundAudio.PlayOneShot(m_ReadyClip);
        }
        else if (indexValue == MatchCountDown.Go)
        {
            mRoundAudio.PlayOneShot(m_GoClip);
        }
    }

    //连击播放
    public void OnBeatCombo(int continuousPCount)
    {
        ContinuousBeatBonus bonus = CRhythmMatch.CalcComboBonus_RhythmMode(continuousPCount);
        // A repeated count within the same tier plays nothing until the tier changes.
        if (bonus > ContinuousBeatBonus.None && m_BeatBouns != bonus)
        {
            m_BeatBouns = bonus;

            // Tier 1 maps to m_ContinuousPClip[0]; a tier beyond the array length is skipped.
            int index = ((int)bonus) - 1;
            if (index < m_ContinuousPClip.Length && m_ContinuousPClip[index] != null)
                mComboAudio.PlayOneShot(m_ContinuousPClip[index]);
        }
    }

    public void OnBeatResult(BeatResultRank rank, RhythmBallType ballType)
    {
        if (rank == BeatResultRank.Miss)
        {
            mComboAudio.Stop();
            m_BeatBouns = ContinuousBeatBonus.None;

            mBeatAudio.PlayOneShot(m_MissClip);
        }
        else
        {
            // Ball type values are offset by one, so type 1 uses element 0. Play replaces the clip
            // on mBeatAudio, so a new hit or beat cuts off the previous one.
            int index = ((int)ballType) - 1;
            if (index < m_BeatClip.Length && m_BeatClip[index] != null)
            {
                mBeatAudio.clip = m_BeatClip[index];
                mBeatAudio.Play();
            }
        }
    }

    public void OnBallHit(RhythmBallType ballType, bool isLoop)
    {
        int index = ((int)ballType) - 1;
        if (index < m_HitClip.Length && m_HitClip[index] != null)
        {
            mBeatAudio.clip = m_HitClip[index];
            mBeatAudio.Play();
        }
    }
}
#endregion

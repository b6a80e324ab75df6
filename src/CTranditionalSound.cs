/*
 * Plays match sounds in response to Unity messages. Countdown, show-time and ball-hit sounds share
 * one added AudioSource. Beat results and perfect-streak bonuses use a second one, so the two
 * kinds can overlap.
 */
using UnityEngine;

public class CTranditionalSound : MonoBehaviour
{
    [SerializeField]
    private AudioClip m_ReadyClip;
    [SerializeField]
    private AudioClip m_GoClip;
    [SerializeField]
    private AudioClip m_HitClip;

    [SerializeField]
    private AudioClip[] m_BeatClip;
    [SerializeField]
    private AudioClip[] m_ContinuousPClip;

    [SerializeField]
    private AudioClip m_ShowTime;

    private AudioSource mRoundAudio;
    private AudioSource mBeatAudio;

	/// <summary>
	/// Both sources are created at runtime and flagged HideAndDontSave, so they are hidden in the
	/// hierarchy and not saved with the scene.
	/// </summary>
	void Start ()
	{
        mRoundAudio = gameObject.AddComponent<AudioSource>();

        mRoundAudio.hideFlags = HideFlags.HideAndDontSave;

        mBeatAudio = gameObject.AddComponent<AudioSource>();

        mBeatAudio.hideFlags = HideFlags.HideAndDontSave;
    }

    private void OnShowTimeBegin( TimeLineElement tle )
    {
        if ( m_ShowTime != null )
        {
            mRoundAudio.PlayOneShot( m_ShowTime );
        }
    }

    /// <summary>
    /// Parameter 0 is a MatchCountDown; values other than Ready and Go play nothing.
    /// </summary>
    void OnStartCountDown( TimeLineElement tle )
    {
        MatchCountDown cd = (MatchCountDown)tle.GetParamByIndex( 0 );

        if ( cd == MatchCountDown.Ready )
        {
            mRoundAudio.PlayOneShot( m_ReadyClip );
        }
        else if ( cd == MatchCountDown.Go )
        {
            mRoundAudio.PlayOneShot( m_GoClip );
        }
    }

    /// <summary>
    /// Bonus 0 plays nothing; bonus n plays m_ContinuousPClip[n - 1].
    /// </summary>
    void OnBeatContinuousP( int continuousPCount )
    {
        ContinuousBeatBonus bouns = GlobalFunc.CalcuPerfectBonus( continuousPCount );

        if ( (int)bouns > 0 )
        {
            int index = (int)bouns - 1;
            mBeatAudio.PlayOneShot( m_ContinuousPClip[index] );
        }
    }

    /// <summary>
    /// Rank value 1 plays the first clip; ranks past the end of the array play nothing.
    /// </summary>
    void OnBeatResult( BeatResultRank rank )
    {
        int index = (int)rank - 1;

        if ( index < m_BeatClip.Length )
        {
            mBeatAudio.PlayOneShot( m_BeatClip[index] );
        }
    }

    public void OnBallHit()
    {
        mRoundAudio.PlayOneShot( m_HitClip );
    }
}

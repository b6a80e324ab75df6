/*
 * Plays match sound effects through two audio sources that it adds to its own game object in
 * Start. One source carries round cues (ready, go, show time) and the other carries beat feedback
 * (hit, miss and combo steps), so a beat sound can overlap a round cue. The handlers use these
 * sources and fail if they run before Start.
 */
using UnityEngine;

public class CTaiguSound : MonoBehaviour {
    [SerializeField] private AudioClip m_ReadyClip;
    [SerializeField] private AudioClip m_GoClip;
    /// <summary>
    /// Index 0 plays for every rank except Miss and index 1 plays for Miss, so this array needs at
    /// least two clips.
    /// </summary>
    [SerializeField] private AudioClip[] m_BeatClip;
    /// <summary>
    /// Indexed by combo step minus one, so step 1 uses element 0.
    /// </summary>
    [SerializeField] private AudioClip[] m_ComboClip;
    [SerializeField] private AudioClip m_ShowTime;

    AudioSource mRoundAudio;
    AudioSource mBeatAudio;

    private void Start() {
        mRoundAudio = this.gameObject.AddComponent<AudioSource>();
        // Hiding the added source keeps it out of the hierarchy and out of saved data.
        mRoundAudio.hideFlags = HideFlags.HideInHierarchy | HideFlags.DontSave | HideFlags.NotEditable;
        
        mBeatAudio = this.gameObject.AddComponent<AudioSource>();
        mBeatAudio.hideFlags = HideFlags.HideInHierarchy | HideFlags.DontSave | HideFlags.NotEditable;
    }

    void OnStartCountDown(TimeLineElement tle) {
        MatchCountDown countDown = (MatchCountDown)tle.GetParamByIndex(0);
        if (countDown == MatchCountDown.Ready) {
            mRoundAudio.PlayOneShot(m_ReadyClip);
        }
        else if (countDown == MatchCountDown.Go) {
            mRoundAudio.PlayOneShot(m_GoClip);
        }
    }

    void OnBeatCombo(int comboCount)
    {
        ContinuousBeatBonus step = CHeartBeatMatch.CalcuTaiguComboStep(comboCount);

        if (step > 0)
        {
            // For example, step 3 plays m_ComboClip[2], while a step of zero or less plays
            // nothing.
            int step_index = (int)step - 1;
            if (m_ComboClip[step_index] != null)
            {
                mBeatAudio.PlayOneShot(m_ComboClip[step_index]);
            }
        }
    }

    void OnBeatResult(BeatResultRank rank) {
        if (rank == BeatResultRank.Miss) {
            mBeatAudio.PlayOneShot(m_BeatClip[1]);
        }
        else {
            mBeatAudio.PlayOneShot(m_BeatClip[0]);
        }
    }

    void OnShowTimeBegin(TimeLineElement tle) {
        // A missing show-time clip is skipped quietly.
        if (m_ShowTime != null) {
            mRoundAudio.PlayOneShot(m_ShowTime);
        }
    }
}

/*
 * Drives one on-screen note whose ring shrinks over the ring time, while m_nFactor counts seconds
 * since the note started. ReInitOsuOp starts a pooled note, and Update advances the timer. The
 * note fails once ring time plus the wait window has passed, with an optional guide shown before
 * that. OnEnd hides the note, reports the rank to the match animation and releases the object. The
 * static difficulty and approach-rate levels set the hit windows and ring time for every note.
 */
using UnityEngine;
using System.Collections;


public class COsuOpBaseMono : MonoBehaviour {

    [SerializeField]
    private TweenScale m_ringScale;
    [SerializeField]
    private UISprite m_addSpecial;
    [SerializeField]
    private COsuGuide m_GuideFSM;
    /// <summary>
    /// Row index 0 to 10 into OverallDifficulty.
    /// </summary>
    public static int s_nDifficultyLevel=0;
    /// <summary>
    /// Index into ApproachRate; values outside 0 to 10 fall back to index 0 in GetRingTime.
    /// </summary>
    public static int s_nApproachRate=0;
    public COsuAnimation m_MatchAni;

    public ParticleSystem m_particle;

    float m_WiatTime;
    COsuOperator m_Operator;

    /// <summary>
    /// Seconds elapsed since the note started, seeded with the offset given to ReInitOsuOp.
    /// </summary>
    float m_nFactor;
    bool m_HasGuide;
    bool m_bEndGuide;
    bool m_bEnd = true;
    float m_RingTime = 0.75f;

    /// <summary>
    /// Hit windows in seconds per difficulty row. Columns are the Perfect, Cool, Good and Bad
    /// limits on distance from the ideal hit time, and the Bad limit also sets the wait after the
    /// ring closes.
    /// </summary>
    float[,] OverallDifficulty=new float[,]{
        {0.080f,0.140f,0.200f,0.300f},
        {0.074f, 0.132f, 0.190f, 0.285f},
        {0.068f, 0.124f, 0.180f, 0.270f},
        {0.062f, 0.116f, 0.170f, 0.255f},
        {0.056f, 0.108f, 0.160f, 0.240f},
        {0.050f, 0.100f, 0.150f, 0.225f},
        {0.044f, 0.092f, 0.140f, 0.210f},
        {0.038f, 0.084f, 0.130f, 0.195f},
        {0.032f, 0.076f, 0.120f, 0.180f},
        {0.026f, 0.068f, 0.110f, 0.165f},
        {0.020f, 0.060f, 0.100f, 0.150f},
    };

    /// <summary>
    /// Ring shrink time in seconds per approach-rate level, from 0.82 down to 0.43.
    /// </summary>
    static float[] ApproachRate=new float[]{
        0.820f,
        0.78f,
        0.740f,
        0.700f,
        0.67f,
        0.63f,
        0.59f,
        0.55f,
        0.51f,
        0.47f,
        0.43f,
    };

    public TweenScale RingScale {
        get { return m_ringScale; }
    }


    public bool HasGuide {
        get {return m_HasGuide;}
    }

    public float Factor {
        get { return m_nFactor; }
    }

    public float RingTime {
        get { return m_RingTime; }
        set { m_RingTime = value; }
    }

    /// <summary>
    /// Time after which a note that was not hit counts as a miss.
    /// </summary>
    public float Duration {
        get { return m_RingTime + m_WiatTime; }
    }

    public bool IsEnd {
        get { return m_bEnd; }
        set { m_bEnd = value; }
    }

    public COsuOperator Operator {
        get { return m_Operator; }
        set { m_Operator = value; }
    }


    /// <summary>
    /// The ring starts at its target scale times the max-ring setting and shrinks to the target;
    /// ring time and wait time are fixed here from the static levels.
    /// </summary>
    void Start() {

		if (m_ringScale != null) {
			m_ringScale.from = m_ringScale.to*SystemSetting.Model3MaxRingSize();
		}
        m_ringScale.gameObject.SetActive(true);
        RingTime = GetRingTime();
        m_ringScale.duration = m_RingTime;
        m_WiatTime = CalutWaitTime();
    }
    void SetAllChildActive(GameObject go, bool bActive) {
        foreach (Transform child in go.transform) {
            child.gameObject.SetActive(bActive);
            SetAllChildActive(child.gameObject, bActive);
        }
    }
    /// <summary>
    /// Resets a pooled note: reactivates all descendants, hides the guide until due, and starts the
    /// ring tween with foffset, which also seeds the elapsed timer.
    /// </summary>
    public virtual void ReInitOsuOp(bool HasGuide, float foffset) {
        m_bEnd = false;
        m_nFactor = foffset;
        m_HasGuide = HasGuide;
        SetAllChildActive(gameObject, true);
        m_GuideFSM.gameObject.SetActive(false);
        if (m_addSpecial != null) {
            Color cr = m_addSpecial.color;
            if (HasGuide) {
                cr.a = 1f;
            }
            else {
                cr.a = 1f;
            }
            m_addSpecial.color = cr;
        }
        m_ringScale.Play(true, foffset);
        m_bEndGuide = false;
    }

    public void OnFailed() {
        if (!m_bEnd) {
            OnEnd(BeatResultRank.Miss);
        }
    }
    void Update() {
        m_nFactor += Time.deltaTime;
        OnUpdate();
    }

    float GuideBeginTime{
        // The guide starts ahead of the ideal hit time by the guide's own offset plus the Bad
        // window.
        get { return m_RingTime + SystemSetting.Model3PerfectOffset() - m_GuideFSM.GuideOffsetTime - OverallDifficulty[s_nDifficultyLevel, 3]; }
    }
    public virtual void OnUpdate() {
        if (!m_bEnd) {
            if (m_nFactor >= Duration) {
                OnFailed();
            }
            else if (m_HasGuide && !m_bEndGuide && m_nFactor >= GuideBeginTime) {
                m_bEndGuide = true;
                m_GuideFSM.BeginGuide();
            }
        }
    }

    /// <summary>
    /// Returns early on repeat calls. Children other than the particle object are hidden, and none
    /// are hidden when m_particle is null. Hits other than Miss and None play the particle and
    /// release the object after it finishes. Misses and None release at once, and None skips the
    /// animation report.
    /// </summary>
    public virtual void OnEnd(BeatResultRank nRank) {

        if (IsEnd) {
            return;
        }
        m_bEnd = true;
        m_ringScale.Reset();
        foreach (Transform child in gameObject.transform) {
            if (m_particle != null && child!= m_particle.transform) {
                child.gameObject.SetActive(false);
            }
        }
        if (m_MatchAni && nRank!=BeatResultRank.None) {
            m_MatchAni.OnOperatorEnd(gameObject, m_Operator, nRank);
        }
        if (nRank != BeatResultRank.Miss && nRank!=BeatResultRank.None) {
            if (m_particle != null) {
                m_particle.Play();
                StartCoroutine(Recover(m_particle.duration + 0.1f));
            }
            else {
                m_MatchAni.ReleaseOperator(gameObject);
            }
        }
        else {
            m_MatchAni.ReleaseOperator(gameObject);
        }
        Vector3 vPosition = gameObject.transform.position;
        vPosition.z = -0.5f;
        gameObject.transform.position = vPosition;
    }

    IEnumerator Recover(float waitetime) {
        yield return new WaitForSeconds(waitetime);
        m_MatchAni.ReleaseOperator(gameObject);
    }

    public static float GetRingTime() {
        if (s_nApproachRate >= 0 && s_nApproachRate <= 10) {
            return ApproachRate[s_nApproachRate];
        }else{
            return  ApproachRate[0];
        }
    }

    /// <summary>
    /// Wait after the ring closes is the Bad window plus the perfect offset, floored at 0; for
    /// example row 0 with offset 0 gives 0.3 seconds.
    /// </summary>
    public float CalutWaitTime() {
        float fResult = OverallDifficulty[s_nDifficultyLevel, 3] + SystemSetting.Model3PerfectOffset();
        if (fResult < 0) {
            fResult = 0;
        }
        return fResult;
    }

    /// <summary>
    /// Compares the distance from the ideal time (ring time plus perfect offset) with the row's
    /// windows. Example: row 5, ring time 0.63, offset 0, hit at 0.70 gives 0.07, over 0.050 but
    /// within 0.100, so Cool.
    /// </summary>
    public BeatResultRank CalutRank() {
        BeatResultRank rankResult = BeatResultRank.None;
        float fResult = Mathf.Abs(m_RingTime + SystemSetting.Model3PerfectOffset() - m_nFactor);
        if (fResult < 0) {
            fResult = 0;
        }
        if (fResult <= OverallDifficulty[s_nDifficultyLevel,0]) {
            rankResult = BeatResultRank.Perfect;
        }
        else if (fResult <= OverallDifficulty[s_nDifficultyLevel, 1]) {
            rankResult = BeatResultRank.Cool;
        }
        else if (fResult <= OverallDifficulty[s_nDifficultyLevel, 2]) {
            rankResult = BeatResultRank.Good;
        }
        else if (fResult <= OverallDifficulty[s_nDifficultyLevel, 3]) {
            rankResult = BeatResultRank.Bad;
        }
        else {
            rankResult = BeatResultRank.Miss;
        }
        return rankResult;
    }
}

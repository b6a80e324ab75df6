/*
 * Plain data holders for rhythm mode: the touch state of each ball, a snapshot of one touch with
 * its match time and offset, and the result of one judged action. A finger id of -1 means no
 * finger.
 */
using UnityEngine;


#region 球信息
public class CRhythmBallInfo
{
    public int m_nFingerID = -1;
    public bool m_bValidUp = false;
    public bool m_bValidDrag = false;
    public float m_fCheckOffset = 0;

    public CRhythmBallInfo()
    {

    }
}
#endregion
#region 拍击信息
public class CRhythmBeatInfo
{
    public Vector2 m_posBeat = new Vector2();   //!拍击位置
    public float m_fTime;                       //!拍击时间
    public float m_fBeatOffset;                 //!拍击点偏移
    public TouchPhase m_Phase;                  //!拍击阶段: 按下/拖动/释放
    public int m_nFingerID = -1;                //!手指ID

    /// <summary>
    /// Touch is a struct, so its fields are copied at construction; a later phase of the same
    /// finger needs a new instance.
    /// </summary>
    public CRhythmBeatInfo(Touch toughInput, float fTime, float fOffset)
    {
        this.m_nFingerID = toughInput.fingerId;
        this.m_posBeat = toughInput.position;
        this.m_Phase = toughInput.phase;
        this.m_fTime = fTime;
        this.m_fBeatOffset = fOffset;
    }

    /// <summary>
    /// Only Ended counts as a release; a Canceled touch does not.
    /// </summary>
    public bool IsRealesed()
    {
        return (TouchPhase.Ended == m_Phase);
    }

    public bool IsDragged()
    {
        // Only Moved counts as a drag; a Stationary touch does not.
        return (TouchPhase.Moved == m_Phase);
    }
}
#endregion
#region 结算信息
public class CRhythmOverInfo
{
    public bool m_bKillBall = false;                                //!是否击中到球
    public bool m_bBeatValid = false;                               //!本次击打是否是有效击打
    /// <summary>
    /// A new result starts as a Miss, with no hit, no key flag and zero score and combo, until it
    /// is filled in.
    /// </summary>
    public BeatResultRank m_ResultRank = BeatResultRank.Miss;       //!动作评分: Miss Good Nice Perfect
    public bool m_bKeyOperator = false;                             //!是否为关键拍点
    public int m_nScore = 0;                                        //!本次动作获取的分数
    public int m_nBonus = 0;                                        //!本次动作获取的连击

    public CRhythmOverInfo()
    {

    }
}
#endregion

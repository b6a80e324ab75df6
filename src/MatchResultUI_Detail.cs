/*
 * Fills a result detail panel with per-judgement counts for the local player and, when that player
 * is a dancer, for one opponent. SetStaticLabel sets the heading of the last column by song mode.
 * It also shows or hides the opponent block and moves the point group to match. SetMyselfDetail
 * and SetVsOtherDetail write the Perfect, Cool, Good, Bad and Miss counts. Their last column shows
 * the mark's Special value, or the team heart-beat mark in heart-beat mode.
 */
using UnityEngine;

public class MatchResultUI_Detail : MonoBehaviour
{
    [SerializeField]
    private GameObject m_VsObject;
    [SerializeField]
    private GameObject m_VsPointGroup;
    [SerializeField]
    private UILabel m_Static;

    [SerializeField]
    private UILabel m_MyPerfect;
    [SerializeField]
    private UILabel m_MyGreat;
    [SerializeField]
    private UILabel m_MyGood;
    [SerializeField]
    private UILabel m_MyBad;
    [SerializeField]
    private UILabel m_MyMiss;
    [SerializeField]
    private UILabel m_MyCombo;

    [SerializeField]
    private UILabel m_VsPlayerRank;
    [SerializeField]
    private UILabel m_VsPerfect;
    [SerializeField]
    private UILabel m_VsGreat;
    [SerializeField]
    private UILabel m_VsGood;
    [SerializeField]
    private UILabel m_VsBad;
    [SerializeField]
    private UILabel m_VsMiss;
    [SerializeField]
    private UILabel m_VsCombo;

    /// <summary>
    /// 设置详细面板上各静态项目
    /// </summary>
    public void SetStaticLabel(SongMode mode)
    {
        m_MyCombo.gameObject.SetActive(true);
        m_VsCombo.gameObject.SetActive(true);

        // Any mode not listed below leaves this empty, so the heading label is blank.
        string szTemp = string.Empty;
        if (mode == SongMode.Taiko ||
            mode == SongMode.Osu||mode == SongMode.Rhythm)
        {
            // 连击显示 
            szTemp = "Combo";
        }
        else if (mode == SongMode.Tradition)
        {
            // 连续Perfect数显示
            szTemp = SystemTips.GetTipsContent("Score_SeriesPerfect");
        }
        else if (mode == SongMode.HeartBeat)
        {
            // 心动值
            szTemp = SystemTips.GetTipsContent("HeartBeat_HBPoint");
        }

        m_Static.text = szTemp;

        // 舞者身份显示VS的项目，其它情况不显示
        if (RoomData.Me != null && RoomData.Me.RoleType == RoleRoomType.Dancer)
        {
            m_VsObject.SetActive(true);
            m_VsPointGroup.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        }
        else
        {
            m_VsObject.SetActive(false);
            // With the opponent block hidden, the point group shifts 85 units left; both branches
            // set the position so that a reused panel never keeps the other layout.
            m_VsPointGroup.transform.localPosition = new Vector3(-85.0f, 0.0f, 0.0f);
        }    
    }

    /// <summary>
    /// 设置自己的评分详细信息
    /// </summary>
    public void SetMyselfDetail(RoomMark markInfo)
    {
        m_MyPerfect.text = markInfo.Perfect.ToString();
        // The Great label is fed from the mark's Cool count.
        m_MyGreat.text = markInfo.Cool.ToString();
        m_MyGood.text = markInfo.Good.ToString();
        m_MyBad.text = markInfo.Bad.ToString();
        m_MyMiss.text = markInfo.Miss.ToString();

        if (RoomData.PlaySongMode != SongMode.HeartBeat)
        {
            m_MyCombo.text = markInfo.Special.ToString();
        }
        else
        {
            // The team is the local player's heart-beat team; if no mark exists for it, the label
            // keeps whatever text it held before.
            HeartBeatMarkInfo info = RoomData.GetHeartBeatMark((byte)RoomData.Me.HBTeam);
            if (info != null)
            {
                m_MyCombo.text = info.m_HeartBeatMark.ToString();
            }
        }
    }

    /// <summary>
    /// 设置其它人的评分详细信息
    /// </summary>
    public void SetVsOtherDetail(RoomMark markInfo, RoomPlayer playerInfo)
    {
        // Place 2 is shown as "No.2".
        m_VsPlayerRank.text = "No." + markInfo.Place.ToString();
        m_VsPerfect.text = markInfo.Perfect.ToString();
        m_VsGreat.text = markInfo.Cool.ToString();
        m_VsGood.text = markInfo.Good.ToString();
        m_VsBad.text = markInfo.Bad.ToString();
        m_VsMiss.text = markInfo.Miss.ToString();
        if (RoomData.PlaySongMode != SongMode.HeartBeat)
        {
            m_VsCombo.text = markInfo.Special.ToString();
        }
        else
        {
            // Unlike the local side, the team here is the compared player's own heart-beat team.
            HeartBeatMarkInfo info = RoomData.GetHeartBeatMark((byte)playerInfo.HBTeam);
            if (info != null)
            {
                m_VsCombo.text = info.m_HeartBeatMark.ToString();
            }
        }
    }
}

/*
 * Fills the heart-beat mode result panel. For a dancer, it first sends the result FSM a "win" or
 * "lose" event. It then groups the placed dancers from the four dancer slots by heart-beat team
 * and sorts each group by place. For each per-team mark entry from RoomData, it writes the team
 * score and heart value into the winner or loser labels, as decided by RoomData.IsHeartBeatWinner.
 * It then shows one rank row per player of that team and hides the remaining rows. The result
 * window calls InitHeartBeatResult right after it activates this object.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 心动模式比赛结果控制类
/// </summary>
public class HeartBeatScoreUI_Control : MonoBehaviour
{
    [SerializeField]
    private PlayMakerFSM m_ResultFsm;
    [SerializeField]
    private ParticleSystem m_LoseParticle;
    [SerializeField]
    private TeamMatchResultUI_Rank[] m_WinTeamRank;
    [SerializeField]
    private TeamMatchResultUI_Rank[] m_LoseTeamRank;
    [SerializeField]
    private UILabel m_WinScore;
    [SerializeField]
    private UILabel m_LoseScore;
    /// <summary>
    /// 心动值
    /// </summary>
    [SerializeField]
    private UILabel m_WinHeartValue;
    [SerializeField]
    private UILabel m_LoseHeartValue;

    private void Start()
    {
    }

    public void InitHeartBeatResult()
    {
        // Only dancers get the win/lose animation; other roles go straight to filling the panels.
        if (RoomData.Me.RoleType == RoleRoomType.Dancer)
        {
            if (RoomData.IsHeartBeatWinner((byte)RoomData.Me.HBTeam))
            {
                m_ResultFsm.SendEvent("win");
            }
            else
            {
                m_ResultFsm.SendEvent("lose");
            }
        }

        // The array is indexed by team value; slot 0 is never created, so only teams 1 and 2 get
        // lists.
        List<RoomPlayer>[] groupList = new List<RoomPlayer>[3];
        for (int i = 1; i < 3; i++)
        {
            groupList[i] = new List<RoomPlayer>();
        }
        // All four dancer positions are scanned; a player whose Place is 0 has no placing and is
        // left out.
        for (int i = 0; i < 4; i++)
        {
            RoomPlayer player = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, i);
            if (player != null && player.MarkInfo.Place > 0)
            {
                groupList[(int)player.HBTeam].Add(player);
            }
        }

        for (int i = 1; i < 3; i++)
        {
            if (groupList[i] != null)
            {
                // Ascending place, so the best-placed member of each team lands in rank row 0.
                groupList[i].Sort(delegate(RoomPlayer a, RoomPlayer b)
                {
                    return a.MarkInfo.Place.CompareTo(b.MarkInfo.Place);
                });
            }
        }

        // 心动模式得分数据
        List<HeartBeatMarkInfo> teamInfo = RoomData.GetHeartBeatMarkList();
        HeartBeatTeam team = HeartBeatTeam.NONE;
        // 异常检测：服务器发送的心动模式得分数据为空
        if (teamInfo.Count < 2)
        {
            // For each of teams 1 and 2 missing from the list, a zero-mark entry is appended so
            // both panels still get labels; e.g. if only team 2 arrived, team 1 is added with
            // marks 0.
            for (int i = 1; i < 3; i++)
            {
                if (!ExistTeamInfo(teamInfo, (HeartBeatTeam)i))
                {
                    HeartBeatMarkInfo mark = new HeartBeatMarkInfo();
                    mark.m_HeartBeatTeam = (byte)i;
                    mark.m_HeartBeatMark = 0;
                    mark.m_HeartBeatTeamMark = 0;
                    teamInfo.Add(mark);
                }
            }
        }

        int tempCount = 0;
        for (int i = 0; i < teamInfo.Count; i++)
        {
            team = (HeartBeatTeam)teamInfo[i].m_HeartBeatTeam;
            TeamMatchResultUI_Rank[] teamRank = null;
            // The panel is chosen by each entry's winner status, not by its position in the list.
            if (RoomData.IsHeartBeatWinner((byte)team))
            {
                m_WinScore.text = teamInfo[i].m_HeartBeatTeamMark.ToString();
                m_WinHeartValue.text = teamInfo[i].m_HeartBeatMark.ToString();
                teamRank = m_WinTeamRank;
            }
            else
            {
                m_LoseScore.text = teamInfo[i].m_HeartBeatTeamMark.ToString();
                m_LoseHeartValue.text = teamInfo[i].m_HeartBeatMark.ToString();
                teamRank = m_LoseTeamRank;
            }

            // Rows 0 to count-1 show this team's players in place order; the next loop continues
            // from tempCount and hides every row after them.
            tempCount = 0;
            for (int j = 0; j < groupList[(int)team].Count; j++)
            {
                teamRank[j].gameObject.SetActive(true);
                teamRank[j].RefreshResult(groupList[(int)team][j]);
                tempCount++;
            }

            for (; tempCount < teamRank.Length; tempCount++)
            {
                teamRank[tempCount].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 是否存在团队队伍分数信息
    /// </summary>
    /// <param name="teamInfo"></param>
    /// <param name="team"></param>
    /// <returns></returns>
    private bool ExistTeamInfo(List<HeartBeatMarkInfo> teamInfo,HeartBeatTeam team)
    {
        // Linear scan that stops at the first entry whose team byte matches; an empty list yields
        // false.
        foreach (HeartBeatMarkInfo teamMark in teamInfo)
        {
            if (teamMark.m_HeartBeatTeam == (byte)team)
            {
                return true;
            }
        }
        return false;
    }
}

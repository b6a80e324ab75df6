/*
 * Shows the dancer and team scores on the match screen, reading players from RoomData by dancer
 * position. The position index is also the index of the mark label, and the team colour or
 * heart-beat team is the index of the team label. Team totals are not stored: TeamMark adds them
 * up again from every dancer each time. InitBoard resets the labels to "0" and shows only the
 * positions that have a dancer.
 */
using UnityEngine;

/// <summary>
/// The marks on the match screen, one label a dancer position (and one a team in team and
/// heart-beat matches). The top mark is the highest of the dancers, or of the teams in a team
/// match.
/// </summary>
public class CMatchMarkBoard : MonoBehaviour
{
    /// <summary>
    /// One label for each dancer position, set in the scene.
    /// </summary>
    [SerializeField]
    private UILabel[] m_MarkLabels;
    /// <summary>
    /// Indexed by the team colour or heart-beat team value.
    /// </summary>
    [SerializeField]
    private UILabel[] m_TeamLabels;

    public void InitBoard()
    {
        for (int i = 0; i < m_MarkLabels.Length; i++)
        {
            RoomPlayer player = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, i);
            m_MarkLabels[i].gameObject.SetActive(player != null);
            m_MarkLabels[i].text = "0";
        }
        for (int i = 0; i < m_TeamLabels.Length; i++)
        {
            m_TeamLabels[i].gameObject.SetActive(RoomData.DanceMode == RoomDanceMode.TEAM);
            m_TeamLabels[i].text = "0";
        }
    }

    public void InitHeartBeatMarkBoard()
    {
        for (int i = 0; i < m_TeamLabels.Length; i++)
        {
            // Shows every team label except the one at the NONE index.
            m_TeamLabels[i].gameObject.SetActive(i != (int)HeartBeatTeam.NONE);
            m_TeamLabels[i].text = "0";
        }
    }

    public void RefreshMark(int pos)
    {
        RoomPlayer player = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, pos);
        // A position beyond the labels is skipped instead of throwing.
        if (player != null && pos < m_MarkLabels.Length)
        {
            m_MarkLabels[pos].text = player.MarkInfo.Mark.ToString();
        }
        // In team mode the player's team total is recomputed; for example red dancers with 120 and
        // 80 make the red label show 200.
        if (player != null && RoomData.DanceMode == RoomDanceMode.TEAM && (int)player.TeamColor < m_TeamLabels.Length)
        {
            m_TeamLabels[(int)player.TeamColor].text = TeamMark(player.TeamColor).ToString();
        }
    }

    /// <summary>
    /// After the partner selection the teams show the heart-beat team marks.
    /// </summary>
    public void RefreshHeartBeatMark(int pos)
    {
        RefreshMark(pos);
        RoomPlayer player = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, pos);
        if (player != null && (int)player.HBTeam < m_TeamLabels.Length)
        {
            HeartBeatMarkInfo info = RoomData.GetHeartBeatMark((byte)player.HBTeam);
            // Shows 0 when RoomData has no mark for that team.
            m_TeamLabels[(int)player.HBTeam].text = (info != null ? info.m_HeartBeatTeamMark : 0).ToString();
        }
    }

    public bool IsTopMark(int pos)
    {
        RoomPlayer player = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, pos);
        if (player == null)
        {
            return false;
        }
        // Only a strictly higher mark removes the top place, so tied dancers or teams all count as
        // top.
        for (int i = 0; i < (int)Pos.Max; i++)
        {
            RoomPlayer other = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, i);
            if (other == null || other == player)
            {
                continue;
            }
            if (RoomData.DanceMode == RoomDanceMode.TEAM)
            {
                // Team-mates are skipped, so a player is top when no other team's total is higher.
                if (other.TeamColor != player.TeamColor && TeamMark(other.TeamColor) > TeamMark(player.TeamColor))
                {
                    return false;
                }
            }
            else if (other.MarkInfo.Mark > player.MarkInfo.Mark)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Adds up the marks of every dancer of the given colour; 0 when none has it.
    /// </summary>
    private uint TeamMark(RoomTeamColor color)
    {
        uint mark = 0;
        for (int i = 0; i < (int)Pos.Max; i++)
        {
            RoomPlayer player = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, i);
            if (player != null && player.TeamColor == color)
            {
                mark += player.MarkInfo.Mark;
            }
        }
        return mark;
    }
}

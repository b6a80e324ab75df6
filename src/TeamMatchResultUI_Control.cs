/*
 * Shows the team result panel and hides it in single dance mode. It groups ranked dancers by team
 * colour, orders each team by place and the teams by total mark, then fills the red and blue
 * columns. Team colour minus one indexes the per-team UI arrays, while the player lists use the
 * raw colour value. A team with no entry gets a zero-mark entry so both columns show a score.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TeamMatchResultUI_Control : MonoBehaviour
{
    [SerializeField]
    private TeamMatchResultUI_Rank[] mRedTeamRank;
    [SerializeField]
    private TeamMatchResultUI_Rank[] mBlueTeamRank;
    [SerializeField]
    private UISprite[] mSpriteTeamRank;
    /// <summary>
    /// Indexed by the team's position after sorting by mark: 0 is first place, 1 second.
    /// </summary>
    private string[] mTeamRankSpriteName = new string[]
    {
        "zudui_1st",
        "zudui_2nd"
    };

    [SerializeField]
    private Vector3[] mOwnPos;
    [SerializeField]
    private GameObject mOwnGo;

    [SerializeField]
    private UILabel[] mLabelTeamScore;

    void Start()
    {

    }

    public void ShowTeamInfo()
    {
        if (RoomData.DanceMode == RoomDanceMode.SINGLE)
        {
            gameObject.SetActive(false);
            return;
        }

        PrepareTeamInfo();
    }

    private void PrepareTeamInfo()
    {
        // 按队伍分组已有名次的舞者
        List<RoomPlayer>[] teamPlayers = new List<RoomPlayer>[3];
        // Three lists so the raw team colour value indexes directly.
        for (int i = 0; i < 3; i++)
        {
            teamPlayers[i] = new List<RoomPlayer>();
        }

        // Checks four dancer positions; a dancer with Place 0 is left out.
        for (int i = 0; i < 4; i++)
        {
            RoomPlayer info = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, i);
            if (info != null && info.MarkInfo.Place > 0)
            {
                teamPlayers[(int)info.TeamColor].Add(info);
            }
        }

        // 队伍内排序--按名次
        for (int i = 1; i < 3; i++)
        {
            teamPlayers[i].Sort(delegate(RoomPlayer a, RoomPlayer b)
            {
                return a.MarkInfo.Place.CompareTo(b.MarkInfo.Place);
            });
        }

        // 队伍排序--按积分
        List<RoleTeamMarkInfo> teamInfo = RoomData.TeamMarkInfo;
        if (teamInfo != null)
        {
            teamInfo.Sort(delegate(RoleTeamMarkInfo a, RoleTeamMarkInfo b)
            {
                // Descending by mark: teams with 300 and 500 sort as the 500 team first.
                return b.m_TeamMark.CompareTo(a.m_TeamMark);
            });
        }

        RoomTeamColor currentTeamColor = RoomTeamColor.NONE; 

        // Marks the local player's team box, at its color minus one; an audience has no team.
        if (RoomData.Me.TeamColor != RoomTeamColor.NONE)
        {
            mOwnGo.transform.localPosition = mOwnPos[(int)(RoomData.Me.TeamColor - 1)];
        }

        if (teamInfo.Count < 2)
        {
            // A missing colour 1 or 2 is appended with mark 0 after sorting, so it always ranks
            // last; with only blue at 120 the list becomes blue 120, red 0.
            for (int i = 1; i < 3; i++)
            {
                bool bDefaultTeam = ExistTeamInfo(teamInfo, (RoomTeamColor)i);

                if (bDefaultTeam == false)
                {
                    RoleTeamMarkInfo stInfo = new RoleTeamMarkInfo();
                    stInfo.m_eRoomTeamColor = (byte)i;
                    stInfo.m_TeamMark = 0;

                    teamInfo.Add(stInfo);
                }
            }
        }
        
        int index = 0;

        for (int i = 0; i < teamInfo.Count; i++)
        {
            currentTeamColor = (RoomTeamColor)teamInfo[i].m_eRoomTeamColor;
            int iTeamIndex = (int)currentTeamColor - 1;

            mLabelTeamScore[iTeamIndex].text = teamInfo[i].m_TeamMark.ToString();
            // The i-th sorted team takes the i-th rank sprite, so there must be at most two team
            // entries.
            mSpriteTeamRank[iTeamIndex].spriteName = mTeamRankSpriteName[i];

            TeamMatchResultUI_Rank[] rank = null;

            if (currentTeamColor == RoomTeamColor.RED)
            {
                rank = mRedTeamRank;
            }
            else if (currentTeamColor == RoomTeamColor.BLUE)
            {
                rank = mBlueTeamRank;
            }

            // Rows past the team's ranked dancer count are hidden: one ranked red dancer with two
            // rows shows row 0 and hides row 1.
            index = 0;
            List<RoomPlayer> players = teamPlayers[(int)currentTeamColor];
            for (int j = 0; j < players.Count; j++)
            {
                rank[j].gameObject.SetActive(true);
                rank[j].RefreshResult(players[j]);
                index++;
            }

            for (; index < rank.Length; index++)
            {
                rank[index].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Linear search comparing each entry's colour byte with the given colour.
    /// </summary>
    private bool ExistTeamInfo(List<RoleTeamMarkInfo> teamInfo, RoomTeamColor teamColor)
    {
        foreach (RoleTeamMarkInfo iter in teamInfo)
        {
            if (iter.m_eRoomTeamColor == (byte)teamColor)
            {
                return true;
            }
        }

        return false;
    }
}

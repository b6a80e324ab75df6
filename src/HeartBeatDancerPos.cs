/*
 * Moves each dancer in a straight line toward a team stand point over a fixed time, frame by
 * frame. HeartBeatTeamPos computes each target and a per-second speed once. OnUpdate must then be
 * called every frame with that frame's delta time; once the time is up it puts everyone on their
 * target and runs the callback once. InitDancerPos must run first so the stage scene is known;
 * without a scene no one moves, but the callback still fires after MoveTime.
 */
using UnityEngine;

/// <summary>
/// Moves the dancers to their heart-beat team places once the partners are chosen: the left team
/// takes stage points 0 and 1, the right team 2 and 3. The move takes MoveTime seconds, then the
/// callback runs.
/// </summary>
public class HeartBeatDancerPos
{
    private const float MoveTime = 0.5f;

    private StageScene m_StageScene;
    /// <summary>
    /// Per-position speed in units per second; zero marks a dancer who does not move.
    /// </summary>
    private Vector3[] m_Speed = new Vector3[(int)Pos.Max];
    private Vector3[] m_Target = new Vector3[(int)Pos.Max];
    private float m_fMoveTime;
    private bool m_bMoving;
    private System.Action m_OnEnd;

    public void InitDancerPos()
    {
        m_StageScene = CSceneBehaviour.Current.GetComponent<StageScene>();
        m_bMoving = false;
    }

    public void HeartBeatTeamPos(System.Action onEnd)
    {
        m_OnEnd = onEnd;
        // The next free stand point per team; each assignment uses the current index and then
        // advances it, so a team's second dancer takes the following point.
        int[] nextPoint = new int[(int)HeartBeatTeam.MAX];
        nextPoint[(int)HeartBeatTeam.LEFT] = 0;
        nextPoint[(int)HeartBeatTeam.RIGHT] = 2;
        for (int i = 0; i < (int)Pos.Max; i++)
        {
            NewPlayer player = RoomData.GetRoomPlayerByPos(i);
            RoomPlayer info = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, i);
            m_Speed[i] = Vector3.zero;
            if (player != null && info != null && info.HBTeam != HeartBeatTeam.NONE && m_StageScene != null)
            {
                m_Target[i] = m_StageScene.GetStandPosition(nextPoint[(int)info.HBTeam]++);
                // Speed is the distance divided by MoveTime; for example, a dancer 1.5 units from
                // the target moves at 3 units per second over 0.5 seconds.
                m_Speed[i] = (m_Target[i] - player.transform.position) / MoveTime;
            }
        }
        m_fMoveTime = 0;
        m_bMoving = true;
    }

    public void OnUpdate(float fDeltaTime)
    {
        if (!m_bMoving)
        {
            return;
        }
        m_fMoveTime += fDeltaTime;
        for (int i = 0; i < (int)Pos.Max; i++)
        {
            NewPlayer player = RoomData.GetRoomPlayerByPos(i);
            if (player != null && m_Speed[i] != Vector3.zero)
            {
                // On the frame where time runs out the dancer is put exactly on the target, so a
                // large last delta cannot overshoot.
                player.transform.position = (m_fMoveTime >= MoveTime) ? m_Target[i] : player.transform.position + m_Speed[i] * fDeltaTime;
            }
        }
        if (m_fMoveTime >= MoveTime)
        {
            m_bMoving = false;
            if (m_OnEnd != null)
            {
                m_OnEnd();
            }
        }
    }
}

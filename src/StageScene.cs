using UnityEngine;

/// <summary>
/// The match stage: the dancers stand on the stage points in room order (the first dancer on the
/// lead point 0); heart-beat teams have their own camera points.
/// </summary>
public class StageScene : MonoBehaviour
{
    private CSceneBehaviour m_SceneBehaviour = null;
    private int[] m_StagePos = new int[(int)Pos.Max];
    private int m_DancerCount = 0;
    private bool m_bInShowTime = false;

    public int DancerCount
    {
        get { return m_DancerCount; }
    }

    private void Awake()
    {
        m_SceneBehaviour = GetComponent<CSceneBehaviour>();
    }

    public void PlayerEnterScene(bool bNewStyle)
    {
        m_DancerCount = 0;
        for (int i = 0; i < (int)Pos.Max; ++i)
        {
            m_StagePos[i] = -1;
            NewPlayer player = RoomData.GetRoomPlayerByPos(i);
            if (player != null)
            {
                m_StagePos[i] = m_DancerCount;
                player.transform.position = GetStandPosition(m_DancerCount);
                player.transform.rotation = GetStandPoint(m_DancerCount).rotation;
                if (bNewStyle)
                {
                    player.CurrentStyle = PlayerStyleType.Stage;
                }
                m_DancerCount++;
            }
        }
    }

    /// <summary>
    /// Show time: the camera stays on the stage until it ends.
    /// </summary>
    private void OnBeginShowTime()
    {
        m_bInShowTime = true;
        m_SceneBehaviour.CameraFixed(true);
    }

    private void OnEndShowTime()
    {
        m_bInShowTime = false;
        m_SceneBehaviour.CameraFixed(PlayerSetting.FixedCamera);
    }

    /// <summary>
    /// The stage point of the dancer at a room position, -1 when nobody dances there.
    /// </summary>
    public int GetStagePos(int nRoomPos)
    {
        return (nRoomPos >= 0 && nRoomPos < m_StagePos.Length) ? m_StagePos[nRoomPos] : -1;
    }

    public Vector3 GetStandPosition(int nStagePos)
    {
        return GetStandPoint(nStagePos).position;
    }

    public Vector3 GetTransScreenPos(Vector3 worldPos)
    {
        return m_SceneBehaviour.CameraControl.TargetCamera.WorldToScreenPoint(worldPos);
    }

    /// <summary>
    /// Heart-beat camera points follow the stand points in the second group.
    /// </summary>
    public Transform GetHeartBeatCameraTrans(int nTeam)
    {
        return m_SceneBehaviour.StandPlayerPosition[1].m_PlayerPosition[nTeam];
    }

    private Transform GetStandPoint(int nStagePos)
    {
        return m_SceneBehaviour.StandPlayerPosition[0].m_PlayerPosition[nStagePos];
    }
}

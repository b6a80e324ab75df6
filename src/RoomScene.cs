using UnityEngine;

/// <summary>
/// The waiting room: the dancers stand on the first stand points of the scene; each position shows
/// whether it is open, its player's state and host mark, and its team light.
/// </summary>
public class RoomScene : MonoBehaviour
{
    private CSceneBehaviour m_SceneBehaviour = null;

    private byte m_SceneID = 0;
    private RoomPosState[] m_DancerPosState = new RoomPosState[(int)Pos.Max];
    private RoomPosState[] m_AudiencePosState = new RoomPosState[c_AudienceCount];
    private RoleRoomState[] m_PlayerState = new RoleRoomState[(int)Pos.Max];
    private bool[] m_PlayerIsHost = new bool[(int)Pos.Max];
    private RoomTeamColor[] m_LightCurtain = new RoomTeamColor[(int)Pos.Max];

    private const int c_AudienceCount = 8;

    private void Awake()
    {
        m_SceneBehaviour = GetComponent<CSceneBehaviour>();
    }

    public void PlayerEnterScene(bool bNewStyle)
    {
        for (int i = 0; i < (int)Pos.Max; ++i)
        {
            NewPlayer player = RoomData.GetRoomPlayerByPos(i);
            if (player != null)
            {
                Transform standPoint = GetStandPoint(i);
                player.transform.position = standPoint.position;
                player.transform.rotation = standPoint.rotation;
                if (bNewStyle)
                {
                    player.CurrentStyle = PlayerStyleType.Room;
                }
            }
        }
    }

    /// <summary>
    /// Screen points of the dancer positions, where the room window puts the names.
    /// </summary>
    public Vector3[] GetTransScreenPos()
    {
        Vector3[] screenPos = new Vector3[(int)Pos.Max];
        Camera camera = m_SceneBehaviour.CameraControl.TargetCamera;
        for (int i = 0; i < screenPos.Length; ++i)
        {
            screenPos[i] = camera.WorldToScreenPoint(GetStandPoint(i).position);
        }
        return screenPos;
    }

    /// <summary>
    /// The stage the host chose, shown behind the room.
    /// </summary>
    public void ChangeScene(byte nSceneID)
    {
        m_SceneID = nSceneID;
    }

    public void ChangePosState(RoleRoomType roomType, int nPos, RoomPosState posState, bool bKick)
    {
        if (roomType == RoleRoomType.Dancer && nPos >= 0 && nPos < m_DancerPosState.Length)
        {
            m_DancerPosState[nPos] = posState;
        }
        else if (roomType == RoleRoomType.Audience && nPos >= 0 && nPos < m_AudiencePosState.Length)
        {
            m_AudiencePosState[nPos] = posState;
        }
    }

    public void ChangePlayerState(int nPos, RoleRoomState roleState, bool bIsHost, bool bHasPlayer)
    {
        if (nPos >= 0 && nPos < m_PlayerState.Length)
        {
            m_PlayerState[nPos] = bHasPlayer ? roleState : RoleRoomState.None;
            m_PlayerIsHost[nPos] = bHasPlayer && bIsHost;
        }
    }

    public void SetLightCurtainState(int nPos, RoomTeamColor teamColor)
    {
        if (nPos >= 0 && nPos < m_LightCurtain.Length)
        {
            m_LightCurtain[nPos] = teamColor;
        }
    }

    private Transform GetStandPoint(int nPos)
    {
        return m_SceneBehaviour.StandPlayerPosition[0].m_PlayerPosition[nPos];
    }
}

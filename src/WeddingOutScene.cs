/*
 * Positions players in the outdoor wedding scene. Awake points the scene camera's spring control
 * at the main player. PlayerEnterScene sets the position and facing of each wedding player in
 * MyWeddingRoomData, and NewPlayerEnter does the same for one joining player. Players are lifted
 * 0.01 on y above their target height.
 */
using System.Collections.Generic;
using UnityEngine;


public class WeddingOutScene : MonoBehaviour
{
    private CSceneCamera m_SceneCamera;

    private void Awake()
    {
        if (CSceneBehaviour.Current != null)
        {
            m_SceneCamera = CSceneBehaviour.Current.CameraControl;
            if ((m_SceneCamera != null) && (NewPlayer.MainPlayer != null))
            {
                m_SceneCamera.SpringControl.PlayerTran = NewPlayer.MainPlayer.transform;
            }
        }
    }

    public void PlayerEnterScene(bool bNewStyle)
    {
        List<NewPlayer> playerList = MyWeddingRoomData.m_WeddingPlayer;
        foreach (NewPlayer player in playerList)
        {
            if (player == null)
            {
                continue;
            }
            Transform transPlayer = player.transform;
            Vector3 position;
            float yRotate;
            // The main role stands at the origin facing 180 degrees; every other player uses the
            // position and orientation stored in its role attributes.
            if (player.IsMainRole)
            {
                position = new Vector3(0.0f, 0.01f, 0.0f);
                yRotate = 180.0f;
            }
            else
            {
                position = player.RoleAttr.RolePosition;
                position.y += 0.01f;
                yRotate = player.RoleAttr.RoleOrient;
            }

            transPlayer.position = position;
            transPlayer.rotation = Quaternion.Euler(Vector3.up * yRotate);

            // Positions are always applied, but the style switches to WeddingOut only when
            // bNewStyle is true.
            if (bNewStyle)
            {
                player.CurrentStyle = PlayerStyleType.WeddingOut;
            }
        }
    }

    public void NewPlayerEnter(WeddingRoomPlayer playerData, NewPlayer player)
    {
        // A joining player is placed at the origin facing 180 degrees with the WeddingOut style,
        // whatever its role; playerData is only null-checked.
        if ((player != null) && (playerData != null))
        {
            Transform transPlayer = player.transform;
            Vector3 position = new Vector3(0.0f, 0.01f, 0.0f);
            float yRotate = 180.0f;
            transPlayer.position = position;
            transPlayer.rotation = Quaternion.Euler(Vector3.up * yRotate);
            player.CurrentStyle = PlayerStyleType.WeddingOut;
        }
    }
}

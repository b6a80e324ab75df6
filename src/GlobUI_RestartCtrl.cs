/*
 * Draws an on-screen Restart button. A click first ends or quits the current room session with the
 * server. It then runs a coroutine on MainGame.maingame that rebuilds the room scene and UI, and
 * finally sends a start-room request.
 */
using System.Collections;
using UnityEngine;

public class GlobUI_RestartCtrl : MonoBehaviour
{
    private void OnGUI()
    {
        if (GUI.Button(new Rect(550f, 40f, 60f, 60f), "Restart"))
        {
            RestartClickEvent();
        }
    }

    private void RestartClickEvent()
    {
        bool hasEndRoom = false;
        // Only a player in the Dancer role sends EndRoom.
        if (RoomData.Me != null && RoomData.Me.RoleType == RoleRoomType.Dancer)
        {
            hasEndRoom = true;
        }
        if (hasEndRoom)
        {
            GameMsg_C2S_EndRoom endMsg = new GameMsg_C2S_EndRoom();
            endMsg.m_nRoomType = (byte)RoomData.RoomType;
            MainLogic.SendMsg(endMsg);
        }
        // If the room was already quit, it is destroyed and the world flow returns to the lobby;
        // otherwise QuitMarkAward is sent. The restart coroutine below starts in both cases.
        if (RoomData.HasQuit)
        {
            BackToWorldData data = new BackToWorldData();
            data.m_strTips = RoomData.QuitTips();
            RoomData.DestroyRoom();
            MainGame.maingame.StartCoroutine(MainLogic.BackToWorld(UIFlag.UI_Lobby, data));
        }
        else
        {
            GameMsg_C2S_QuitMarkAward quitMsg = new GameMsg_C2S_QuitMarkAward();
            quitMsg.m_nRoomType = (byte)RoomData.RoomType;
            MainLogic.SendMsg(quitMsg);
        }
        MainGame.maingame.StartCoroutine(SwitchToRoomAndRestart());
    }
    
    private IEnumerator SwitchToRoomAndRestart()
    {
        RoomData.ResetRoom();
        // IsCreatingRoom stays true for the whole scene rebuild and is cleared only after the
        // player has entered the scene.
        RoomData.IsCreatingRoom = true;
        
        IEnumerator itor = SwitchingControl.ShowSwitching();
        while (itor.MoveNext())
        {
            yield return null;
        }

        // Existing UI and stage animations are dropped before the room animations and the
        // Room_modify scene are loaded.
        UIMgr.DestoryAllUI();
        AnimationLoader.ClearStageSceneAnimation();
    
        itor = AnimationLoader.LoadRoomSceneAnimation();
        while (itor.MoveNext())
        {
            yield return null;
        }
        
        itor = SceneLoader.LoadStageScene("Room_modify");
        while (itor.MoveNext())
        {
            yield return null;
        }
        
        RoomScene curScene = null;
        // RoomScene is added only when a current scene exists, and only then are player positions
        // set from it.
        if (CSceneBehaviour.Current != null)
        { curScene = (CSceneBehaviour.Current).gameObject.AddComponent<RoomScene>(); }
    
        itor = UIMgr.PrepareUIAsync(UIFlag.UI_Room);
        while (itor.MoveNext())
        {
            yield return null;
        }
        
        ((CSceneBehaviour.Current)).gameObject.SendMessage("PlayerEnterScene", true);
        if (curScene != null)
        { RoomUI_Control.roomcontrol.InitPlayerPos(curScene.GetTransScreenPos()); }
        RoomData.IsCreatingRoom = false;
    
        // The room UI is switched to only when the player is not in a match.
        if (!RoomData.HasInMatch)
        {
            itor = UIMgr.SwitchUIAsync(UIFlag.UI_Room, null);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
        SwitchingControl.HideSwitching();
        
        // The StartRoom request goes out after the switching screen is hidden.
        StartGame();
    }
    private void StartGame()
    {
        GameMsg_C2S_StartRoom startMsg = new GameMsg_C2S_StartRoom();
        startMsg.m_nRoomType = (byte)RoomData.RoomType;
        MainLogic.SendMsg(startMsg);
    }
}

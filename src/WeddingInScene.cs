/*
 * Places wedding guests at their stand points and starts the ceremony. PlayerEnterScene is a
 * coroutine: it first scans the guest list for a best man and a bridesmaid, then gives each guest
 * a stand transform by role and, one guest at a time over several frames, replaces the stand's
 * object with the player and destroys the old player object. If no guest is the minister, an NPC
 * minister is created and placed the same way. Finally it removes the wedding-out players, hides
 * the main player, sets names and subtitles and starts the wedding; OnDestroy shows the main
 * player again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using HutongGames.PlayMaker;

public class WeddingInScene : MonoBehaviour
{
    WeddingSceneBehaviour m_Scene;

    void Awake()
    {
        m_Scene = GetComponent<WeddingSceneBehaviour>();
    }

    /// <summary>
    /// Undoes the hiding done at the end of PlayerEnterScene.
    /// </summary>
    void OnDestroy()
    {
        if (NewPlayer.MainPlayer != null)
        {
            NewPlayer.MainPlayer.IsToShow = true;
        }
    }

    public IEnumerator PlayerEnterScene(bool bNewStyle)
    {
        IEnumerator itor = null;
        WeddingRoomPlayer ministerPlayer = null;
        string groomName = string.Empty;
        string brideName = string.Empty;
        bool bHasBestMan = false;
        bool bHasBridesMaid = false;
        int audiencePosIndex = 0;
        List<WeddingRoomPlayer> playerList = MyWeddingRoomData.m_GuestList;        

        // This first pass is needed so common guests know which reserved audience slots to skip
        // before any guest is placed.
        foreach (WeddingRoomPlayer wPlayer in playerList)
        {
            if (wPlayer.m_PlayerType == (byte)PlayerType.PT_BestMan)
            {
                bHasBestMan = true;
            }
            else if (wPlayer.m_PlayerType == (byte)PlayerType.PT_BrideMaid)
            {
                bHasBridesMaid = true;
            }
        }

        foreach (WeddingRoomPlayer player in playerList)
        {
            NewPlayer newPlayer = player.m_Player;
            if (newPlayer != null)
            {
                Transform standTran = null;
                if (player.m_PlayerType == (byte)PlayerType.PT_Bride)
                {
                    standTran = m_Scene.StandBridePlayer;
                    brideName = player.m_RoleName;
                }
                else if (player.m_PlayerType == (byte)PlayerType.PT_Groom)
                {                    
                    standTran = m_Scene.StandGroomPlayer;
                    groomName = player.m_RoleName;
                }
                else if (player.m_PlayerType == (byte)PlayerType.PT_Minister)
                {
                    standTran = m_Scene.StandMinisterPlayer;
                    ministerPlayer = player;
                }
                else if (player.m_PlayerType == (byte)PlayerType.PT_BestMan)
                {
                    // Audience slots 0 and 1 are kept for the best man and the bridesmaid.
                    standTran = m_Scene.StandAudiencePlayer[0];
                }
                else if (player.m_PlayerType == (byte)PlayerType.PT_BrideMaid)
                {
                    standTran = m_Scene.StandAudiencePlayer[1];
                }
                else if (player.m_PlayerType == (byte)PlayerType.PT_Common)
                {
                    // Common guests fill the free audience slots in order. With both roles
                    // present, three common guests get slots 2, 3 and 4; with only a bridesmaid
                    // they get 0, 2 and 3. Guests beyond the array get no stand and are not
                    // placed.
                    if (bHasBestMan && audiencePosIndex == 0)
                    {
                        audiencePosIndex++;
                    }
                    if (bHasBridesMaid && audiencePosIndex == 1)
                    {
                        audiencePosIndex++;
                    }
                    if (audiencePosIndex < m_Scene.StandAudiencePlayer.Length)
                    {
                        standTran = m_Scene.StandAudiencePlayer[audiencePosIndex];
                        audiencePosIndex++;
                    }                    
                }
                // The style is applied even to guests that get no stand.
                if (bNewStyle)
                {
                    newPlayer.CurrentStyle = PlayerStyleType.WeddingIn;
                }
                
                if (standTran != null)
                {
                    standTran.gameObject.SetActive(true);
                    // Each iterator is stepped to its end one step per frame, and ReplacePlayer
                    // finishes before DestroyPlayer starts for the same guest.
                    itor = MyWeddingRoomData.ReplacePlayer(player, standTran.gameObject, PhysicsType.Player);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                    itor = MyWeddingRoomData.DestroyPlayer(player);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }
            }
        }

        // No guest is the minister, so an NPC minister takes the minister stand.
        if (ministerPlayer == null)
        {
            m_Scene.StandMinisterPlayer.gameObject.SetActive(true);
            ministerPlayer = MyWeddingRoomData.CreateNPCMinister();
            itor = MyWeddingRoomData.ReplacePlayer(ministerPlayer, m_Scene.StandMinisterPlayer.gameObject, PhysicsType.NPCMinister);
            while (itor.MoveNext())
            {
                yield return null;
            }
            itor = MyWeddingRoomData.DestroyPlayer(ministerPlayer);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        MyWeddingRoomData.DestroyWeddingOutPlayer();

        // The main player stays hidden until this component is destroyed.
        if (NewPlayer.MainPlayer != null)
        {
            NewPlayer.MainPlayer.IsToShow = false;
        }
        m_Scene.SetNames(groomName, brideName);
        SetWeddingSubTitles(m_Scene.NameFSM);
        m_Scene.StartWedding();

    }

    void OnWeddingEndEvent()
    {
        CapturePhoto();
    }

    void CapturePhoto()
    {
        PhotoCaptureControl.AutoPhoto();
    }

    /// <summary>
    /// Applies the font to the FSM's root object, then fills the FSM string variables t1 to t9 with
    /// the tip texts Wedding_Subtitle_1 to Wedding_Subtitle_9; a null FSM is skipped.
    /// </summary>
    void SetWeddingSubTitles(PlayMakerFSM fsm)
    {
        if (fsm != null)
        {
            GlobalFunc.SetFont(fsm.transform.root.gameObject);
            fsm.FsmVariables.GetFsmString("t1").Value = SystemTips.GetTipsContent("Wedding_Subtitle_1");
            fsm.FsmVariables.GetFsmString("t2").Value = SystemTips.GetTipsContent("Wedding_Subtitle_2");
            fsm.FsmVariables.GetFsmString("t3").Value = SystemTips.GetTipsContent("Wedding_Subtitle_3");
            fsm.FsmVariables.GetFsmString("t4").Value = SystemTips.GetTipsContent("Wedding_Subtitle_4");
            fsm.FsmVariables.GetFsmString("t5").Value = SystemTips.GetTipsContent("Wedding_Subtitle_5");
            fsm.FsmVariables.GetFsmString("t6").Value = SystemTips.GetTipsContent("Wedding_Subtitle_6");
            fsm.FsmVariables.GetFsmString("t7").Value = SystemTips.GetTipsContent("Wedding_Subtitle_7");
            fsm.FsmVariables.GetFsmString("t8").Value = SystemTips.GetTipsContent("Wedding_Subtitle_8");
            fsm.FsmVariables.GetFsmString("t9").Value = SystemTips.GetTipsContent("Wedding_Subtitle_9");
        }
    }
}

/*
 * Runs the lantern hub scene, switching between the lantern world UI and the panels opened from
 * it, and sends zone requests when a zone is clicked. mOpen records whether the world UI is the
 * one on show. It gates EnterBuilding and LeaveBuilding so that only one switch runs at a time in
 * each direction.
 */
using System.Collections;
using UnityEngine;

public class LanternScene : MonoBehaviour
{
    private CSceneCamera m_SceneCamera;
    /// <summary>
    /// True while the lantern world UI is shown; false once a panel has been opened from it.
    /// </summary>
    private bool mOpen = true;

    private void Awake()
    {
        // The scene object must carry a CSceneBehaviour, or the next line throws.
        CSceneBehaviour sceneBehaviour = gameObject.GetComponent<CSceneBehaviour>(); 
        m_SceneCamera = sceneBehaviour.CameraControl;

        // Sets the game's VSync count to the idle value for this scene.
        MainGame.maingame.VSyncCount = GlobalValue.s_IdleVSync;
    }

    #region 进入场景物, 

    public void EnterBuilding(UIFlag goID)
    {
        // Ignored while a panel is already open or opening.
        if (mOpen)
            StartCoroutine(EnterGracefully(goID, null));
    }

    public void EnterBuilding(UIFlag goID, object ob)
    {
        if (mOpen)
            StartCoroutine(EnterGracefully(goID, ob));
    }

    public void LeaveBuilding(UIFlag fromID)
    {
        // Works only when a panel is open; mOpen turns true again once the world UI has been
        // shown.
        if (!mOpen)
            StartCoroutine(GoBack(fromID));
    }

    public IEnumerator InBuilding(UIFlag uiGo, object ob)
    {
        if(uiGo != UIFlag.None)
        {
            // Sets mOpen from the target and shows it, without hiding the world UI.
            if (uiGo == UIFlag.UI_LanternWorld)
                mOpen = true;
            else
                mOpen = false;

            IEnumerator itor = UIMgr.ShowUIAsync(uiGo, ob);

            while (itor.MoveNext())
                yield return null;
        }
    }

    #endregion

    // lantern board.
    private void OnLanternBoardClick()
    {
        EnterBuilding(UIFlag.UI_LanternLeaderboard);
    }

    private void OnZoneClick_1()
    {
        SendRequestZoneMsg(1);
    }

    private void OnZoneClick_2()
    {
        SendRequestZoneMsg(2);
    }

    private void OnZoneClick_3()
    {
        SendRequestZoneMsg(3);
    }

    private void SendRequestZoneMsg(byte zoneindex)
    {
        // The chosen zone is stored before any checks, so it is set even when the zone turns out
        // to be closed.
        LanternData.m_ChoosedZone = zoneindex;

        LanternInstanceZoneBriefInfo zoneInfo = LanternData.GetZoneBriefInfoByIndex(zoneindex);
        // A zone that is missing or not activated only gets the "not open" tip box.
        if (zoneInfo != null && zoneInfo.m_HasActivated)
        {
            // A zone whose story is available asks the server for the zone-entry story; otherwise
            // it requests the zone's challenge info. In both cases the client waits for either the
            // success or the failure reply.
            if (zoneInfo.m_HasStory)
            {
                // 已经过通挑战, 可以观看.
                GameMsg_C2S_RequestLanternStory req = new GameMsg_C2S_RequestLanternStory();
                req.m_StoryType = (int)(LanternStroyType.ZoneEnter); 
                req.m_ZoneID = zoneindex;

                MainLogic.SendMsg(req);

                GameMsgType[] resTypes = { GameMsgType.MSG_S2C_RequestLanternStoryRes, GameMsgType.MSG_S2C_RequestLanternStoryFail };
                MsgWaitControl.StartWaiting(resTypes);
            }
            else
            {
                // 没过通关,  请求挑战.
                GameMsg_C2S_RequestInstanceZoneInfo req = new GameMsg_C2S_RequestInstanceZoneInfo();
                req.m_ZoneIndex = zoneindex;

                MainLogic.SendMsg(req);

                GameMsgType[] resTypes = { GameMsgType.MSG_S2C_SendInstanceZoneInfo, GameMsgType.MSG_S2C_SendInstanceZoneInfoFail };
                MsgWaitControl.StartWaiting(resTypes);
            }
        } 
        else
        {
            string text = SystemTips.GetTipsContent("LanternZone_NotOpen");
            TipsBoxControl.ShowOKTipsBox(text, null);
        }
    }

    private void PlayerEnterScene(bool bNewStyle)
    {
        if (bNewStyle && NewPlayer.MainPlayer != null)
        {
            NewPlayer.MainPlayer.CurrentStyle = PlayerStyleType.World;
        }
    }

    private IEnumerator EnterGracefully(UIFlag uiGo, object ob)
    {
        // Cleared at the start, so clicks during the async show cannot start a second entry.
        mOpen = false;

        IEnumerator itor = null;

        UIMgr.HideUI(UIFlag.UI_LanternWorld);

        itor = UIMgr.ShowUIAsync(uiGo, ob);
        while(itor.MoveNext())
            yield return null;
    }

    private IEnumerator GoBack(UIFlag fromID)
    {
        UIMgr.HideUI(fromID);

        IEnumerator itor = null;

        itor = UIMgr.ShowUIAsync(UIFlag.UI_LanternWorld, null); 
        while (itor.MoveNext())
            yield return null;

        // Set only after the world UI has finished showing, so LeaveBuilding stays possible until
        // then.
        mOpen = true;
    }

}

/*
 * Runs the constellation lobby through a PlayMaker state machine. It seats the main player, fills
 * the FSM's per-card flags and star numbers from ConstellationLobbyData, and sends named events
 * for selection, failure and moving to a gate. PlayerEnterScene resets a shared timer and
 * registers the cards still on cooldown; Update then unlocks each card once the timer reaches its
 * cooldown value. A card click sends a match request and waits for the server's success or failure
 * reply, after which MoveToYourDoor or ShowErrorTips drives the FSM. Awake must run first, because
 * every method uses the FSM and stand points it caches.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ConstellationScene :MonoBehaviour
{
    private StandPlayerPosition                         m_StandPlayerPosition;
    private CSceneCamera                                m_SceneCamera;
    private PlayMakerFSM                                m_Fsm;
    /// <summary>
    /// Cards still cooling down, keyed by their m_nIndex; each entry is removed once its card is
    /// unlocked.
    /// </summary>
    private Dictionary<int, ConstellationCardInfo>      m_dicCoolTime=new Dictionary<int,ConstellationCardInfo>();
    /// <summary>
    /// Seconds elapsed since PlayerEnterScene, compared against each card's cooldown.
    /// </summary>
    private float                                       ctime;
    /// <summary>
    /// Set by FirstEnter; until then OnClickFirstEnterTip does nothing.
    /// </summary>
    private bool                                        showtipFinish;

    void Awake()
    {
        CSceneBehaviour csBehaviour = GetComponent<CSceneBehaviour>();
        m_StandPlayerPosition = csBehaviour.StandPlayerPosition[0];
        m_Fsm = csBehaviour.DanceEffect[0];
        m_SceneCamera = csBehaviour.CameraControl;
        // Switches the game to the idle vsync setting while this scene is loaded.
        MainGame.maingame.VSyncCount = GlobalValue.s_IdleVSync;
    }

    void Update()
    {
        if (m_dicCoolTime.Count>0)
        {
            ctime += Time.deltaTime;
            // The keys are copied because entries are removed inside the loop, and removing them
            // while enumerating the dictionary itself would break the enumeration.
            List<int> keys = new List<int>(m_dicCoolTime.Keys);
            foreach(int index in keys)
            {
                // Passes once the elapsed time reaches the stored cooldown.
                if (ctime>=m_dicCoolTime[index].m_nCoolDownTime)
                {
                    // For example, a card with cooldown 5 and m_nIndex 0 sets select_1 once ctime
                    // reaches 5. Zeroing the cooldown changes the same object held in ListCard, so
                    // a later SetCardsState also shows the card as selectable.
                    m_Fsm.FsmVariables.GetFsmBool("select_" + (index + 1).ToString()).Value=true;
                    m_Fsm.SendEvent("select_star");
                    m_dicCoolTime[index].m_nCoolDownTime = 0;
                    m_dicCoolTime.Remove(index);                   
                }
            }
        }
    }

    public void PlayerEnterScene(bool bNewStyle)
    {
        NewPlayer player = NewPlayer.MainPlayer;
        if (player != null)
        {
            Transform trans = m_StandPlayerPosition.m_PlayerPosition[0];
            // The player is parented to the first stand point with zero local offset, so it
            // follows that transform.
            player.transform.parent = trans;
            player.transform.localPosition = Vector3.zero;
            player.transform.localRotation = Quaternion.identity;
            if (bNewStyle)
            {
                player.CurrentStyle = PlayerStyleType.Constellation;
            }
        }
        GlobalFunc.SetFont(m_StandPlayerPosition.m_PlayerPosition[1].gameObject);
        m_Fsm.FsmVariables.GetFsmString("a1").Value = ConstellationLobbyData.StrFirstEnterTip;
        SetCardsState();
        m_dicCoolTime.Clear();
        ctime = 0;
        for (int i = 0; i < ConstellationLobbyData.ListCard.Count;++i )
        {
            ConstellationCardInfo info = ConstellationLobbyData.ListCard[i];
            if (info.m_nCoolDownTime > 0)
            {
                // A duplicate index is logged, and then Add throws ArgumentException for it.
                if (m_dicCoolTime.ContainsKey(info.m_nIndex))
                {
                    Debug.LogError("error");
                }
                m_dicCoolTime.Add(info.m_nIndex,info);
            }
        }
        // On a first visit, selection waits for the tip click; otherwise it starts right away.
        if (!ConstellationLobbyData.FirstEnter)
        {
            m_Fsm.SendEvent("select_star");
        }
    }

    public void OnClickFirstEnterTip()
    {
        if (showtipFinish)
        {
            m_Fsm.SendEvent("select_star");
            ConstellationUI_Control control = ConstellationUI_Control.ConstellationControl;
            if (control != null)
            {
                control.HideBlockUI();
            }
        }
    }

    private void SetCardsState()
    {
        for (int i = 0; i < ConstellationLobbyData.ListCard.Count; ++i)
        {
            ConstellationCardInfo info = ConstellationLobbyData.ListCard[i];
            // A card can be picked when its cooldown is zero or less.
            m_Fsm.FsmVariables.GetFsmBool("select_" + (i + 1).ToString()).Value = info.m_nCoolDownTime<=0?true:false;
            // These FSM variables are numbered by list position, while Update numbers them by the
            // card's m_nIndex.
            m_Fsm.FsmVariables.GetFsmInt("star" + (i + 1).ToString()).Value = MatchConstellationIndex(info.m_nConstellation);
        }
    }
    private int MatchConstellationIndex(int serverConstellationIndex){
        int index = 0;
        // Shifts server numbering down by one and wraps the low end: 1 gives 12, 2 gives 1 and 5
        // gives 4, while 0 gives 11, the same as 12.
        if (serverConstellationIndex - 1 < 1)
        {
            index = serverConstellationIndex + 11;
        }
        else
        {
             index = serverConstellationIndex - 1;
        }
        return index;
    }

    private void OnClickCardOne()
    {
        OnRequestMatch(0);
    }

    private void OnClickCardTwo()
    {
        OnRequestMatch(1);
    }

    private void OnClickCardThree()
    {
        OnRequestMatch(2);
    }

    private void OnRequestMatch(ushort index)
    {
        MainLogic.SendMsg(new GameMsg_C2S_ConstellationMatch
        {
            m_nIndex = index
        });

        // Waits for either the success reply or the failure reply.
        MatchWaitControl.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_ConstellationMatchSuc, GameMsgType.MSG_S2C_ConstellationMatchFail });

    }

    public void MoveToYourDoor(int constellationIndex)
    {
        constellationIndex = MatchConstellationIndex(constellationIndex);
        for(int i=0;i<3;++i)
        {
            // All three card flags are cleared before the move, so no card stays pickable.
            m_Fsm.FsmVariables.GetFsmBool("select_" + (i + 1).ToString()).Value = false;
        }

        m_Fsm.SendEvent("select_star");
        m_Fsm.FsmVariables.GetFsmInt("select_gate").Value = constellationIndex;
        m_Fsm.SendEvent("move_gate");
    }

    public void ShowErrorTips(string tips)
    {
        m_Fsm.FsmVariables.GetFsmString("a2").Value = tips;
        m_Fsm.SendEvent("select_fail");
        // Stopping by name restarts the 4-second delay if another error arrives, which works
        // because the coroutine was started by its string name.
        StopCoroutine("SelectStar");
        StartCoroutine("SelectStar",4.0f);
    }

    IEnumerator SelectStar(float time)
    {
        yield return new WaitForSeconds(time);
        // Cards are read again after the delay, so cooldowns that were zeroed in the meantime show
        // as selectable.
        SetCardsState();
        m_Fsm.SendEvent("select_star");
    }

    void FirstEnter()
    {
        showtipFinish = true;
    }

    void MoveEnd()
    {
        ConstellationUI_Control control = ConstellationUI_Control.ConstellationControl;
        if (control != null)
        {
            control.ShowMatchSucUI();
        }
    }
}

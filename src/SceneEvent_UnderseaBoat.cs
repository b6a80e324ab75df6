/*
 * Runs a boat ride between two docks in the scene and tracks whether the local player is aboard
 * while it moves. Awake must run first: it finds the scene event item, stops its Animation, and
 * collects its PlayMaker FSM, its child buttons and the item indexes of its child SceneItems.
 * OnUnderseaBoat starts a clip and FSM event for the chosen direction, then Update checks the
 * animation every frame until it stops. Whenever the local player gets on or off, the amusement UI
 * is switched and the FSM's "needchangefog" bool is set to match. m_TempDock holds the destination
 * until the clip ends, when it becomes m_CurDock.
 */
using UnityEngine;
using System.Collections.Generic;
using HutongGames.PlayMaker;

public class SceneEvent_UnderseaBoat : MonoBehaviour {
    private Animation m_UnderseaBoatAni;
    private PlayMakerFSM m_UnderseaBoatFsm;
    private UIButtonMessage[] m_UnderseaBoatBtn;
    /// <summary>
    /// Set by StartAnimation and cleared by Update once the clip stops; Update does nothing while
    /// this is false.
    /// </summary>
    private bool m_IsRunning = false;
    /// <summary>
    /// Remembers whether the local player was aboard on the last check, so the UI and fog flag are
    /// switched only when that changes.
    /// </summary>
    private bool m_IsOnDevice = false;
    /// <summary>
    /// Destination of the ride in progress; it is copied to m_CurDock only when the clip ends, so
    /// GetCurrentDockTran keeps returning the starting dock until then.
    /// </summary>
    private byte m_TempDock = 0;
    private byte m_CurDock = 0;

    /// <summary>
    /// Item indexes of the SceneItems under the boat object; the local player counts as aboard when
    /// their item index is in this list.
    /// </summary>
    List<int> m_RelatedItemIndex = new List<int>();
    
    #region Public Function
    /// <summary>
    /// Does nothing if Awake found no Animation or FSM. m_TempDock is written before StartAnimation
    /// checks the dock, so even a rejected request replaces it.
    /// </summary>
    public void OnUnderseaBoat( AmusementEventParam_UnderseaBoat param )
    {
        if (m_UnderseaBoatAni != null && m_UnderseaBoatFsm != null)
        {
            m_TempDock = param.m_DesDock;
            StartAnimation(param.m_DesDock, param.m_Duration);
        }        
    }

    public Transform GetCurrentDockTran()
    {
        Transform tran = null;
        // Dock numbers are shifted by one: dock 0 uses element 1 and dock 1 uses element 2 of the
        // first stand position entry.
        int index = m_CurDock + 1;

        tran = CSceneBehaviour.Current.StandPlayerPosition[0].m_PlayerPosition[index];

        return tran;
    }

    #endregion
    
    #region Monobehaviour

    void Awake()
    {
        // If no item has this ID, every field stays null and OnUnderseaBoat ignores all requests.
        SceneEventItem si = CSceneBehaviour.Current.GetSceneEventItemByID((int)AmusementEventType.UnderseaBoat);
        if (si != null)
        {
            m_UnderseaBoatAni = si.gameObject.GetComponent<Animation>();
            if (m_UnderseaBoatAni != null)
            {
                // Stopped here so isPlaying stays false until a ride is started.
                m_UnderseaBoatAni.Stop();
            }
            m_UnderseaBoatFsm = si.gameObject.GetComponent<PlayMakerFSM>();
            m_UnderseaBoatBtn = si.gameObject.GetComponentsInChildren<UIButtonMessage>();
            SceneItem[] sceneItem = si.gameObject.GetComponentsInChildren<SceneItem>();
            foreach (SceneItem item in sceneItem)
            {
                int itemIndex = item.ItemIndex;
                m_RelatedItemIndex.Add(itemIndex);
            }
        }
    }

    void Update()
    {
        if (m_IsRunning)
        {
            // The clip has stopped, so the ride is over: restore the UI if the player is still
            // aboard, re-enable the buttons and commit the destination.
            if (m_UnderseaBoatAni.isPlaying == false)
            {
                if (IsSelfOnDevice())
                {
                    m_IsOnDevice = false;
                    if (AmusementUI_Control.amusementcontrol != null)
                    {
                        AmusementUI_Control.amusementcontrol.ChangeOnDeviceUI(true);
                    }
                    if (m_UnderseaBoatFsm != null)
                    {
                        FsmBool bol = m_UnderseaBoatFsm.FsmVariables.GetFsmBool("needchangefog");
                        bol.Value = false;
                    }
                }
                foreach (UIButtonMessage btn in m_UnderseaBoatBtn)
                {
                    btn.enabled = true;
                }
                m_CurDock = m_TempDock;
                m_IsRunning = false;
            }
            else
            {
                // The player may get aboard after the ride has started.
                if (!m_IsOnDevice)
                {
                    if (IsSelfOnDevice())
                    {
                        m_IsOnDevice = true;
                        if (AmusementUI_Control.amusementcontrol != null)
                        {
                            AmusementUI_Control.amusementcontrol.ChangeOnDeviceUI(false);
                        }
                        if (m_UnderseaBoatFsm != null)
                        {
                            FsmBool bol = m_UnderseaBoatFsm.FsmVariables.GetFsmBool("needchangefog");
                            bol.Value = true;
                        }
                    }
                }
                // The player may leave during the ride; the FSM is then also sent an event picked
                // by the starting dock.
                if (m_IsOnDevice)
                {
                    if (!IsSelfOnDevice())
                    {
                        m_IsOnDevice = false;
                        if (AmusementUI_Control.amusementcontrol != null)
                        {
                            AmusementUI_Control.amusementcontrol.ChangeOnDeviceUI(true);
                        }
                        if (m_UnderseaBoatFsm != null)
                        {
                            FsmBool bol = m_UnderseaBoatFsm.FsmVariables.GetFsmBool("needchangefog");
                            bol.Value = false;
                            if (m_CurDock == 0)
                            {
                                m_UnderseaBoatFsm.SendEvent("leftocean");
                            }
                            else if (m_CurDock == 1)
                            {
                                m_UnderseaBoatFsm.SendEvent("o2000");
                            }
                        }
                    }                    
                }
            }
        }
    }
    #endregion

    #region Private Function
    private bool IsSelfOnDevice()
    {
        bool isOn = false;
        foreach (int itemIndex in m_RelatedItemIndex)
        {
            if (itemIndex == AmusementData.m_MeItemIndex)
            {
                isOn = true;
                break;
            }
        }
        return isOn;
    }

    /// <summary>
    /// Dock 0 plays "b_to_a" with event "b" and dock 1 plays "a_to_b" with event "a". Any other
    /// value, or a missing clip, leaves the method without starting anything, so m_IsRunning stays
    /// false.
    /// </summary>
    private void StartAnimation(byte desDock, float duration)
    {
        string aniName = string.Empty;
        string fsmEvent = string.Empty;
        if (desDock == 0)
        {
            aniName = "b_to_a";
            fsmEvent = "b";
        }
        else if (desDock == 1)
        {
            aniName = "a_to_b";
            fsmEvent = "a";
        }

        if (!string.IsNullOrEmpty(fsmEvent) && !string.IsNullOrEmpty(aniName) && m_UnderseaBoatAni.GetClip(aniName) != null)
        {
            // A player already aboard at the start is handled here, so Update sees m_IsOnDevice
            // already true and does not switch again.
            if (IsSelfOnDevice())
            {
                m_IsOnDevice = true;
                if (AmusementUI_Control.amusementcontrol != null)
                {
                    AmusementUI_Control.amusementcontrol.ChangeOnDeviceUI(false);
                }
                FsmBool bol = m_UnderseaBoatFsm.FsmVariables.GetFsmBool("needchangefog");
                bol.Value = true;
            }

            // The buttons stay disabled until Update sees the clip stop.
            foreach (UIButtonMessage btn in m_UnderseaBoatBtn)
            {
                btn.enabled = false;
            }

            m_UnderseaBoatFsm.SendEvent(fsmEvent);
            // duration is the time into the clip to start from, capped at the clip length. For
            // example, 12 on a 10-second clip starts at 10 and ends at once. A negative value
            // plays nothing, so unless another clip is playing, the next Update finishes the ride.
            if (duration >= 0.0f)
            {
                if (duration >= m_UnderseaBoatAni[aniName].length)
                {
                    duration = m_UnderseaBoatAni[aniName].length;
                }
                // Rewind, then set the start time; WrapMode.Once makes the clip stop at its end,
                // and the resulting isPlaying false is what Update treats as the end of the ride.
                m_UnderseaBoatAni.Rewind(aniName);
                m_UnderseaBoatAni[aniName].time = duration;
                m_UnderseaBoatAni[aniName].wrapMode = WrapMode.Once;
                m_UnderseaBoatAni[aniName].layer = 3;
                m_UnderseaBoatAni[aniName].weight = 1.0f;

                m_UnderseaBoatAni.Play(aniName);
            }

            // Set even when duration is negative and no clip was played.
            m_IsRunning = true;
        }
    }
    #endregion
}

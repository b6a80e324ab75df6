/*
 * Drives the amusement-park room on the client. It places players at stand points when they enter,
 * walks the main player to a clicked ride and then asks the server to use it, and passes server
 * ride events to per-ride components. Awake must run first, because it caches the two stand-point
 * arrays and hooks up the camera, and the placement methods index into those arrays. Ride
 * components are added to this GameObject on first use and cached in fields, so SetAmusementEvent
 * and GetUnderseaBoatDockTrans share one submarine instance. Most branches read shared state from
 * AmusementData, such as whether the local player already holds an item or a pose.
 */
using UnityEngine;
using System.Collections.Generic;

public class AmusementScene : MonoBehaviour
{
    private CSceneCamera m_SceneCamera = null;
    /// <summary>
    /// Stand points from StandPlayerPosition[0]; only slot 0 is read, for the main player and for
    /// newcomers.
    /// </summary>
    private Transform[] m_NewPlayerPos;
    /// <summary>
    /// Stand points from StandPlayerPosition[1], used only in room type 2 on first entry; slots
    /// from 1 upward are read.
    /// </summary>
    private Transform[] m_ConstellationPlayerPos;

    /// <summary>
    /// The item the main player was last sent walking to; RequestUseAmusementObject reads its index
    /// and RequestStopUseAmusementItem clears it.
    /// </summary>
    private SceneItem   m_CurSceneItem = null;

    private SceneEvent_MerryGoRound m_MerryGoRound = null;
    private SecenEvent_ExtraExp     m_ExtraExp = null;
    private SceneEvent_PushSwing    m_PushSwing = null;
    private SceneEvent_UnderseaBoat m_UnderseaBoat = null;

    void Awake()
    {
        // When there is no current scene behaviour, nothing is cached and both position arrays
        // stay null.
        if (CSceneBehaviour.Current!= null)
        {
            m_SceneCamera = CSceneBehaviour.Current.CameraControl;
            if (m_SceneCamera != null && m_SceneCamera.SpringControl != null && NewPlayer.MainPlayer != null)
            {
                // Points the camera's spring follow at the main player so the view tracks it.
                m_SceneCamera.SpringControl.PlayerTran = NewPlayer.MainPlayer.transform;
            }
            m_NewPlayerPos = CSceneBehaviour.Current.StandPlayerPosition[0].m_PlayerPosition;
            m_ConstellationPlayerPos = CSceneBehaviour.Current.StandPlayerPosition[1].m_PlayerPosition;
            gameObject.AddComponent<SceneBehaviourHandler>();
        }
    }

     // 设置事件
    private void SetAmusementEvent(AmusementEventParam param)
    {
        // Unknown event IDs match no case and are ignored. Each case adds its ride component on
        // first use and reuses it after that. The cast to the ride-specific parameter type throws
        // InvalidCastException if the ID and the object's runtime type disagree.
        switch (param.EventID)
        {
            case (int)AmusementEventType.MerryGoRound://旋转木马
                {
                    if (m_MerryGoRound == null)
                        m_MerryGoRound = this.gameObject.AddComponent<SceneEvent_MerryGoRound>();

                    AmusementEventParam_MerryGoRound newParam = (AmusementEventParam_MerryGoRound)param;
                    m_MerryGoRound.OnMerryGoRound(newParam);
                }
                break;
            case (int)AmusementEventType.ExtraExp://增加额外经验
                {
                    if (m_ExtraExp == null)
                        m_ExtraExp = this.gameObject.AddComponent<SecenEvent_ExtraExp>();

                    AmusementEventParam_ExtraExp newParam = (AmusementEventParam_ExtraExp)param;
                    m_ExtraExp.OnAddExtraExp(newParam);
                }
                break;
            case (int)AmusementEventType.PushSwing://推秋千
                {
                    if (m_PushSwing == null)
                        m_PushSwing = this.gameObject.AddComponent<SceneEvent_PushSwing>();

                    AmusementEventParam_PushSwing newParam = (AmusementEventParam_PushSwing)param;
                    m_PushSwing.OnPushSwing(newParam);
                }
                break;
            case (int)AmusementEventType.UnderseaBoat://潜艇
                {
                    if (m_UnderseaBoat == null)
                        m_UnderseaBoat = this.gameObject.AddComponent<SceneEvent_UnderseaBoat>();

                    AmusementEventParam_UnderseaBoat newParam = (AmusementEventParam_UnderseaBoat)param;
                    m_UnderseaBoat.OnUnderseaBoat(newParam);
                }
                break;
        }
    }

    private void OnClickItem(GameObject go)
    {
        if (go != null)
        {
            // A running pose is stopped first, whether or not the walk below starts.
            if (AmusementData.m_MePoseID != 0 && AmusementUI_Control.amusementcontrol != null)
            {
                AmusementUI_Control.amusementcontrol.RequestStopPose();
            }

            // The click only starts a walk when the local player holds no item (index 0);
            // otherwise it just ends the pose.
            if (AmusementData.m_MeItemIndex == 0)
            {
                SceneItem item = go.GetComponent<SceneItem>();
                if (item != null)
                {
                    m_CurSceneItem = item;
                    // Any earlier auto-move is cancelled first, so the new one replaces it;
                    // AutoMove gets the item's centre, item.Distance and RequestUseAmusementObject
                    // as its callback.
                    NewPlayer.MainPlayer.MovementMotor.StopAutoMove();
                    NewPlayer.MainPlayer.MovementMotor.AutoMove(item.Center.position, item.Distance, RequestUseAmusementObject);
                }
            }
        }
    }

    private void OnForbiddenCarrousel()
    {
        // The refusal tip is shown only to a player who is not already using an item;
        // OnForbiddenPushSwing follows the same rule.
        if (AmusementData.m_MeItemIndex == 0)
        {
            string str = SystemTips.GetTipsContent("Amusement_MerryGoRound");
            TipsBoxControl.ShowOKTipsBox(str, null);
        }
    }

    private void OnForbiddenPushSwing()
    {
        if (AmusementData.m_MeItemIndex == 0)
        {
            string str = SystemTips.GetTipsContent("Amusement_PushSwing");
            TipsBoxControl.ShowOKTipsBox(str, null);
        }
    }

    // 请求使用游乐设施
    private void RequestUseAmusementObject()
    {
        if (m_CurSceneItem != null)
        {
            AmusementActionParam_UseItem param = new AmusementActionParam_UseItem();
            // The item index is narrowed to a byte for the message.
            param.m_ItemIndex = (byte)m_CurSceneItem.ItemIndex;

            MainLogic.SendMsg(new GameMsg_C2S_DoAmusementAction
            {
                m_ActionType = param.ActionType,
                m_Param = param
            });
        }
    }

    private void RequestStopUseAmusementItem()
    {
        if (m_CurSceneItem != null)
        {
            m_CurSceneItem = null;
        }

        // The stop request is sent even when no item was remembered.
        AmusementActionParam_StopUseItem param = new AmusementActionParam_StopUseItem();

        MainLogic.SendMsg(new GameMsg_C2S_DoAmusementAction
        {
            m_ActionType = param.ActionType,
            m_Param = param
        });
    }

    // 做好使用游乐设施的准备
    void PrepareUseAmusementItem(BehaviourUIType behaviourUIType)
    {
        // Moves every registered scene item between the Scene and Scene_UI layers.
        // FinishUseAmusementItem makes the mirror call with the layers swapped, so the two calls
        // must be paired.
        Dictionary<int, SceneItem> map = CSceneBehaviour.Current.GetSceneItemMap();
        foreach (KeyValuePair<int, SceneItem> scItem in map)
        {
            GlobalFunc.SetLayer(scItem.Value.gameObject, GameLayer.Scene, false, GameLayer.Scene_UI);
        }

        if (AmusementUI_Control.amusementcontrol != null)
        {
            AmusementUI_Control.amusementcontrol.ChangeToDeviceUI(behaviourUIType);
        }
    }

    void FinishUseAmusementItem()
    {
        Dictionary<int, SceneItem> map = CSceneBehaviour.Current.GetSceneItemMap();
        foreach (KeyValuePair<int, SceneItem> scItem in map)
        {
            GlobalFunc.SetLayer(scItem.Value.gameObject, GameLayer.Scene_UI, true, GameLayer.Scene);
        }

        if (AmusementUI_Control.amusementcontrol != null)
        {
            AmusementUI_Control.amusementcontrol.ChangeToRoomUI();
        }
    }

    private void OnPlayerTeleport(TeleportParam param)
    {
        if (param != null)
        {
            NewPlayer player = param.m_Player.GetComponent<NewPlayer>();
            // Only the main role is moved and then told to sync its move state.
            // DontRequireReceiver keeps SendMessage silent if no script handles
            // RequestSyncMoveInfo.
            if (player != null && player.IsMainRole)
            {
                player.transform.position = param.m_Trans.position;
                player.SendMessage("RequestSyncMoveInfo", SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    public void PlayerEnterScene(bool bNewStyle)
    {
        List<NewPlayer> playerList = AmusementData.m_PlayerList;
        for (int i = 0; i < playerList.Count; i++)
        {
            NewPlayer player = playerList[i];

            Transform playerTrans = player.transform;
            Vector3 vec = Vector3.zero;
            float rotation = 0f;

            AmusementPlayer guest = AmusementData.GetAmusementGuestById(player.RoleAttr.RoleID);
            // Players without a guest record are left where they are and keep their style.
            if (guest != null)
            {
                if (AmusementData.m_RoomType == 2 && AmusementData.m_ConstellationFirstEnter)
                {
                    int index = i;
                    // Slot 0 of the constellation points is skipped: list position 0 goes to slot
                    // 1 and position 1 to slot 2, so the array needs one more entry than the list
                    // has players.
                    playerTrans.position = m_ConstellationPlayerPos[index + 1].position;
                    playerTrans.rotation = m_ConstellationPlayerPos[index + 1].rotation;
                }
                else
                {
                    if(player.IsMainRole)
                    {
                        playerTrans.position = m_NewPlayerPos[0].position;
                        playerTrans.rotation = m_NewPlayerPos[0].rotation;
                    }
                    else
                    {
                        // Other players use their server position, lifted 0.01 on y, and a yaw
                        // taken from RoleOrient; an orient of 90 gives Quaternion.Euler(0, 90, 0).
                        vec = player.RoleAttr.RolePosition;
                        vec.y = vec.y + 0.01f;
                        rotation = player.RoleAttr.RoleOrient;
                        playerTrans.position = vec;
                        playerTrans.rotation = Quaternion.Euler(Vector3.up * rotation);
                    }
                }

                if (bNewStyle)
                {
                    player.CurrentStyle = PlayerStyleType.Amusement;
                }
            }
        }
    }

    public void NewPlayerEnter(NewPlayer player)
    {
        if (player != null)
        {
            Transform playerTrans = player.transform;
            if (AmusementData.m_RoomType == 2 && AmusementData.m_ConstellationFirstEnter)
            {
                // A late arrival during a first constellation entry takes fixed slot 2, the same
                // slot PlayerEnterScene gives the second player in the list.
                playerTrans.position = m_ConstellationPlayerPos[2].position;
                playerTrans.rotation = m_ConstellationPlayerPos[2].rotation;
            }
            else
            {
                playerTrans.position = m_NewPlayerPos[0].position;
                playerTrans.rotation = m_NewPlayerPos[0].rotation;
            }

            // Unlike PlayerEnterScene, this sets the amusement style every time.
            player.CurrentStyle = PlayerStyleType.Amusement;
        }
    }

    public Transform GetUnderseaBoatDockTrans()
    {
        // Creates the submarine component if no submarine event has done so yet, so the dock can
        // be queried before any such event arrives.
        if (m_UnderseaBoat == null)
            m_UnderseaBoat = this.gameObject.AddComponent<SceneEvent_UnderseaBoat>();
        return m_UnderseaBoat.GetCurrentDockTran();
    }
}

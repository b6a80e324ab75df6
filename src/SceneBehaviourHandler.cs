/*
 * Moves a player onto or off an amusement device and drives the matching animations and camera.
 * DoBehaviour and StopBehaviour each store the player and scene item from a SceneBehaviourParam in
 * shared fields, then branch on the item's BehaviourID to a start helper or its matching end
 * helper. DoState does the same for one-shot state animations that carry a finish callback. The
 * start helpers save the guest's world position and yaw in its AmusementPlayer record and attach
 * the player to the device's move-to transform; the end helpers read that record back. For the
 * main player, MoveCamera and FreeCamera share the saved camera rotation, so each MoveCamera must
 * later be followed by a FreeCamera.
 */
using System.Collections.Generic;
using UnityEngine;

public class SceneBehaviourHandler : MonoBehaviour {
    /// <summary>
    /// Player being handled. Each entry call sets it from its param and Clear resets it, so the
    /// helpers read it only during one of those calls.
    /// </summary>
    private NewPlayer m_Player;
    private SceneItem m_SceneItem;
    /// <summary>
    /// Camera world rotation that MoveCamera saves before reparenting the camera. FreeCamera writes
    /// it back, then resets it to the zero quaternion.
    /// </summary>
    private Quaternion m_OrgCamera = new Quaternion(0, 0, 0, 0);

    /// <summary>
    /// Starts the behaviour configured on the scene item. For the four handled IDs, the local
    /// player (role ID equal to AmusementData.m_MeInfo.m_RoleId) first gets a
    /// PrepareUseAmusementItem message carrying the UI type; with DontRequireReceiver, no error is
    /// raised if nothing handles it. Any other ID stores the fields and does nothing else.
    /// </summary>
    private void DoBehaviour(SceneBehaviourParam param) {
        // Drops the references from an earlier call before the new ones are taken from param.
        Clear();
        m_Player = param.m_Player;
        m_SceneItem = param.m_SceneItem;
        switch (m_SceneItem.SceneBehaviour.BehaviourID) {
            case BehaviourID.PlayerInteractOnDevice://施放专用摄像机
                if (m_Player.RoleAttr.RoleID == AmusementData.m_MeInfo.m_RoleId) {
                    gameObject.SendMessage("PrepareUseAmusementItem", m_SceneItem.SceneBehaviour.BehaviourUIType, SendMessageOptions.DontRequireReceiver);
                }
                // Device 8 takes the follow path: the player is hidden and carried by the device
                // transform instead of playing a looping pose.
                if(m_SceneItem.DeviceID == 8) {
                    PlayerFollowDevice();
                }
                else 
                {
                    PlayerMoveAndAnimation(param.m_PartnerType);
                }
                break;
            case BehaviourID.PlayerInteractOnDevice2://施放专用摄像机
                if (m_Player.RoleAttr.RoleID == AmusementData.m_MeInfo.m_RoleId) {
                    gameObject.SendMessage("PrepareUseAmusementItem", m_SceneItem.SceneBehaviour.BehaviourUIType, SendMessageOptions.DontRequireReceiver);
                }
                // This ID plays a single non-looping animation for param.m_Duration, with no
                // partner handling.
                PlayerOneShotAnimationBehaviour(param.m_Duration);
                break;
            case BehaviourID.PlayerExpressLoveOnDevice:
                if (m_Player.RoleAttr.RoleID == AmusementData.m_MeInfo.m_RoleId) {
                    gameObject.SendMessage("PrepareUseAmusementItem", m_SceneItem.SceneBehaviour.BehaviourUIType, SendMessageOptions.DontRequireReceiver);
                }
                PlayerMoveAndAnimation(param.m_PartnerType);
                break;
            case BehaviourID.PlayerTransmitBehaviour:
                if(m_Player.RoleAttr.RoleID == AmusementData.m_MeInfo.m_RoleId) {
                    gameObject.SendMessage("PrepareUseAmusementItem", m_SceneItem.SceneBehaviour.BehaviourUIType, SendMessageOptions.DontRequireReceiver);
                }
                PlayerMoveAndAnimation(param.m_PartnerType);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Ends the behaviour started by DoBehaviour and mirrors its branches, so each start helper is
    /// paired with its Dis counterpart. The param must carry the same item so the same branch is
    /// chosen. FinishUseAmusementItem is sent only after the player and camera have been restored.
    /// </summary>
    private void StopBehaviour(SceneBehaviourParam param) {
        Clear();
        m_Player = param.m_Player;
        m_SceneItem = param.m_SceneItem;
        switch (m_SceneItem.SceneBehaviour.BehaviourID) {
            case BehaviourID.PlayerInteractOnDevice:				
                // Same device-8 split as in DoBehaviour, so a ride started by PlayerFollowDevice
                // is undone by DisPlayerFollowDevice.
                if (m_SceneItem.DeviceID == 8) {
                    DisPlayerFollowDevice();
                } else {
                    DisPlayerMoveAndAnimation();
                }
                if (m_Player.RoleAttr.RoleID == AmusementData.m_MeInfo.m_RoleId) {
                    gameObject.SendMessage("FinishUseAmusementItem", SendMessageOptions.DontRequireReceiver);
                }
                break;
            case BehaviourID.PlayerInteractOnDevice2:
                DisPlayerOneShotAnimationBehaviour();
                if (m_Player.RoleAttr.RoleID == AmusementData.m_MeInfo.m_RoleId) {
                    gameObject.SendMessage("FinishUseAmusementItem", SendMessageOptions.DontRequireReceiver);
                }
                break;
            case BehaviourID.PlayerExpressLoveOnDevice:
                DisPlayerMoveAndAnimation();
                if(m_Player.RoleAttr.RoleID  == AmusementData.m_MeInfo.m_RoleId) {
                    gameObject.SendMessage("FinishUseAmusementItem", SendMessageOptions.DontRequireReceiver);
                }
                break;
            case BehaviourID.PlayerTransmitBehaviour:
                DisPlayerMoveAndAnimation();
                if(m_Player.RoleAttr.RoleID == AmusementData.m_MeInfo.m_RoleId) {
                    gameObject.SendMessage("FinishUseAmusementItem", SendMessageOptions.DontRequireReceiver);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Releases the references so a destroyed handler holds no player or item.
    /// </summary>
    private void OnDestroy() {
        Clear();
    }
    private void Clear() {
        m_Player = null;
        m_SceneItem = null;
    }

    /// <summary>
    /// Attaches the main camera to the device's move-to transform and gives it the item's
    /// CameraRotate Euler angles as local rotation. For device 5 the camera is detached again at
    /// once, so it stops moving with the device. For device 8 the spring control's player target is
    /// cleared instead, so the camera no longer tracks the player.
    /// </summary>
    private void MoveCamera() {
        // Captured before any reparenting, while the transform still holds the free camera's
        // rotation.
        m_OrgCamera = CSceneBehaviour.Current.CameraControl.transform.rotation;
        Transform moveToTran = m_SceneItem.SceneBehaviour.GetPlayerMoveToTrans();
        Command_SetParent setCameraParent = new Command_SetParent(CSceneBehaviour.Current.CameraControl.transform, moveToTran);
        setCameraParent.Execute();
        Command_SetLocalRotation setCamRotation = new Command_SetLocalRotation(CSceneBehaviour.Current.CameraControl.transform, Quaternion.Euler(m_SceneItem.CameraRotate));
        setCamRotation.Execute();
        // 道具有自由观察模式且道具不是 海底潜艇
        if (m_SceneItem.DeviceID == 5) {
            Command_SetParent setCameraParent2 = new Command_SetParent(CSceneBehaviour.Current.CameraControl.transform, null);
            setCameraParent2.Execute();
        }else if(m_SceneItem.DeviceID == 8) {
            CSceneBehaviour.Current.CameraControl.SpringControl.PlayerTran = null;
        }
    }

    /// <summary>
    /// Undoes MoveCamera by detaching the camera and restoring the saved rotation. With no parent,
    /// local rotation equals world rotation, so applying the saved world rotation as local puts the
    /// camera back. For device 8 the spring control target goes back to the main player's
    /// transform.
    /// </summary>
    private void FreeCamera() {
        Command_SetParent resetCameraParent = new Command_SetParent(CSceneBehaviour.Current.CameraControl.transform, null);
        resetCameraParent.Execute();
        Command_SetLocalRotation resetCamRotation = new Command_SetLocalRotation(CSceneBehaviour.Current.CameraControl.transform, m_OrgCamera);
        resetCamRotation.Execute();
        if(m_SceneItem.DeviceID == 8) {
            CSceneBehaviour.Current.CameraControl.SpringControl.PlayerTran = NewPlayer.MainPlayer.transform;
        }
        
        m_OrgCamera = new Quaternion(0f, 0f, 0f, 0f);
    }

    // 开始行为
    private void PlayerMoveAndAnimation(byte relationType) {
        // Position and yaw are saved before reparenting so DisPlayerMoveAndAnimation can put the
        // player back. A player with no guest record is still moved, but its place is not saved.
        AmusementPlayer player = AmusementData.GetAmusementGuestById(m_Player.RoleAttr.RoleID);
        if (player != null) {
            player.m_fPosX = m_Player.transform.position.x;
            player.m_fPosY = m_Player.transform.position.y;
            player.m_fPosZ = m_Player.transform.position.z;
            player.m_fOrient = m_Player.transform.rotation.eulerAngles.y;
        }
        string movAnimationBoy = m_SceneItem.SceneBehaviour.GetBoyAnimation();
        string movAnimationGirl = m_SceneItem.SceneBehaviour.GetGirlAnimation();
        string coupleAnimationBoy = m_SceneItem.SceneBehaviour.GetBoyCoupleAnimation(relationType);
        string coupleAnimationGirl = m_SceneItem.SceneBehaviour.GetGirlCoupleAnimation(relationType);
        if (string.IsNullOrEmpty(coupleAnimationBoy)) {
            coupleAnimationBoy = movAnimationBoy;
        }
        if (string.IsNullOrEmpty(coupleAnimationGirl)) {
            coupleAnimationGirl = movAnimationGirl;
        }
        // Only the first other player on the item counts as the partner. If that ID has no
        // NewPlayer, the solo clip plays instead.
        List<uint> playerIds = AmusementData.GetOtherPlayerOnItem(m_SceneItem.ItemIndex, m_Player.RoleAttr.RoleID);
        if (playerIds.Count > 0) // 双人游戏道具
        {
            NewPlayer couplePlayer = AmusementData.GetAmusementPlayerById(playerIds[0]);
            if (couplePlayer != null) {
                string animation = m_Player.RoleAttr.IsBoy ? coupleAnimationBoy : coupleAnimationGirl;
                string coupleAnimation = couplePlayer.RoleAttr.IsBoy ? coupleAnimationBoy : coupleAnimationGirl;
                Command_PlayerAnimation cmd = new Command_PlayerAnimation(m_Player, animation, 0f, WrapMode.Loop);
                cmd.Execute();
                Command_PlayerAnimation cmdCouple = new Command_PlayerAnimation(couplePlayer, coupleAnimation, 0f, WrapMode.Loop);
                cmdCouple.Execute();
                // The effect plays only for the express-love behaviour, and only when a partner
                // was found.
                if(m_SceneItem.SceneBehaviour.BehaviourID == BehaviourID.PlayerExpressLoveOnDevice) {
                    PlayExpressLoveEffect(relationType);
                }
            }else {
                string animation = m_Player.RoleAttr.IsBoy ? movAnimationBoy : movAnimationGirl;
                Command_PlayerAnimation cmd = new Command_PlayerAnimation(m_Player, animation, 0f, WrapMode.Loop);
                cmd.Execute();
            }
        } 
        else //单人游戏道具
        {
            string animation = m_Player.RoleAttr.IsBoy ? movAnimationBoy : movAnimationGirl;
            Command_PlayerAnimation cmd = new Command_PlayerAnimation(m_Player, animation, 0f, WrapMode.Loop);
            cmd.Execute();
        }
        // The player is placed at the move-to transform's origin. Vector3.up is (0,1,0), so the
        // local rotation set here is 1 degree about Y.
        Transform moveToTran = m_SceneItem.SceneBehaviour.GetPlayerMoveToTrans();
        Command_SetParent cmdSetPlayerParent = new Command_SetParent(m_Player.transform, moveToTran);
        cmdSetPlayerParent.Execute();
        Command_SetLocalPosition cmdSetPlayerLocalPos = new Command_SetLocalPosition(m_Player.transform, Vector3.zero);
        cmdSetPlayerLocalPos.Execute();
        Command_SetLocalRotation cmdSetPlayerLocalRot = new Command_SetLocalRotation(m_Player.transform, Quaternion.Euler(Vector3.up));
        cmdSetPlayerLocalRot.Execute();
        // Only the main role moves the camera, so other players' rides leave the view alone.
        if (m_Player.IsMainRole) {
            MoveCamera();
        }
    }

    // 结束行为
    private void DisPlayerMoveAndAnimation() {
        AmusementPlayer player = AmusementData.GetAmusementGuestById(m_Player.RoleAttr.RoleID);
        if (player != null) {
            Command_StopPlayerAnimation cmdStopAni = new Command_StopPlayerAnimation(m_Player);
            cmdStopAni.Execute();
            Command_SetParent cmdSetPlayerParent = new Command_SetParent(m_Player.transform, null);
            cmdSetPlayerParent.Execute();
            Command_SetLocalPosition cmdSetPlayerLocalPos = new Command_SetLocalPosition(m_Player.transform, new Vector3(player.m_fPosX, player.m_fPosY, player.m_fPosZ));
            cmdSetPlayerLocalPos.Execute();
            Command_SetLocalRotation cmdSetPlayerLocalRot = new Command_SetLocalRotation(m_Player.transform, Quaternion.Euler(Vector3.up * player.m_fOrient));
            cmdSetPlayerLocalRot.Execute();
        }
        // The lookup excludes this player, so it finds whoever stays on the item after this player
        // leaves.
        List<uint> playerIds = AmusementData.GetOtherPlayerOnItem(m_SceneItem.ItemIndex, m_Player.RoleAttr.RoleID);
        if (playerIds.Count > 0) {
            NewPlayer couplePlayer = AmusementData.GetAmusementPlayerById(playerIds[0]);
            if (couplePlayer != null) {
                string movAnimationBoy = m_SceneItem.SceneBehaviour.GetBoyAnimation();
                string movAnimationGirl = m_SceneItem.SceneBehaviour.GetGirlAnimation();
                string coupleAnimation = couplePlayer.RoleAttr.IsBoy ? movAnimationBoy : movAnimationGirl;
                Command_PlayerAnimation cmdCouple = new Command_PlayerAnimation(couplePlayer, coupleAnimation, 0f, WrapMode.Loop);
                cmdCouple.Execute();
            }
        }
        if (m_Player.IsMainRole) {
            FreeCamera();
        }
    }

    /// <summary>
    /// Works like PlayerMoveAndAnimation but plays the player's solo clip once for the given
    /// duration, with no partner or effect, before attaching the player to the device.
    /// </summary>
    private void PlayerOneShotAnimationBehaviour(float duration) {
        AmusementPlayer player = AmusementData.GetAmusementGuestById(m_Player.RoleAttr.RoleID);
        if (player != null) {
            player.m_fPosX = m_Player.transform.position.x;
            player.m_fPosY = m_Player.transform.position.y;
            player.m_fPosZ = m_Player.transform.position.z;
            player.m_fOrient = m_Player.transform.rotation.eulerAngles.y;
        }
        string movAnimationBoy = m_SceneItem.SceneBehaviour.GetBoyAnimation();
        string movAnimationGirl = m_SceneItem.SceneBehaviour.GetGirlAnimation();
        string animation = m_Player.RoleAttr.IsBoy ? movAnimationBoy : movAnimationGirl;
        Command_PlayerAnimation cmd = new Command_PlayerAnimation(m_Player, animation, duration, WrapMode.Once);
        cmd.Execute();

        Transform moveToTran = m_SceneItem.SceneBehaviour.GetPlayerMoveToTrans();
        Command_SetParent cmdSetPlayerParent = new Command_SetParent(m_Player.transform, moveToTran);
        cmdSetPlayerParent.Execute();
        Command_SetLocalPosition cmdSetPlayerLocalPos = new Command_SetLocalPosition(m_Player.transform, Vector3.zero);
        cmdSetPlayerLocalPos.Execute();
        Command_SetLocalRotation cmdSetPlayerLocalRot = new Command_SetLocalRotation(m_Player.transform, Quaternion.Euler(Vector3.up));
        cmdSetPlayerLocalRot.Execute();
        if (m_Player.IsMainRole) {
            MoveCamera();
        }
    }

    /// <summary>
    /// Reverses PlayerOneShotAnimationBehaviour using the position and yaw saved in the guest
    /// record. Without a record, only the camera step runs, and only for the main role.
    /// </summary>
    private void DisPlayerOneShotAnimationBehaviour() {
        AmusementPlayer player = AmusementData.GetAmusementGuestById(m_Player.RoleAttr.RoleID);
        if (player != null) {        
            Command_StopPlayerAnimation cmdStopAni = new Command_StopPlayerAnimation(m_Player);
            cmdStopAni.Execute();
            Command_SetParent cmdSetPlayerParent = new Command_SetParent(m_Player.transform, null);
            cmdSetPlayerParent.Execute();
            Command_SetLocalPosition cmdSetPlayerLocalPos = new Command_SetLocalPosition(m_Player.transform, new Vector3(player.m_fPosX, player.m_fPosY, player.m_fPosZ));
            cmdSetPlayerLocalPos.Execute();
            Command_SetLocalRotation cmdSetPlayerLocalRot = new Command_SetLocalRotation(m_Player.transform, Quaternion.Euler(Vector3.up * player.m_fOrient));
            cmdSetPlayerLocalRot.Execute();
        }
        if (m_Player.IsMainRole) {
            FreeCamera();
        }
    }

    /// <summary>
    /// Sends HidePlayer to the player's own GameObject, then carries the player on the device's
    /// move-to transform at zero local position.
    /// </summary>
    private void PlayerFollowDevice() {
        m_Player.SendMessage("HidePlayer", SendMessageOptions.DontRequireReceiver);

        Transform moveToTran = m_SceneItem.SceneBehaviour.GetPlayerMoveToTrans();
        Command_SetParent cmdSetPlayerParent = new Command_SetParent(m_Player.transform, moveToTran);
        cmdSetPlayerParent.Execute();
        Command_SetLocalPosition cmdSetPlayerLocalPos = new Command_SetLocalPosition(m_Player.transform, Vector3.zero);
        cmdSetPlayerLocalPos.Execute();
        Command_SetLocalRotation cmdSetPlayerLocalRot = new Command_SetLocalRotation(m_Player.transform, Quaternion.Euler(Vector3.up));
        cmdSetPlayerLocalRot.Execute();
        if(m_Player.IsMainRole) {
            MoveCamera();
        }
    }

    /// <summary>
    /// Undoes PlayerFollowDevice. The player is shown again, placed at the origin of the dock
    /// transform, then detached. StopBehaviour calls this only for device 8, so dockTrans is set
    /// whenever the scene has an AmusementScene. The main role also frees the camera and sends
    /// RequestSyncMoveInfo once the new position is in place.
    /// </summary>
    private void DisPlayerFollowDevice() {
        m_Player.SendMessage("ShowPlayer", SendMessageOptions.DontRequireReceiver);

        AmusementScene sceneCtrl = CSceneBehaviour.Current.gameObject.GetComponent<AmusementScene>();
        if (sceneCtrl != null) {
            Transform dockTrans = null;
            if (m_SceneItem.DeviceID == 8) {
                dockTrans = sceneCtrl.GetUnderseaBoatDockTrans();
            }
            Command_SetParent cmdSetPlayerParent = new Command_SetParent(m_Player.transform, dockTrans);
            cmdSetPlayerParent.Execute();
            Command_SetLocalPosition cmdSetPlayerLocalPos = new Command_SetLocalPosition(m_Player.transform, Vector3.zero);
            cmdSetPlayerLocalPos.Execute();
            Command_SetLocalRotation cmdSetPlayerLocalRot = new Command_SetLocalRotation(m_Player.transform, Quaternion.Euler(Vector3.up));
            cmdSetPlayerLocalRot.Execute();
        }
        // Detaching runs whether or not the dock step ran, so the player leaves the device's
        // hierarchy either way.
        Command_SetParent cmdSetPlayerTeleportParent = new Command_SetParent(m_Player.transform, null);
        cmdSetPlayerTeleportParent.Execute();
        if (m_Player.IsMainRole) {
            FreeCamera();
            m_Player.SendMessage("RequestSyncMoveInfo", SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Picks the effect by relation type: 1 gives the express-love effect, 2 the show-love effect,
    /// and any other value plays nothing. Looping is turned off so the particle system plays a
    /// single cycle.
    /// </summary>
    private void PlayExpressLoveEffect(byte relationType) {
        ParticleSystem effect = null;
        if(relationType == 1) {
            effect = m_SceneItem.SceneBehaviour.GetExpressLoveEffect();
        }else if(relationType == 2) {
            effect = m_SceneItem.SceneBehaviour.GetShowLoveEffect();
        }
        if (effect != null) {
            effect.loop = false;
            effect.Play();
        }
    }

    /// <summary>
    /// Entry point for one-shot state animations. Like DoBehaviour, it replaces the stored player
    /// and item, then passes the state, relation type and finish callback to PlayerStateAnimation.
    /// </summary>
    private void DoState(SceneBehaviourParam param) {
        Clear();
        m_Player = param.m_Player;
        m_SceneItem = param.m_SceneItem;
        PlayerStateAnimation(param.m_PartnerType, param.m_ActionState, param.m_OnFinish, param.m_FinishData);
    }

    /// <summary>
    /// Plays a non-looping state clip on the player and on the first partner on the item. Couple
    /// clips are chosen by relation type and state, with the solo clips used when those are empty.
    /// Only this player's command gets the finish callback, so it fires once. Without an item or a
    /// partner, the callback runs at once with finishData, so the caller is not left waiting.
    /// </summary>
    private void PlayerStateAnimation(byte relationType, AmuseActionState state, SceneBehaviourParam.OnFinished finish, object finishData) {
        if(m_SceneItem != null) {
            string movAnimationBoy = m_SceneItem.SceneBehaviour.GetBoyAnimation();
            string movAnimationGirl = m_SceneItem.SceneBehaviour.GetGirlAnimation();
            string coupleAnimationBoy = m_SceneItem.SceneBehaviour.GetBoyCoupleAnimation(relationType, (byte)state);
            string coupleAnimationGirl = m_SceneItem.SceneBehaviour.GetGirlCoupleAnimation(relationType, (byte)state);
            if (string.IsNullOrEmpty(coupleAnimationBoy)) {
                coupleAnimationBoy = movAnimationBoy;
            }
            if (string.IsNullOrEmpty(coupleAnimationGirl)) {
                coupleAnimationGirl = movAnimationGirl;
            }
            List<uint> playerIds = AmusementData.GetOtherPlayerOnItem(m_SceneItem.ItemIndex, m_Player.RoleAttr.RoleID);
            if(playerIds.Count > 0) {
                NewPlayer couplePlayer = AmusementData.GetAmusementPlayerById(playerIds[0]);
                if(couplePlayer != null) {
                    string animation = m_Player.RoleAttr.IsBoy ? coupleAnimationBoy : coupleAnimationGirl;
                    string coupleAnimation = couplePlayer.RoleAttr.IsBoy ? coupleAnimationBoy : coupleAnimationGirl;
                    // Both current animations are stopped first so each player's state clip starts
                    // from a stopped state.
                    Command_StopPlayerAnimation cmdStopAni = new Command_StopPlayerAnimation(m_Player);
                    cmdStopAni.Execute();
                    Command_StopPlayerAnimation cmdCoupleStopAni = new Command_StopPlayerAnimation(couplePlayer);
                    cmdCoupleStopAni.Execute();
                    Command_PlayerStateAnimation cmd = new Command_PlayerStateAnimation(m_Player, animation, 0f, WrapMode.Once, finish, finishData);
                    cmd.Execute();
                    Command_PlayerStateAnimation cmdCouple = new Command_PlayerStateAnimation(couplePlayer, coupleAnimation, 0f, WrapMode.Once, null, null);
                    cmdCouple.Execute();
                    // The show-love effect plays for every state, whatever the relationType.
                    PlayExpressLoveEffect(2);
                    return;
                }
            }
            if(finish != null) {
                finish(finishData);
            }
        }else {
            if(finish != null) {
                finish(finishData);
            }
        }
    }

}

/*
 * Player style for the wedding-out scene in which the character can move. AddMovingScript gives
 * the player's object a capsule collider, a gravity rigidbody with rotation locked, a movement
 * motor and an animation move controller, plus a PlayerMoveController for SceneMove.WeddingOut on
 * the main role only; RemoveMovingScript destroys those same components. AddWalkAnimation
 * registers looping stand and walk clips chosen by gender under the AniMoveState names and plays
 * the one that matches the motor, while RemoveWalkAnimation stops playback and destroys both
 * clips.
 */
using UnityEngine;
public class PlayerWeddingOutStyle : PlayerStyle
{
    /// <summary>
    /// Always true, so AddWalkAnimation always adds the walk clip.
    /// </summary>
    public override bool CanMove { get { return true;} } 

    #region 初始化休闲动作
	public override void OnAwake()
	{
        // If the body isn't built yet, nothing is set up here.
        if (OwnerPlayer.BodyCreated)
        {
            OnBodyCreated();
        }
	}
	#endregion
	
	#region 添加移动脚本
	public override void AddMovingScript()
	{
        GameObject obj = OwnerPlayer.gameObject;
        CapsuleCollider col = obj.AddComponent<CapsuleCollider>();
        // Upright capsule (direction 1 is the Y axis), 1.8 tall and centred at 0.87, so it spans
        // about y -0.03 to 1.77.
        col.center = new Vector3(0, 0.87f, 0);
        col.radius = 0.2f;
        col.height = 1.8f;
        col.direction = 1;

        Rigidbody rigTemp = obj.AddComponent<Rigidbody>();
        rigTemp.useGravity = true;
        // Locked rotation keeps physics from tipping the character over.
        rigTemp.constraints = RigidbodyConstraints.FreezeRotation;

        // The motor stored here is the one AddWalkAnimation reads for walk speed and moving state.
        OwnerPlayer.MovementMotor = obj.AddComponent<PlayerMovementMotor>();
        obj.AddComponent<AnimationMoveController>();

        // Only the player's own role gets the input-driven controller, tagged with the wedding-out
        // scene.
        if (OwnerPlayer.IsMainRole)
        {
            PlayerMoveController playerMoveTemp = obj.AddComponent<PlayerMoveController>();
            if (playerMoveTemp != null)
            {
                playerMoveTemp.m_SceneId = SceneMove.WeddingOut;
            }
        }
	}
    #endregion

    #region 删除移动脚本
	public override void RemoveMovingScript()
	{
        GameObject obj = OwnerPlayer.gameObject;
        if (obj != null )
        {
            AnimationMoveController aniMoveTemp = obj.GetComponent<AnimationMoveController>();
            if (aniMoveTemp != null)
            {
                GameObject.Destroy(aniMoveTemp);
            }

            PlayerMovementMotor movementMotorTemp = obj.GetComponent<PlayerMovementMotor>();
            if (movementMotorTemp != null)
            {
                GameObject.Destroy(movementMotorTemp);
            }

            Rigidbody rigTemp = obj.GetComponent<Rigidbody>();
            if (rigTemp != null)
            {
                GameObject.Destroy(rigTemp);
            }

            CapsuleCollider col = obj.GetComponent<CapsuleCollider>();
            if (col != null)
            {
                GameObject.Destroy(col);
            }

            // The controller is looked up only for the main role, mirroring AddMovingScript.
            if (OwnerPlayer.IsMainRole)
            {
                PlayerMoveController playerMoveTemp = obj.GetComponent<PlayerMoveController>();
                if (playerMoveTemp != null)
                {
                    GameObject.Destroy(playerMoveTemp);
                }
            }
        }
	}
    #endregion

    #region 走路动作添加
    public override void AddWalkAnimation()
    {
        // Without the wedding animations loaded, no clips are added or played.
        if (AnimationLoader.WeddingAniExist)
        {
            if (OwnerPlayer.RoleAttr.IsBoy)
            {
                OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.StandRoomBoy_A), AniMoveState.Stand.ToString());
                if (CanMove)
                {
                    OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.WalkBoy), AniMoveState.Move.ToString());
                    OwnerAni[AniMoveState.Move.ToString()].wrapMode = WrapMode.Loop;
                    OwnerAni[AniMoveState.Move.ToString()].layer = 1;
                    OwnerAni[AniMoveState.Move.ToString()].weight = 1;
                    // Walk playback speed follows the motor's m_WalkingSpeed, or 1 without a
                    // motor, so calling this after AddMovingScript keeps steps in time with
                    // movement.
                    OwnerAni[AniMoveState.Move.ToString()].speed = OwnerPlayer.GetComponent<PlayerMovementMotor>() == null ? 1 : OwnerPlayer.GetComponent<PlayerMovementMotor>().m_WalkingSpeed;
                }
            }
            else
            {
                OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.StandRoomGirl_A), AniMoveState.Stand.ToString());
                if (CanMove)
                {
                    OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.WalkGirl), AniMoveState.Move.ToString());
                    OwnerAni[AniMoveState.Move.ToString()].wrapMode = WrapMode.Loop;
                    OwnerAni[AniMoveState.Move.ToString()].layer = 1;
                    OwnerAni[AniMoveState.Move.ToString()].weight = 1;
                    OwnerAni[AniMoveState.Move.ToString()].speed = OwnerPlayer.GetComponent<PlayerMovementMotor>() == null ? 1 : OwnerPlayer.GetComponent<PlayerMovementMotor>().m_WalkingSpeed;
                }
            }

            // Stand and Move share layer 1 at full weight and both loop.
            OwnerAni[AniMoveState.Stand.ToString()].wrapMode = WrapMode.Loop;
            OwnerAni[AniMoveState.Stand.ToString()].layer = 1;
            OwnerAni[AniMoveState.Stand.ToString()].weight = 1;

            // Resumes walking if the motor is already moving; otherwise plays Stand.
            AniMoveState aniState = (OwnerPlayer.MovementMotor != null &&
                                      OwnerPlayer.MovementMotor.IsMoving) ?
                                     AniMoveState.Move : AniMoveState.Stand;

            PlayMoveAnimation(aniState);
        }
    }
    #endregion

    #region 删除走路的动作 AniMoveState.Stand.ToString() 播放的是大厅动画
    public override void RemoveWalkAnimation()
    {
        if (OwnerAni != null)
        {
            OwnerAni.Stop();
            // Both clips are removed by their state names, so a later AddWalkAnimation registers
            // them afresh.
            DestroyClip(OwnerAni, AniMoveState.Stand.ToString());
            DestroyClip(OwnerAni, AniMoveState.Move.ToString());
        }
    }
    #endregion
}

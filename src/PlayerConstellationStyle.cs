/*
 * Player style that shows no chat bubble and, when world animations are loaded, swaps the stand
 * clip for a looping world stand clip chosen by gender, then removes it again on request.
 */
using UnityEngine;

//星座：心梦
//增加了走路动画
//其余和player相同
public class PlayerConstellationStyle : PlayerStyle
{
    public override bool NeedChatBubble
    {
        get
        {
            return false;
        }
    }

    public override void OnAwake()
    {
        // If the body is not built yet, OnBodyCreated is not run here.
        if (OwnerPlayer.BodyCreated)
        {
            OnBodyCreated();
        }
    }

    public override void OnBodyCreated()
    {
        base.OnBodyCreated();
    }

    public override void AddWalkAnimation()
    {
        if (AnimationLoader.WorldAniExist)
        {
            if (OwnerPlayer.RoleAttr.IsBoy)
            {
                OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.StandWorldBoy), AniMoveState.Stand.ToString());
            }
            else
            {
                OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.StandWorldGirl), AniMoveState.Stand.ToString());
            }
            // Layer 1 with full weight lets the looping stand clip play as the base pose that
            // CrossFade blends into.
            OwnerAni[AniMoveState.Stand.ToString()].wrapMode = WrapMode.Loop;
            OwnerAni[AniMoveState.Stand.ToString()].layer = 1;
            OwnerAni[AniMoveState.Stand.ToString()].weight = 1f;

            OwnerAni.CrossFade(AniMoveState.Stand.ToString());
        }
    }

    public override void RemoveWalkAnimation()
    {
        if (OwnerAni != null)
        {
            OwnerAni.Stop();
            // Stops all playback first so the Stand clip is not playing when it is destroyed.
            DestroyClip(OwnerAni, AniMoveState.Stand.ToString());
        }
    }
}

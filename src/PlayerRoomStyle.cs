/*
 * Drives a player's idle animations in the room scene. When the body exists it registers a
 * greeting clip and three stand variants, chosen by gender and swapped for exclusive versions if
 * the player's VIP level grants that privilege. A looping Stand clip from AddWalkAnimation carries
 * the base pose. Update counts time and plays one variant at random every ten seconds. BeRemoved
 * and RemoveWalkAnimation destroy those clips, and RefreshVIPAnimation tears them down and builds
 * them again when VIP state changes.
 */
using System;
using UnityEngine;

public class PlayerRoomStyle : PlayerStyle
{
   
    /// <summary>
    /// Seconds since the last random stand variant; Update fires at 10 and keeps the remainder.
    /// </summary>
    private float m_Interval = 0.0f;

    /// <summary>
    /// Names under which the greeting and variant clips are registered on OwnerAni; BeRemoved
    /// destroys them by the same names.
    /// </summary>
    private string Hello
    {
        get { return "Hello"; }
    }

    private string Stand_B
    {
        get { return "Stand_b"; }
    }

    private string Stand_C
    {
        get { return "Stand_c"; }
    }

    private string Stand_D
    {
        get { return "Stand_d"; }
    }

    public override PlayerStyleType StyleType
    {
        get { return PlayerStyleType.Room; }
    }


    public override void OnAwake()
    {
        // Sets up at once if the body already exists when this style is attached.
        if (OwnerPlayer.BodyCreated)
        {
            OnBodyCreated();
        }
    }

    public override void AddWalkAnimation()
    {
        if (AnimationLoader.RoomAniExist)
        {
            if (OwnerPlayer.RoleAttr.IsBoy)
            {
                OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.StandRoomBoy_A), AniMoveState.Stand.ToString());
            }
            else
            {
                OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.StandRoomGirl_A), AniMoveState.Stand.ToString());
            }

            // Looping at full weight on the idle-walk layer, this clip is the base pose that the
            // variants blend over.
            OwnerAni[AniMoveState.Stand.ToString()].wrapMode = WrapMode.Loop;
            OwnerAni[AniMoveState.Stand.ToString()].layer = (int)AniLayer.IdleWalkLayer;
            OwnerAni[AniMoveState.Stand.ToString()].weight = 1.0f;
            OwnerAni.CrossFadeQueued(AniMoveState.Stand.ToString());
        }
    }

    public override void RemoveWalkAnimation()
    {
        if (OwnerAni != null)
        {
            OwnerAni.Stop();
            DestroyClip(OwnerAni, AniMoveState.Stand.ToString());
        }
    }

    void Update()
    {
        if (OwnerPlayer.BodyCreated)
        {
            m_Interval += Time.deltaTime;
            if (m_Interval >= 10.0f)
            {
                // Subtracting instead of resetting keeps overshoot: at 10.03 seconds the next
                // count starts at 0.03.
                m_Interval -= 10.0f;

                RandomStandAni();
            }
        }
    }

    public override void OnBodyCreated()
    {
        base.OnBodyCreated();

        // The integer overload gives 0 to 79999, so the start is 0 to 7.9999 seconds and the first
        // variant plays 2.0001 to 10 seconds after creation, so players created together do not
        // switch in step.
        m_Interval = UnityEngine.Random.Range(0, 8 * 10000) / 10000.0f;
        
        InitAnimation();
    }

    private void InitAnimation()
    {
        if (AnimationLoader.RoomAniExist)
        {
            // The exclusive clips need both IsVIP and a privilege record for the level with
            // m_bExclusiveRoomAction set; a missing record falls back to the normal clips.
            bool bShowVIPRoom = false;
            if (OwnerPlayer.RoleAttr.IsVIP)
            {
                var oVIPLevelData = VIPData.Instance.GetVIPPrivilegeInfoByLevel(OwnerPlayer.RoleAttr.VIPLevel);
                if (oVIPLevelData != null && oVIPLevelData.m_bExclusiveRoomAction == true)
                {
                    bShowVIPRoom = true;
                }
            }

            //第一，首先加载一个打招呼动画。
            if (OwnerPlayer.RoleAttr.IsBoy)
            {
                OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.HelloBoy), Hello);
                //随机度日动画
                if (bShowVIPRoom)
                {
                    OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.VIP_STAND_BOY_01), Stand_B);
                    OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.VIP_STAND_BOY_02), Stand_C);
                    OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.VIP_STAND_BOY_03), Stand_D);
                }
                else
                {
                    OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.StandRoomBoy_B), Stand_B);
                    OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.StandRoomBoy_C), Stand_C);
                    OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.StandRoomBoy_D), Stand_D);
                }
            }
            else
            {
                OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.HelloGirl), Hello);
                if (bShowVIPRoom)
                {
                    OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.VIP_STAND_GIRL_01), Stand_B);
                    OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.VIP_STAND_GIRL_02), Stand_C);
                    OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.VIP_STAND_GIRL_03), Stand_D);
                }
                else
                {
                    OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.StandRoomGirl_B), Stand_B);
                    OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.StandRoomGirl_C), Stand_C);
                    OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.StandRoomGirl_D), Stand_D);
                }
            }
            OwnerAni[Hello].wrapMode = WrapMode.Once;
            OwnerAni[Hello].layer = (int)AniLayer.ActionLayer;
            OwnerAni[Stand_B].wrapMode = WrapMode.Once;
            OwnerAni[Stand_B].layer = (int)AniLayer.IdleLayer;
            // The variants start at weight 0 and play once, so they show only when RandomStandAni
            // fades one in.
            OwnerAni[Stand_B].weight = 0.0f;
            OwnerAni[Stand_C].wrapMode = WrapMode.Once;
            OwnerAni[Stand_C].layer = (int)AniLayer.IdleLayer;
            OwnerAni[Stand_C].weight = 0.0f;
            OwnerAni[Stand_D].wrapMode = WrapMode.Once;
            OwnerAni[Stand_D].layer = (int)AniLayer.IdleLayer;
            OwnerAni[Stand_D].weight = 0.0f;
            
            //播放打招呼动画.
            if (!OwnerPlayer.IsMainRole)
            {
                OwnerAni.CrossFadeQueued(Hello);
            }
            
        }
    }

    private void RandomStandAni()
    {
        // The integer overload excludes 3, so each of the three variants has the same chance.
        int iRandom = UnityEngine.Random.Range(0, 3);

        if (iRandom == 0)
        {
            if (OwnerAni[Stand_B] != null)
            {
                // CrossFade fades out other clips on this variant's layer; the Blend below moves
                // the looping Stand clip toward weight 1.
                OwnerAni.CrossFade(Stand_B);
            }
            if (OwnerAni[AniMoveState.Stand.ToString()] != null)
            {
                OwnerAni.Blend(AniMoveState.Stand.ToString(), 1);
            }
        }
        else if (iRandom == 1)
        {
            if (OwnerAni[Stand_C] != null)
            {
                OwnerAni.CrossFade(Stand_C);
            }
            if (OwnerAni[AniMoveState.Stand.ToString()] != null)
            {
                OwnerAni.Blend(AniMoveState.Stand.ToString(), 1);
            }
        }
        else
        {
            if (OwnerAni[Stand_D] != null)
            {
                OwnerAni.CrossFade(Stand_D);
            }
            if (OwnerAni[AniMoveState.Stand.ToString()] != null)
            {
                OwnerAni.Blend(AniMoveState.Stand.ToString(), 1);
            }
        }
    }

    /// <summary>
    /// Stand is not destroyed here; RemoveWalkAnimation does that.
    /// </summary>
    public override void BeRemoved()
    {
        base.BeRemoved();
        if (OwnerAni != null)
        {
            OwnerAni.Stop();
            DestroyClip(OwnerAni, Hello);
            DestroyClip(OwnerAni, Stand_B);
            DestroyClip(OwnerAni, Stand_C);
            DestroyClip(OwnerAni, Stand_D);
        }
    }

    public override void RefreshVIPAnimation()
    {
        if (AnimationLoader.RoomAniExist)
        {
            // Removing first frees the clip names, so InitAnimation and AddWalkAnimation add fresh
            // clips in their place.
            BeRemoved();
        }
        InitAnimation();      
        AddWalkAnimation();
        base.RefreshVIPAnimation();   
    }
}

/*
 * Sets up and drives a player's world-style animations: a looping stand clip on layer 1 and two
 * one-shot dress clips on layer 2. All are added to OwnerAni only when AnimationLoader reports
 * that world animations exist. OnAwake runs OnBodyCreated at once if the body already exists, and
 * OnDressUp plays the behind variant for wing and hip items. RemoveWalkAnimation and BeRemoved
 * stop playback and destroy clips under the same names they were added with.
 */
using UnityEngine;

public class PlayerWorldStyle : PlayerStyle
{
    /// <summary>
    /// Clip name used as the key in OwnerAni; AddClip, CrossFade and DestroyClip must all use the
    /// same string.
    /// </summary>
    private string Dress
    {
        get { return "Dress"; }
    }

    private string DressBehind
    {
        get { return "DressBehind"; }
    }
        
    public override PlayerStyleType StyleType
    {
        get { return PlayerStyleType.World; }
    }

    public override bool NeedChatBubble
    {
        get { return false; }
    }

	public override void OnAwake()
	{
		if (OwnerPlayer.BodyCreated)
		{
			OnBodyCreated();
		}
	}

	/// <summary>
	/// Boy and girl get different clips under the same Stand key, which loops on layer 1 at full
	/// weight and is then faded in.
	/// </summary>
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

			// Indexing by name works only after the AddClip above, which is why these lines sit
			// inside the same check.
			OwnerAni[AniMoveState.Stand.ToString()].wrapMode = WrapMode.Loop;
			OwnerAni[AniMoveState.Stand.ToString()].layer = 1;
			OwnerAni[AniMoveState.Stand.ToString()].weight = 1.0f;
			OwnerAni.CrossFade(AniMoveState.Stand.ToString());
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

    public override void OnBodyCreated()
    {
        base.OnBodyCreated();

	    if (AnimationLoader.WorldAniExist)
	    {
		    if (OwnerPlayer.RoleAttr.IsBoy)
		    {
			    OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.DressBoy), Dress);
			    OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.DressBehind), DressBehind);
		    }
		    else
		    {
			    OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.DressGirl), Dress);
			    OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.DressBehind), DressBehind);
		    }


		    // Layer 2 sits above the stand layer, and the clip starts at weight 0 until a
		    // CrossFade plays it.
		    OwnerAni[Dress].wrapMode = WrapMode.Once;
		    OwnerAni[Dress].layer = 2;
		    OwnerAni[Dress].weight = 0.0f;

		    OwnerAni[DressBehind].wrapMode = WrapMode.Once;
		    OwnerAni[DressBehind].layer = 2;
		    OwnerAni[Dress].weight = 0.0f;
	    }
    }

    private void OnDressUp(ItemCloth_Type type)
    {
        if (OwnerPlayer.BodyCreated)
        {
            // Wing and hip items use the behind clip; every other type uses the front dress clip.
            if (type == ItemCloth_Type.ItemCloth_Type_Wing || type == ItemCloth_Type.ItemCloth_Type_Hip)
            {
                OwnerAni.CrossFade(DressBehind);
            }
            else
            {
                OwnerAni.CrossFade(Dress);
            }
        }
        else
        {
            Debug.LogWarning("Player has not been created. Waiting...");
        }
    }

    public override void ReAwake()
    {
        // Fades back to stand only if that clip exists, since AddWalkAnimation skips adding it
        // when world animations are absent.
        if (OwnerPlayer.BodyCreated && OwnerAni.GetClip(AniMoveState.Stand.ToString()) != null)
        {
            OwnerAni.CrossFade(AniMoveState.Stand.ToString());
        }
    }

    public override void BeRemoved()
    {
        base.BeRemoved();

        if (OwnerAni != null)
        {
            OwnerAni.Stop();

            DestroyClip(OwnerAni, Dress);
            DestroyClip(OwnerAni, DressBehind);
        }
    }
}

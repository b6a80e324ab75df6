using UnityEngine;

/// <summary>
/// How a player looks and moves in the current scene (world, room, stage, wedding, studio...). It
/// sits on the player object beside NewPlayer; the player calls OnAwake when the style is put on,
/// OnBodyCreated once the avatar exists, and the remove calls when the style is taken off.
/// </summary>
public class PlayerStyle : MonoBehaviour
{
    private NewPlayer m_OwnerPlayer = null;

    public NewPlayer OwnerPlayer
    {
        get
        {
            if (m_OwnerPlayer == null)
            {
                m_OwnerPlayer = gameObject.GetComponent<NewPlayer>();
            }
            return m_OwnerPlayer;
        }
    }

    /// <summary>
    /// The avatar's Animation; null until the body is created.
    /// </summary>
    public Animation OwnerAni
    {
        get
        {
            if (OwnerPlayer != null && OwnerPlayer.RoleBody != null)
            {
                return OwnerPlayer.RoleBody.GetComponent<Animation>();
            }
            return null;
        }
    }

    public virtual PlayerStyleType StyleType
    {
        get { return PlayerStyleType.None; }
    }

    /// <summary>
    /// None lets the player's own move type stand; a style that forces walking says Walk.
    /// </summary>
    public virtual PlayerMoveType StyleMoveType
    {
        get { return PlayerMoveType.None; }
    }

    public virtual bool NeedChatBubble
    {
        get { return true; }
    }

    public virtual bool CanMove
    {
        get { return false; }
    }

    public virtual void OnAwake()
    {
        if (OwnerPlayer.BodyCreated)
        {
            OnBodyCreated();
        }
    }

    public virtual void OnBodyCreated()
    {
        AddWalkAnimation();
    }

    public virtual void ReAwake()
    {
    }

    public virtual void BeRemoved()
    {
    }

    public virtual void AddWalkAnimation()
    {
    }

    public virtual void RemoveWalkAnimation()
    {
    }

    public virtual void AddMovingScript()
    {
    }

    public virtual void RemoveMovingScript()
    {
    }

    public virtual void RefreshVIPAnimation()
    {
    }

    /// <summary>
    /// The move type changed (walk or fly): the walk clips are set up again.
    /// </summary>
    public virtual void ChangeMoveAnimation()
    {
        if (OwnerPlayer.BodyCreated)
        {
            RemoveWalkAnimation();
            AddWalkAnimation();
        }
    }

    /// <summary>
    /// A cloth being tried on can change how the player moves (wings fly), so the walk clips follow it.
    /// </summary>
    public virtual void ChangeMoveAnimation(ushort itemType, ItemCloth_Type partType)
    {
        ChangeMoveAnimation();
    }

    public void PlayMoveAnimation(AniMoveState state)
    {
        Animation ani = OwnerAni;
        if (ani != null && ani.GetClip(state.ToString()) != null)
        {
            ani.CrossFade(state.ToString());
        }
    }

    protected void DestroyClip(Animation ani, string clipName)
    {
        if (ani != null && !string.IsNullOrEmpty(clipName) && ani.GetClip(clipName) != null)
        {
            ani.RemoveClip(clipName);
        }
    }
}

using UnityEngine;

/// <summary>
/// Style of a dancer on the match stage. Dance clips play at the song's BPM over DefaultBpm.
/// </summary>
public class PlayerStageStyle : PlayerStyle
{
    public static float DefaultBpm
    {
        get { return 120f; }
    }

    public override PlayerStyleType StyleType
    {
        get { return PlayerStyleType.Stage; }
    }

    public override bool NeedChatBubble
    {
        get { return false; }
    }

    public override void OnBodyCreated()
    {
        base.OnBodyCreated();
        OwnerPlayer.AttachDefaultEffectForStage();
    }

    /// <summary>
    /// The match is over; there are no win or lose clips here, so the dancer stands.
    /// </summary>
    private void OnEndAction(bool bIsWinner)
    {
        PlayMoveAnimation(AniMoveState.Stand);
    }

    private void OnEndShowTime()
    {
        PlayMoveAnimation(AniMoveState.Stand);
    }

    public override void BeRemoved()
    {
        if (OwnerAni != null)
        {
            OwnerAni.Stop();
        }
        OwnerPlayer.DettachDefaultEffectForStage();
    }
}

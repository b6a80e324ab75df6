using UnityEngine;

/// <summary>
/// The shape part of a rhythm ball; a held ball stretches its line to the hold width.
/// </summary>
public class RhythmBallBase : MonoBehaviour
{
    public virtual void OnChangeBallWidth(float fBallWidth)
    {
    }
}

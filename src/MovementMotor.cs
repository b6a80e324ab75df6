/*
 * Base motor that holds the direction, target and facing vectors shared with controllers and
 * declares the auto-move interface. On its own it never reports moving, and its auto-move methods
 * do nothing.
 */
using UnityEngine;

/// <summary>
/// 移动马达，计算移动的moveDirection。
/// </summary>
public class MovementMotor : MonoBehaviour
{
    #region delegation
    public delegate void OnFinished();
    #endregion

    #region interface
    [HideInInspector]
    public Vector3 movementDirection;

    [HideInInspector]
    public Vector3 movementTarget;

    [HideInInspector]
    public Vector3 facingDirection;

    public OnFinished onFinished;
    #endregion

    #region property
    public virtual bool IsMoving
    {
        get
        {
            return false;
        }
    }
    #endregion

    #region interface
    public virtual void AutoMove(Vector3 target, float dis, OnFinished finish)
    {
    }

    public virtual void StopAutoMove()
    {
    }
    #endregion
}

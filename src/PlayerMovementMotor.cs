/*
 * Rigidbody-driven motor. FixedUpdate accelerates the body toward the wanted direction times
 * walking speed and turns it about the vertical axis toward the facing or moving direction. The
 * wanted direction is movementDirection, set by a controller. While auto-moving it instead comes
 * from Update, which steers toward the target set by AutoMove until within the given distance and
 * then runs the finish callback once. StopAutoMove cancels auto-move without calling that
 * callback.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]

public class PlayerMovementMotor: MovementMotor
{
    #region motion system
    /// <summary>
    /// 是否自动移动
    /// </summary>
    public bool m_AutoMove = false;

    /// <summary>
    /// 移动速度
    /// </summary>
    public float m_WalkingSpeed = 1.5f;

    /// <summary>
    /// 速度灵敏度
    /// </summary>
    public float m_WalkingSnappyness = 50;

    /// <summary>
    /// 转动平滑度
    /// </summary>
    public float m_TurningSmoothing = 0.25f;
    #endregion

    #region property
    private Vector3 m_DeltaVelocity = Vector3.zero;
    private Vector3 m_TargetPos = Vector3.zero;
    private Vector3 m_AutoMoveDir = Vector3.zero;
    private float m_Distance;

    public override bool IsMoving
    { 
        get 
        { 
            // Reports moving while the last computed velocity gap is longer than 0.01 units per
            // second.
            return m_DeltaVelocity.sqrMagnitude > 0.0001f; 
        } 
    }
    #endregion

    #region mono-behaviours
    void Awake()
    {
        // Turns off collisions between objects on layer 0.
        Physics.IgnoreLayerCollision(0, 0);
    }

    void Update()
    {
        //自动移动自动物体移动方向自动运算
        if (m_AutoMove)
        {
            Vector3 pos = m_TargetPos;
            // The target is flattened to the body's own height, so only horizontal distance
            // counts.
            pos.y = transform.position.y;
            m_AutoMoveDir = pos - transform.position;
            float distance = m_AutoMoveDir.magnitude;


            //计算可以移动的距离，是否继续自动移动，更改iMoveDirection 方向
            if (distance > m_Distance)
            {
                m_AutoMoveDir = m_AutoMoveDir / distance;
            }
            else//自动移动结束
            {
                m_AutoMove = false;
                m_AutoMoveDir = Vector3.zero;
                //将当前任务执行结果设置成功
                if (onFinished != null)
                {
                    onFinished();
                }
            }
        }
    }

    void FixedUpdate()
    {
        Vector3 moveDirection = Vector3.zero;

        if (m_AutoMove)
        {
            moveDirection = m_AutoMoveDir;
            // Copying the steering direction into movementDirection lets other readers of the
            // motor see it.
            movementDirection = m_AutoMoveDir;
        }
        else
        {
            moveDirection = movementDirection;
        }

        m_DeltaVelocity = moveDirection * m_WalkingSpeed - rigidbody.velocity;

        if (rigidbody.useGravity)
        {
            // With gravity on, vertical velocity is left to the physics engine.
            m_DeltaVelocity.y = 0;
        }

		// m_WalkingSnappyness即为加速度
		// 可以结合进度速度v，目标速度v0，所需时间n帧求得 --- m_WalkingSnappyness = a = (v0 - v) / (n * Time.fixedDeltaTime)
        rigidbody.AddForce(m_DeltaVelocity * m_WalkingSnappyness, ForceMode.Acceleration);

        Vector3 tFacingDir = facingDirection;

        // When no facing direction is set, the move direction is used; with neither, rotation
        // stops.
        if (tFacingDir == Vector3.zero)
        {
            tFacingDir = moveDirection;
        }

        if (tFacingDir == Vector3.zero)
        {
            rigidbody.angularVelocity = Vector3.zero;
        }
        else
        {
            float tRotateAngle = AngleAroundAxis(transform.forward, tFacingDir, Vector3.up);
            // The signed angle in degrees is scaled by the smoothing value and used as angular
            // velocity. Example: 90 degrees off with 0.25 gives 22.5.
            rigidbody.angularVelocity = (Vector3.up * tRotateAngle) * m_TurningSmoothing;
        }
    }

    float AngleAroundAxis(Vector3 dirA, Vector3 dirB, Vector3 axis)
    {
        // Both vectors are flattened onto the plane perpendicular to the axis. The sign of their
        // cross product along the axis then turns the unsigned angle into a signed one.
        dirA = dirA - Vector3.Project(dirA, axis);
        dirB = dirB - Vector3.Project(dirB, axis);

        float angle = Vector3.Angle(dirA, dirB);
		return angle * (Vector3.Dot(axis, Vector3.Cross(dirA, dirB)) < 0 ? -1 : 1);
    }
    #endregion

    #region interface
    /// <summary>
    /// 配置AI移动
    /// </summary>
    /// <param name="target">Target.</param>
    public override void AutoMove(Vector3 target, float dis, OnFinished finish)
    {
        m_AutoMove = true;
        m_TargetPos = target;
        m_Distance = dis;
        // Setting this replaces any earlier callback.
        onFinished = finish;
    }

    /// <summary>
    /// 外部调用停止移动
    /// </summary>
    public override void StopAutoMove()
    {
        m_AutoMove = false;
        m_TargetPos = Vector3.zero;
        m_Distance = 0f;
        onFinished = null;
    }
    #endregion
}

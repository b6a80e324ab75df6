/*
 * Switches the character between moving and standing animations by polling a movement motor each
 * frame. It calls the style component only when the motor's moving state flips, so a clip is not
 * restarted every frame. Start swaps in the motor and style from a NewPlayer component on the same
 * object when one is present.
 */
using UnityEngine;

public class AnimationMoveController : MonoBehaviour
{
    [SerializeField]
    private Animation m_PlayerAnimation;

    [SerializeField]
    private MovementMotor m_PlayerMotor;
    private PlayerStyle m_PlayerStyle;

    private AniMoveState m_CurAniState;

    /// <summary>
    /// 人物控制
    /// </summary>
    void Start()
    {
        NewPlayer temp = base.gameObject.GetComponent<NewPlayer>();
        if (temp != null)
        {
            m_PlayerMotor = temp.MovementMotor;
            m_PlayerStyle = temp.RoleStyle;
        }
    }

    /// <summary>
    /// 改变动画状态
    /// </summary>
    void Update()
    {

        if (m_PlayerMotor != null && m_PlayerMotor.IsMoving)
        {
            if (m_CurAniState == AniMoveState.Stand)
            {

                if (m_PlayerStyle != null)
                {
                    m_PlayerStyle.PlayMoveAnimation(AniMoveState.Move);
                }

                // The state advances even when no style component exists, so the switch is not
                // retried on later frames.
                m_CurAniState = AniMoveState.Move;
            }
        }
        else
        {
            if (m_CurAniState == AniMoveState.Move)
            {

                if (m_PlayerStyle != null)
                {
                    m_PlayerStyle.PlayMoveAnimation(AniMoveState.Stand);
                }

                m_CurAniState = AniMoveState.Stand;
            }
        }
    }
}

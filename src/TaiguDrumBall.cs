/*
 * Tags a drum ball with a ball type set in the inspector, plus a key-ball flag and a round index
 * that can be set at runtime.
 */
using UnityEngine;

public class TaiguDrumBall : MonoBehaviour
{

    [SerializeField]
    private TaiguBallType m_BallType;
    public TaiguBallType BallType { get { return m_BallType; } }

    private bool mKeyBall;
    public bool IsKeyBall { get { return mKeyBall; } set { mKeyBall = value; } }

    private int mRoundIndex;
    public int RoundIndex { get { return mRoundIndex; } set { mRoundIndex = value; } }
}

/*
 * Reads the joystick each frame and rotates its 2D offset into a world direction based on the
 * camera's yaw. That direction goes to the player motor unless the motor is auto-moving. Changes
 * in the direction are sent to the server as move messages, at most once per 0.3 seconds of
 * accumulated change. The camera is smoothly pulled toward the player plus an offset. Awake fills
 * in unset references from the same object, the joystick singleton and the current scene's camera.
 */
using UnityEngine;

public class PlayerMoveController : MonoBehaviour
{
    #region field
    [SerializeField]
    private PlayerMovementMotor m_MovementMotor;

    [SerializeField]
    private JoystickControl m_JoystickLeft;

    [SerializeField]
    private Transform m_PlayerTran;

    [SerializeField]
    private Transform m_MainCameraTran;

    public float m_CameraSmoothing = 0.01f;
    public Vector3 m_CameraOffset = new Vector3(0, 1f, 0);
    public SceneMove m_SceneId = SceneMove.None;

    private Vector3 m_CameraVelocity = Vector3.zero;
    private Vector3 m_MoveDirection = Vector3.zero;

    /// <summary>
    /// Only the camera's yaw is used, so camera pitch never tilts movement up or down.
    /// </summary>
    private Quaternion m_ScreenMovementSpace;
    private Vector3 m_ScreenMovementForward;
    private Vector3 m_ScreenMovementRight;

    private float m_MoveSendMsgTime = 0f;
    private Transform m_MeTran = null;
    #endregion

    #region mono-behaviours
   void Awake()
    {
        m_MeTran = transform;

        if (m_MovementMotor == null)
        {
            m_MovementMotor = base.gameObject.GetComponent<PlayerMovementMotor>();
        }

        if (m_JoystickLeft == null)
        {
            m_JoystickLeft = JoystickControl.Singletion;
        }

        if (m_MainCameraTran == null)
        {
            m_MainCameraTran = CSceneBehaviour.Current.CameraControl.transform;
        }

        if (m_PlayerTran == null)
        {
            m_PlayerTran = base.transform;
        }

        m_MovementMotor.movementDirection = Vector2.zero;
        m_MovementMotor.facingDirection = Vector2.zero;
    }

    void Start()
    {
        m_ScreenMovementSpace = Quaternion.Euler(0, m_MainCameraTran.eulerAngles.y, 0);
        m_ScreenMovementForward = m_ScreenMovementSpace * Vector3.forward;
        m_ScreenMovementRight = m_ScreenMovementSpace * Vector3.right;

        //开始时间控制不发包发包包超时
        if (m_SceneId == SceneMove.Amusement && AmusementData.m_RoomType == 2 && AmusementData.m_ConstellationFirstEnter)
        {
            
        }
        else
        {
            // The initial position report is skipped only on the first entry into an amusement
            // scene whose room type is 2.
            SendMoveMsg(m_MovementMotor.movementDirection, m_MeTran.position, m_MeTran.rotation.eulerAngles.y);
        }
    }

    void Update()
    {  
        if (m_MovementMotor != null && m_MainCameraTran != null)
        {
            m_ScreenMovementSpace = Quaternion.Euler(0, m_MainCameraTran.eulerAngles.y, 0);
            m_ScreenMovementForward = m_ScreenMovementSpace * Vector3.forward;
            m_ScreenMovementRight = m_ScreenMovementSpace * Vector3.right;

            // With no joystick, or while auto-moving, the singleton is fetched again, which picks
            // up a joystick created later.
            if (m_JoystickLeft != null && !(m_MovementMotor).m_AutoMove)
            {
                // Example: with a camera yaw of 90 degrees, forward becomes world +x, so a stick
                // at (0,1) moves the player along +x.
                m_MovementMotor.movementDirection = m_JoystickLeft.Position.x * m_ScreenMovementRight 
                    + m_JoystickLeft.Position.y * m_ScreenMovementForward;
            }
            else
            {
                m_JoystickLeft = JoystickControl.Singletion;
            }

            // Diagonal or auto-move input is clamped to unit length.
            if (m_MovementMotor.movementDirection.sqrMagnitude > 1)
            {
                m_MovementMotor.movementDirection.Normalize();
            }

            if (m_MoveDirection != m_MovementMotor.movementDirection)
            {
                // The timer grows only while the direction differs from the last one sent, and it
                // is not reset if the direction matches again. A later change can therefore be
                // sent in less than 0.3 s.
                m_MoveSendMsgTime += Time.deltaTime;

                if (m_MoveSendMsgTime >= 0.3f)
                {
                    SendMoveMsg(m_MovementMotor.movementDirection, m_MeTran.position, m_MeTran.rotation.eulerAngles.y);
                    m_MoveDirection = m_MovementMotor.movementDirection;
                    m_MoveSendMsgTime = 0f;
                }
            }

            Vector3 target = m_PlayerTran.position + m_CameraOffset;
            // With the default smoothing time of 0.01 seconds, the camera follows almost
            // instantly.
            m_MainCameraTran.position = Vector3.SmoothDamp(m_MainCameraTran.position, target, ref m_CameraVelocity, m_CameraSmoothing);
        }
    }
    #endregion

    #region send messages
    void SendMoveMsg(Vector3 direction, Vector3 position, float orient)
    {
        // Only the x and z parts of the direction are sent; y is dropped.
        MainLogic.SendMsg(new GameMsg_C2S_PlayerMoveTo
        {
            m_SceneId = (byte)(m_SceneId),
            m_fOrient = orient,
            m_fDirectionX = direction.x,
            m_fDirectionZ = direction.z,
            m_fPosX = position.x,
            m_fPosY = position.y,
            m_fPosZ = position.z
		});
    }

    void RequestSyncMoveInfo()
    {
        SendMoveMsg(m_MovementMotor.movementDirection, m_MeTran.position, m_MeTran.rotation.eulerAngles.y);
    }
    #endregion
}

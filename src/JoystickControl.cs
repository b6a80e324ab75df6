/*
 * Turns presses and drags on an on-screen joystick into a direction vector, exposed through
 * Position, and moves the knob graphic to follow the touch inside the background's radius. A press
 * first fires the onMoved callbacks and then samples the touch, and each drag resamples it.
 * Release, disable and destroy all reset the vector to zero and snap the knob back to the dock.
 * Awake stores the latest instance in a static field so other components can look it up, and
 * OnDestroy clears that field.
 */
using UnityEngine;

public class JoystickControl : MonoBehaviour
{
    #region delegate
    public delegate void OnMoved();
    #endregion

    #region field
    [SerializeField]
    private Camera m_CameraUI;

    [SerializeField]
    private Transform m_DotDockTran;

    [SerializeField]
    private Transform m_BackgroundTran;

    [SerializeField]
    private Transform m_ForgroundTran;

    private static JoystickControl m_Instance;

    private Vector2 mPosition = Vector2.zero;
    #endregion

    #region property
    public static JoystickControl Singletion
    {
        get
        {
            return m_Instance;
        }
    }

    public Vector2 Position
    {
        get
        { 
            return mPosition; 
        }
    }

    public OnMoved onMoved;
    #endregion

    #region mono-behaviours
    void Awake()
    {
        m_Instance = this;
    }

    void OnDestroy()
    {
        ResetJoystick();
        m_Instance = null;
    }
	
    void Start()
    {
        ResetJoystick();
    }

    void OnDisable()
    {
        ResetJoystick();
    }

    void OnDrag(Vector2 delta)
    {
        SetJoystick();
    }

    /// <summary>
    /// 按下坐标，如果真则当前为按下没有拖拽则直接设置坐标点。否则停止拖拽重置坐标点。
    /// </summary>
    /// <param name="bPressed">If set to <c>true</c> b pressed.</param>
    void OnPress(bool bPressed)
    {
        if (bPressed)
        {
            if (onMoved != null)
            {
                onMoved();
            }

            SetJoystick();
        }
        else
        {
            ResetJoystick();
        }
    }
    #endregion

    #region interface
    void ResetJoystick()
    {
        mPosition = Vector2.zero;
        m_ForgroundTran.position = m_DotDockTran.position;
    }

    void SetJoystick()
    {
        Vector2 tLastTouch = UICamera.lastTouchPosition;
        Vector2 tDot = m_CameraUI.WorldToScreenPoint(m_DotDockTran.position);
        ChangePosition(tLastTouch, tDot);
        FollowForground(tLastTouch, tDot);
    }

    void ChangePosition(Vector2 lastTouch, Vector2 dot)
    {
        // The offset is in screen pixels, so it is scaled to unit length once it is longer than
        // one pixel. Example: a touch 30 px right and 40 px up gives (30,40), length 50, which
        // becomes (0.6,0.8).
        mPosition = lastTouch - dot;
        float dis = mPosition.magnitude;
        if (dis > 1)
        {
            mPosition /= dis;
        }
    }

    /// <summary>
    /// Following the foreground.
    /// </summary>
    /// <param name="lastTouch">Last touch.</param>
    /// <param name="dot">Dot.</param>
    void FollowForground(Vector2 lastTouch, Vector2 dot)
    {
        Vector2 tWorldPos = lastTouch;

        // Adding the background-minus-knob scale difference to the knob's local position gives a
        // point whose screen x distance from the knob is taken as the background's diameter.
        Vector2 tBGLocalPos = m_ForgroundTran.localPosition + m_BackgroundTran.localScale - m_ForgroundTran.localScale;
        //转换到全局坐标系统
        Vector2 tBGWorldPos = m_ForgroundTran.parent.TransformPoint(tBGLocalPos);
        //转换到当前摄像机坐标系统获取距离
        Vector3 tBGCurPos = m_CameraUI.WorldToScreenPoint(m_ForgroundTran.position);
        //获得当前图层转换点跟原始图层点的距离
        Vector2 tBGSize = m_CameraUI.WorldToScreenPoint(tBGWorldPos) - tBGCurPos;
        float BGRadii = tBGSize.x / 2f;

        ///计算点击位置与当前点的距离差
        Vector2 tTouchPos = lastTouch - dot;
        float tTouchLenght = tTouchPos.magnitude;
        // A touch beyond the radius is pulled back along the same direction onto the rim. Example:
        // with radius 50, a touch offset of (100,0) places the knob at dot plus (50,0).
        if (tTouchLenght >= BGRadii)
        {
            tWorldPos = tTouchPos * BGRadii / tTouchLenght + dot;
        }

        tWorldPos = m_CameraUI.ScreenToWorldPoint(tWorldPos);
        
        // Only x and y are copied, so the knob keeps its existing depth.
        Vector3 tFgWorldPos = m_ForgroundTran.position;
        tFgWorldPos.x = tWorldPos.x;
        tFgWorldPos.y = tWorldPos.y;
        m_ForgroundTran.position = tFgWorldPos;
    }

    /// <summary>
    /// Adds the move call back.
    /// </summary>
    /// <param name="moved">Moved.</param>
    public void AddMoveCallBack(OnMoved moved)
    {
        // Subscribers run on every press, before the touch position is sampled.
        onMoved += moved;
    }

    /// <summary>
    /// Cancels the move call back.
    /// </summary>
    /// <param name="moved">Moved.</param>
    public void CancelMoveCallBack(OnMoved moved)
    {
        onMoved -= moved;
    }
    #endregion
}

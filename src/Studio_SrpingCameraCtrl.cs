/*
 * Lets touches on the studio view rotate and zoom. A single-finger drag rotates the scene camera
 * controller: the drag keeps only its larger axis and is converted into yaw and pitch that add up
 * over time. A two-finger pinch changes the player scale through StudioData and then re-clamps the
 * target camera's local position. The StudioData callback zeroes the stored angles, so the next
 * drag rotates from 0, 0 instead of from the controller's current angles.
 */
using UnityEngine;

/// <summary>
/// Studio_SrpingCameraCtrl
/// 演播室摄像机控制
/// </summary>
public class Studio_SrpingCameraCtrl : MonoBehaviour 
{
    //左右和上下旋转角度
    private float m_CamRotationSide = 0f;
    private float m_CamRotationUp = 0f;
    //摄像机旋转控件及目标
    private Transform m_CamCtrl = null;
    private Transform m_CamTrans = null;
    /// <summary>
    /// 摄像机转动区域
    /// </summary>
    private Vector2 m_TouchArea = new Vector2(900f, 1500f);
    //摄像机转动角度
    private Vector2 m_RotationAngle = new Vector2(180f, 180f);
    //归一化视角转动量
    private Vector2 m_Position = Vector2.zero;

    /// <summary>
    /// This is set by OnPress and updated on every pinch step.
    /// </summary>
    private float m_MultiTouchDistance;
    //摄像头缩小拉大幅度
    private Vector3 m_Min = new Vector3(-1.7f, -2.1f, -7f);
    private Vector3 m_Max = new Vector3(1.7f, 1.2f, -1f);
    private float m_Vertical = 440.0f;

    /// <summary>
    /// 旋转摄像机
    /// </summary>
    private void SpringCamera(Vector2 pos)
    {
        //获取摄像机并记录初始欧拉角
        if (m_CamCtrl == null)
        {
            m_CamCtrl = CSceneBehaviour.Current.CameraControl.transform;
            m_CamRotationSide = m_CamCtrl.eulerAngles.y;
            m_CamRotationUp = m_CamCtrl.eulerAngles.x;
        }
        //累加欧拉角--上下左右分别设控
        m_CamRotationSide += pos.x * m_RotationAngle.x;
        // A 150-pixel vertical drag becomes 150 / 1500 = 0.1, which takes 18 degrees off the
        // pitch.
        m_CamRotationUp -= pos.y * m_RotationAngle.y;
        //重设摄像机欧拉角
        m_CamCtrl.rotation = Quaternion.Euler(m_CamRotationUp, m_CamRotationSide, 0f);
    }

    void Start()
    {
        StudioData.CallBackEvent += Init;
        m_CamTrans = CSceneBehaviour.Current.CameraControl.TargetCamera.transform;
    }

    void OnDestroy()
    {
        StudioData.CallBackEvent -= Init;
    }

    void Init()
    {
        // m_CamCtrl stays set, so the lazy re-read above does not run again after this reset.
        m_CamRotationSide = 0f;
        m_CamRotationUp = 0f;
    }

    void OnPress(bool bPress)
    {
        if(bPress && Input.touchCount > 1)
        {
            m_MultiTouchDistance = Vector2.Distance(Input.touches[0].position, Input.touches[1].position);
        }
    }

    void OnDrag(Vector2 delta)
    {
        if (Input.touchCount > 1)
        {
            float newDis = Vector2.Distance(Input.touches[0].position, Input.touches[1].position);
            // For example, fingers spreading from 200 to 310 pixels pass 110 / 440 = 0.25 to
            // SetPlayerScale.
            float scale = (newDis - m_MultiTouchDistance) / m_Vertical;
            m_MultiTouchDistance = newDis;
            SetScale(scale);
        }
        else
        {
            /// 判断X轴Y移动幅度，取较大的那个移动，然后保证摄像机旋转比较平缓
            if ( Mathf.Abs(delta.x) > Mathf.Abs(delta.y) )
            {
                delta.y = 0f;
            }
            else
            {
                delta.x = 0f;
            }
            m_Position.x = delta.x / m_TouchArea.x;
            m_Position.y = delta.y / m_TouchArea.y;
            SpringCamera(m_Position);
        }
    }

    private void SetScale(float scale)
    {
        StudioData.SetPlayerScale(scale);
        MoveCamera(Vector2.zero);
    }

    /// <summary>
    /// 缩小放大摄像头
    /// </summary>
    private void MoveCamera(Vector2 pos)
    {
        // Only clamps the current local position. The y ceiling rises by 1.8 for each unit of the
        // main player's x scale above 1.
        Vector3 camPos = m_CamTrans.transform.localPosition;

        float offY = 0f;
        if (NewPlayer.MainPlayer != null)
        {
            offY = NewPlayer.MainPlayer.transform.localScale.x - 1.0f;
        }

        float maxY = m_Max.y + offY * 1.8f;
        camPos.x = Mathf.Clamp(camPos.x, m_Min.x, m_Max.x);
        camPos.y = Mathf.Clamp(camPos.y, m_Min.y, maxY);

        m_CamTrans.transform.localPosition = camPos;
    }
}

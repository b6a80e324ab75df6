/*
 * Handles drags on the studio guest area. A two-finger pinch changes the player scale through
 * StudioData and then re-clamps the camera. A one-finger drag pans the scene's target camera
 * inside fixed local bounds. OnPress records the starting pinch distance that the first pinch step
 * compares against.
 */
using UnityEngine;

/// <summary>
/// 演播室来宾UI拖拽放大缩小控制
/// </summary>
public class Studio_PlayerDragItem : MonoBehaviour 
{
    private Camera m_Cam;
    private float m_MultiTouchDistance;
    private Vector3 m_Min = new Vector3(-1.7f, -2.1f, -7f);
    private Vector3 m_Max = new Vector3(1.7f, 1.2f, -1f);
    private float m_Vertical = 440.0f;
    private float m_MoveSpeed = 220.0f;

	void Start () 
    {
        m_Cam = CSceneBehaviour.Current.CameraControl.TargetCamera;
	}

    void OnPress(bool bPress)
    {
        if (bPress && Input.touchCount > 1)
        {
            m_MultiTouchDistance = Vector2.Distance(Input.touches[0].position, Input.touches[1].position);
        }
    }

    void OnDrag(Vector2 delta)
    {
        if (Input.touchCount > 1)
        {
            float newDis = Vector2.Distance(Input.touches[0].position, Input.touches[1].position);
            // The pinch distance change is divided by 440. For example, going from 200 to 310
            // pixels gives 110 / 440 = 0.25, and the stored distance is updated so that each step
            // passes only its own increment.
            float scale = (newDis - m_MultiTouchDistance) / m_Vertical;
            m_MultiTouchDistance = newDis;
            SetScale(scale);
        }
        else
        {
            MoveCamera(delta);
        }
    }

    /// <summary>
    /// 控制角色位置
    /// </summary>
    private void MoveCamera(Vector2 pos)
    {
        Vector3 camPos = m_Cam.transform.localPosition;
        // 220 pixels of drag moves the camera one unit, opposite to the finger.
        camPos.x -= pos.x / m_MoveSpeed;
        camPos.y -= pos.y / m_MoveSpeed;

        float offY = 0f;
        if (NewPlayer.MainPlayer != null)
        {
            offY = NewPlayer.MainPlayer.transform.localScale.x - 1.0f;
        }

        // The upper y limit rises 1.8 for each unit of the main player's x scale above 1. For
        // example, a scale of 1.5 gives 1.2 + 0.5 × 1.8 = 2.1.
        float maxY = m_Max.y + offY * 1.8f;
        camPos.x = Mathf.Clamp(camPos.x, m_Min.x, m_Max.x);
        camPos.y = Mathf.Clamp(camPos.y, m_Min.y, maxY);
        m_Cam.transform.localPosition = camPos;
    }

    /// <summary>
    /// 控制角色尺寸
    /// </summary>
    private void SetScale(float scale)
    {
        StudioData.SetPlayerScale(scale);
        // A zero move only re-applies the clamp, because the limit depends on the scale that just
        // changed.
        MoveCamera(Vector2.zero);
    }
}

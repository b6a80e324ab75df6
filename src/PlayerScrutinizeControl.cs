/*
 * Orbits and zooms a role-preview camera around a target player from drags and pinches. Assigning
 * TargetPlayer captures that player's UI camera and its starting rotation. It also sets two 0–1
 * fractions that place the camera between four preset points. Drags and pinches change those
 * fractions or an orbit angle, and RePosition turns them into a position before orbiting the
 * camera around the player.
 */
using UnityEngine;

/// <summary>
/// 玩家查看
/// </summary>

public class PlayerScrutinizeControl : MonoBehaviour
{
	private NewPlayer m_TargetPlayer;
	private Camera m_ca;
	private Quaternion m_BeginRotation = new Quaternion(0,0,0,0);
	private float m_xDistance;
	private float m_yDistance;
	private float m_Rotation;
	private float m_MultiTouchDistance;

	private Vector3 m_Near = new Vector3(0,1.17f,2.1f);
	private Vector3 m_Far = new Vector3(0,2.22f,10f);
	private Vector3 m_Top = new Vector3(0,1.81f,2f);
	private Vector3 m_Bottom = new Vector3(0,0.37f,2.2f);

	private float m_Vertical = 100;

	public NewPlayer TargetPlayer
	{
		get{ return m_TargetPlayer; }
		set
		{
			m_TargetPlayer = value;
			InitScrutinize();
		}
	}

	private void InitScrutinize()
	{
		if(TargetPlayer != null)
		{
			m_ca = m_TargetPlayer.UIRoleCamera.camera;
			m_BeginRotation = m_ca.transform.localRotation;
			// A camera sitting exactly at m_Near gives 0 here; the near-to-far span is about 7.97
			// units.
			m_xDistance = Vector3.Distance(m_Near,TargetPlayer.UIRoleCamera.transform.localPosition) / Vector3.Distance(m_Near,m_Far);
			// This is a fixed start, independent of the camera: |Bottom-Near| ≈ 0.806 over
			// |Bottom-Top| ≈ 1.454 gives about 0.555.
			m_yDistance = Vector3.Distance(m_Bottom,m_Near) / Vector3.Distance(m_Bottom,m_Top);
		}
		else
		{
			m_ca = null;
			m_BeginRotation = new Quaternion(0,0,0,0);
			m_xDistance = 0;
			m_yDistance = 0;
		}
		m_Rotation = 0;
		m_MultiTouchDistance = 0;
	}

	private void OnPress(bool bPress)
	{
		if(TargetPlayer != null && bPress && Input.touchCount > 1)
		{
			// On press, the current two-finger spacing becomes the pinch baseline, so the first
			// drag measures change from it.
			m_MultiTouchDistance = Vector2.Distance(Input.touches[0].position,Input.touches[1].position);
		}
	}

	private void OnDrag(Vector2 delta)
	{
		if(TargetPlayer != null)
		{
			if(Input.touchCount > 1)
			{
				float distance = Vector2.Distance(Input.touches[0].position,Input.touches[1].position);
				// Spreading the fingers from 200 to 250 px subtracts 0.5, moving the camera toward
				// the near side; 100 px of change covers the whole range.
				m_xDistance += (m_MultiTouchDistance - distance) / m_Vertical;
				m_MultiTouchDistance = distance;
			}
			else
			{
				if(Mathf.Abs(delta.x) > Mathf.Abs(delta.y))
				{
					m_Rotation += delta.x;
				}
				else
				{
					m_yDistance -= delta.y / m_Vertical;
				}
			}
			RePosition();
		}
	}

	private void RePosition()
	{
		m_xDistance = Mathf.Clamp(m_xDistance,0,1);
		m_yDistance = Mathf.Clamp(m_yDistance,0,1);
		// At x = 1 both edges meet at m_Far, so the vertical fraction no longer has any effect.
		Vector3 t = Vector3.Lerp(m_Top,m_Far,m_xDistance);
		Vector3 b = Vector3.Lerp(m_Bottom,m_Far,m_xDistance);
		m_ca.transform.localPosition = Vector3.Lerp(b,t,m_yDistance);
		// Rotation is reset before RotateAround, so m_Rotation acts as an absolute orbit angle
		// rather than piling up each drag.
		m_ca.transform.localRotation = m_BeginRotation;
		m_ca.transform.RotateAround(TargetPlayer.transform.position,Vector3.up,m_Rotation);
	}
}

/*
 * Builds a share screenshot that combines the show camera's view with an extra camera rendering
 * only the main player's layer. Init stores the show camera, two corner points, the share text and
 * an optional pose name. CaptureImage then runs the capture as a coroutine: it loads an optional
 * pose, builds a temporary role camera and light, and captures at screen size. It then restores
 * the pose, destroys the temporary objects and passes the result to the end callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RoleCompoundData  {

	private Camera m_ShowCamera;
	
	private string m_CurRoleAniName = string.Empty;
	
	/// <summary>
	/// Holds the latest capture result, assigned just before endCB is called, and null until a
	/// capture has run.
	/// </summary>
	public CaptureCameraData m_CurrentCaptureData;
	
	private Vector3 m_RoleCamTL = Vector3.zero;
	private Vector3 m_RoleCamBR = Vector3.zero;
	private string m_shareContent = string.Empty;
	public RoleCompoundData()
	{
		m_CurRoleAniName = string.Empty;
	}

	/// <summary>
	/// Must be called before CaptureImage; an empty aniName makes the capture skip both loading and
	/// restoring a share pose.
	/// </summary>
	public void Init(Camera showCamera, Vector3 roleCamTopLeft, Vector3 roleCamBottomRight, string content, string aniName)
	{
		m_ShowCamera = showCamera;
		m_RoleCamTL = roleCamTopLeft;
		m_RoleCamBR = roleCamBottomRight;
		m_CurRoleAniName = aniName;
		m_shareContent = content;
	}
	
	public void CaptureImage(CaptureDataBase.CaptureCallback startCB, CaptureDataBase.CaptureCallback endCB)
	{
		// Started on MainGame.maingame because this class is not a MonoBehaviour and cannot run
		// coroutines itself.
		MainGame.maingame.StartCoroutine( CaptureSharePhoto(startCB, endCB));
	}
	
	IEnumerator CaptureSharePhoto(CaptureDataBase.CaptureCallback startCB, CaptureDataBase.CaptureCallback endCB)
	{
		if( startCB != null)
			startCB(null);
		
		var cams = new List<Camera>();
		if (m_ShowCamera != null)
		{
			cams.Add(m_ShowCamera);	
		}
		
		if(!string.IsNullOrEmpty(m_CurRoleAniName))
		{
			// Steps the pose loader inside this coroutine, yielding one frame per step, so the
			// pose is applied before the role camera is built.
			IEnumerator itor = AddMinaRoleAnimation();
			while(itor.MoveNext())
				yield return null;
		}
		//for react to wrap mode
		yield return 1;
		
		//for waiting previous camera render finished
		yield return new WaitForEndOfFrame();
		
		var roleCamera = CreateMainRoleCamera(-3, m_ShowCamera, m_RoleCamTL, m_RoleCamBR, NewPlayer.MainPlayer);
		cams.Add(roleCamera);
		
		if(NewPlayer.MainPlayer.UIRoleCamera != null)
		{
			NewPlayer.MainPlayer.UIRoleCamera.gameObject.SetActive(false);
		}
		// The temporary light reaches only the player's layer through its culling mask, turns with
		// the role camera as its child, and is destroyed after the capture.
		GameObject Playerlight = new GameObject("Player_UI_LIGHT");
		Light l = Playerlight.AddComponent<Light>();
		l.type = LightType.Directional;
		l.color = Color.white;
		l.intensity = 0.25f;
		l.renderMode = LightRenderMode.ForcePixel;
		l.cullingMask = 1 << (int)NewPlayer.MainPlayer.m_CurrentPlayerLayer;
		l.transform.parent = roleCamera.transform;
		l.transform.localRotation = Quaternion.Euler(13.7f, 327.7f, 334.3f);

		// The capture covers the full screen size, is tagged for the mall share UI and carries the
		// text given to Init.
		m_CurrentCaptureData = new CaptureCameraData().CaptureCamera(cams, Screen.width, Screen.height);
		m_CurrentCaptureData.m_ShareUI = ShareUIFlag.Mall;
		m_CurrentCaptureData.m_ShareContent = m_shareContent;
		
		if(NewPlayer.MainPlayer.UIRoleCamera != null)
		{
			NewPlayer.MainPlayer.UIRoleCamera.gameObject.SetActive(true);
		}
		
		if(!string.IsNullOrEmpty(m_CurRoleAniName))
		{
			RestoreMainRoleAnimation();
		}
		Object.Destroy(roleCamera.gameObject);
		Object.Destroy(Playerlight);
		if( endCB != null)
			endCB(m_CurrentCaptureData);
	}

	/// <summary>
	/// Places an orthographic camera 0.88 up and 2 forward in the player's local space, turned 180
	/// degrees to look back at the player. It clears depth only and culls everything except the
	/// player's current layer; it returns null when there is no player.
	/// </summary>
	Camera CreateMainRoleCamera(int cameraDepth, Camera showCamera, Vector3 topLeft, Vector3 bottomRight, NewPlayer player)
	{
		if(player == null)
		{
			Debug.LogWarning("Create role camera failed. NewPlayer can not be null.");
			return null;
		}
		
		var root = player.transform;
		//render role camera
		var myRoleCamera = new GameObject();
		myRoleCamera.name ="RenderRoleCamera";
		var roleCameraTransform = myRoleCamera.transform;
		roleCameraTransform.parent = root;
		roleCameraTransform.localPosition = new Vector3(0,0.88f,2);
		roleCameraTransform.localRotation = Quaternion.Euler(new Vector3(0,180,0));
		roleCameraTransform.localScale = Vector3.zero;
		Camera roleCamera = myRoleCamera.AddComponent<Camera>();
		
		var topLeftScreenPos = showCamera.WorldToScreenPoint(topLeft);
		var bottomRightScreenPos = showCamera.WorldToScreenPoint(bottomRight);
		// Screen points become a normalized viewport rect whose origin is bottom-left, so y comes
		// from the bottom-right corner: corners at (100,500) and (300,200) on a 1000x1000 screen
		// give x 0.1, y 0.2, width 0.2, height 0.3.
		var rect = new Rect(topLeftScreenPos.x/Screen.width,
							bottomRightScreenPos.y/Screen.height,
							(bottomRightScreenPos.x-topLeftScreenPos.x)/Screen.width,
							(topLeftScreenPos.y-bottomRightScreenPos.y)/Screen.height);
		
		if( rect != roleCamera.rect)
			roleCamera.rect = rect;
		roleCamera.clearFlags = CameraClearFlags.Depth;
		roleCamera.orthographic = true;
		roleCamera.cullingMask = 1 << (int)player.m_CurrentPlayerLayer;
		roleCamera.orthographicSize = 1.1f;
		roleCamera.depth = cameraDepth;
		return roleCamera;
	}
	
	/// <summary>
	/// Loads the clip only if its asset bundle exists under GlobalValue.s_AniDir, then adds it as
	/// SharePose on layer 2, played once at full weight and cross-faded in over 0.3 seconds while
	/// other clips on that layer stop. Failures only log.
	/// </summary>
	IEnumerator AddMinaRoleAnimation()
	{
		NewPlayer player = NewPlayer.MainPlayer;
		if(player != null)
		{
			string filePath = GlobalValue.s_AniDir + m_CurRoleAniName + ".assetbundle";
			if(!string.IsNullOrEmpty(m_CurRoleAniName) )
			{
				if( System.IO.File.Exists(filePath))
				{
					IEnumerator itor = AnimationLoader.LoadSingleAnimation(m_CurRoleAniName);
					while(itor.MoveNext())
						yield return null;
					
					AnimationClip clip = AnimationLoader.GetAnimationClip(m_CurRoleAniName);
					if(clip != null)
					{
						var playerAni = player.RoleBody.animation;
						if(playerAni == null)
						{
							playerAni = player.RoleBody.gameObject.AddComponent<Animation>();
						}
						playerAni.AddClip(clip, "SharePose");
						playerAni["SharePose"].wrapMode = WrapMode.Once;
						playerAni["SharePose"].layer = 2;
						playerAni["SharePose"].weight = 1f;
						playerAni.CrossFade("SharePose", 0.3f, PlayMode.StopSameLayer);
					}
					else
					{
						Debug.LogWarning("Load share pose failed." + m_CurRoleAniName);
					}
				}
				else
				{
					Debug.LogWarning("Load share pose failed." + m_CurRoleAniName);
				}
			}
			else
			{
				Debug.LogWarning("Player share pose name is null.");
			}
		}
		else
		{
			Debug.LogError("Add role animation failed,Player can not be null.");
		}
		yield return null;
	}

	/// <summary>
	/// Undoes AddMinaRoleAnimation by stopping and removing SharePose from the body and releasing
	/// the loaded animation by name.
	/// </summary>
	void RestoreMainRoleAnimation()
	{
		NewPlayer player = NewPlayer.MainPlayer;
		if(player == null)
		{
			Debug.LogError("Restore role animation failed.Player can not be null.");
			return ;
		}
		
		if(!string.IsNullOrEmpty(m_CurRoleAniName))
		{
			Animation playerAni = player.RoleBody.animation;
			if(playerAni != null)
			{
				playerAni.Stop("SharePose");
				DestroyClip(playerAni, "SharePose");
			}
			AnimationLoader.ReleaseAnimation(m_CurRoleAniName);
		}
		else
		{
			Debug.LogWarning("Restore role pose failed.Pose name is null.");
		}
	}


	static void DestroyClip(Animation ani, string clipName)
	{
		if(ani != null)
		{
			AnimationClip cp = ani.GetClip(clipName);
			if(cp != null)
			{
				ani.RemoveClip(cp);
			}
			Object.Destroy(cp);
		}
	}
}

/*
 * Heart-beat match window that hides configured objects and children when shown, and toggles the
 * fixed-camera and empty-scene player settings.
 */
using UnityEngine;

public class HeartBeatUI_Control : UIWnd
{
	[SerializeField]
	private GameObject[] m_SelfNeedHide;

	[SerializeField]
	private GameObject[] m_ChildNeedHide;

	[SerializeField]
	private UICheckboxExtern m_FixCameraRadio;

	[SerializeField]
	private UICheckboxExtern m_EmptySceneRadio;

	[SerializeField]
	private CHeartBeatMatch m_Match;

	[SerializeField]
	private Camera m_MainCamera;

	public override void OnShowWnd(WndData wndData)
	{
		base.OnShowWnd(wndData);
		GameObject[] selfNeedHide = m_SelfNeedHide;
		foreach (GameObject gameObject in selfNeedHide)
		{
			gameObject.SetActive(false);
		}
		GameObject[] childNeedHide = m_ChildNeedHide;
		foreach (GameObject gameObject2 in childNeedHide)
		{
			// Only the children are hidden; the parent object stays active.
			foreach (Transform item in gameObject2.transform)
			{
				item.gameObject.SetActive(false);
			}
		}
		// Syncs both checkboxes to the stored settings each time the window opens.
		m_FixCameraRadio.CheckedInstantly = PlayerSetting.FixedCamera;
		m_EmptySceneRadio.CheckedInstantly = PlayerSetting.EmptyScene;
	}

	private void OnFixCamera()
	{
		SetFixCamera(!PlayerSetting.FixedCamera);
	}

	private void OnEmptyScene()
	{
		SetEmptyScene(!PlayerSetting.EmptyScene);
	}

	private void SetFixCamera(bool fixCamera)
	{
		PlayerSetting.FixedCamera = fixCamera;
		// The setting is always stored. It is applied to the camera only outside partner selection
		// and winner display, and the window does not reapply it when those phases end.
		if ((Object)CSceneBehaviour.Current != (Object)null && !m_Match.IsSelectTime && !m_Match.IsShowWinner)
		{
			CSceneBehaviour.Current.CameraFixed(fixCamera);
		}
	}

	private void SetEmptyScene(bool emptyScene)
	{
		PlayerSetting.EmptyScene = emptyScene;
		if ((Object)CSceneBehaviour.Current != (Object)null)
		{
			// Empty-scene applies at once whenever a scene is current.
			CSceneBehaviour.Current.EmptyScene(emptyScene);
		}
	}
}

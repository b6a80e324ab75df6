/*
 * When this window is shown, it hides a set of configured objects and the direct children of other
 * objects. It then sets two checkboxes to the stored fixed-camera and empty-scene settings. Each
 * toggle handler flips its stored setting and applies the new value to the current scene if one
 * exists.
 */
using UnityEngine;

public class TaiguControl : UIWnd
{
    [SerializeField]
    private GameObject[] m_SelfNeedHide;
    [SerializeField]
    private GameObject[] m_ChildNeedHide;
    [SerializeField]
    private UICheckboxExtern m_FixCameraRadio;
    [SerializeField]
    private UICheckboxExtern m_EmptySceneRadio;

    public override void OnShowWnd(WndData wndData)
    {
        base.OnShowWnd(wndData);

        foreach (GameObject hideObject in m_SelfNeedHide)
        {
            hideObject.SetActive(false);
        }

        foreach (GameObject hideObject in m_ChildNeedHide)
        {
            // Only the direct children are deactivated, and the parent object itself stays active.
            foreach (Transform childTransform in hideObject.transform)
            {
                childTransform.gameObject.SetActive(false);
            }
        }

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
    
    private void SetFixCamera( bool fixCamera )
    {
        PlayerSetting.FixedCamera = fixCamera;

        // If there is no current scene, only the stored setting changes.
        if (CSceneBehaviour.Current != null)
        {
            CSceneBehaviour.Current.CameraFixed(fixCamera);
        }
    }

    private void SetEmptyScene( bool emptyScene )
    {
        PlayerSetting.EmptyScene = emptyScene;

        if (CSceneBehaviour.Current != null)
        {
            CSceneBehaviour.Current.EmptyScene(emptyScene);
        }
    }
}

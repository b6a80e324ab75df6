/*
 * Window with two checkboxes for a fixed camera and an empty scene. Showing it copies the stored
 * PlayerSetting values into the checkboxes with no animation. Each toggle handler flips the stored
 * setting and, when a scene behaviour is current, applies the new value to that scene at once.
 */
using UnityEngine;

public class COsuControl : UIWnd {

    [SerializeField]
    private UICheckboxExtern m_FixCameraRadio;
    [SerializeField]
    private UICheckboxExtern m_EmptySceneRadio;

    public override void OnShowWnd(WndData wndData) {
        base.OnShowWnd(wndData);

        m_FixCameraRadio.CheckedInstantly = PlayerSetting.FixedCamera;
        m_EmptySceneRadio.CheckedInstantly = PlayerSetting.EmptyScene;

    }

    private void OnFixCamera() {
        SetFixCamera(!PlayerSetting.FixedCamera);
    }

    private void OnEmptyScene() {
        SetEmptyScene(!PlayerSetting.EmptyScene);
    }

    void SetFixCamera(bool fixCamera) {
        PlayerSetting.FixedCamera = fixCamera;
        if (CSceneBehaviour.Current != null) {
            CSceneBehaviour.Current.CameraFixed(fixCamera);
        }
    }

    void SetEmptyScene(bool emptyScene) {
        PlayerSetting.EmptyScene = emptyScene;
        if ( CSceneBehaviour.Current != null) {
            CSceneBehaviour.Current.EmptyScene(emptyScene);
        }
    }
}

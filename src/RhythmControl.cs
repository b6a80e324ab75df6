/*
 * Settings window for rhythm mode. On show it hides the listed objects and every child of other
 * listed objects, then syncs two checkboxes to PlayerSetting. Its toggle handlers flip a
 * PlayerSetting flag and pass it to the current scene when one exists.
 */
using UnityEngine;

public class RhythmControl : UIWnd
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
        foreach(GameObject go in m_SelfNeedHide)
        {
            if(go != null)
                go.SetActive(false);
        }

        // Only the children are deactivated here; the listed parent objects themselves stay
        // active.
        foreach(GameObject go in m_ChildNeedHide)
        {
            foreach(Transform goTrans in go.transform)
            {
                if(goTrans != null)
                    goTrans.gameObject.SetActive(false);
            }
        }
        
        // The checkboxes are reloaded from the stored flags each time the window is shown.
        m_FixCameraRadio.CheckedInstantly = PlayerSetting.FixedCamera;
        m_EmptySceneRadio.CheckedInstantly = PlayerSetting.EmptyScene;
        base.OnShowWnd(wndData);
    }

    private void OnFixCamera()
    {
        this.SetFixCamera(!PlayerSetting.FixedCamera);
    }

    private void OnEmptyScene()
    {
        this.SetEmptyScene(!PlayerSetting.EmptyScene);       
    }

    /// <summary>
    /// The flag is stored even when no scene is active; the scene call is made only when
    /// CSceneBehaviour.Current exists.
    /// </summary>
    private void SetFixCamera(bool fixCamera)
    {
        PlayerSetting.FixedCamera = fixCamera;

        if (CSceneBehaviour.Current != null)
        {
            CSceneBehaviour.Current.CameraFixed(fixCamera);
        }
    }

    private void SetEmptyScene(bool emptyScene)
    {
        PlayerSetting.EmptyScene = emptyScene;

        if (CSceneBehaviour.Current != null)
        {
            CSceneBehaviour.Current.EmptyScene(emptyScene);
        }

    }
}

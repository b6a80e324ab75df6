/*
 * Options window for the traditional match. On show it hides the listed objects and the children
 * of the others, then sets the fixed-camera and empty-scene checkboxes from PlayerSetting.
 */
using UnityEngine;

public class TranditionalControl : UIWnd
{
    [SerializeField]
    private GameObject[] m_SelfNeedHide;
    [SerializeField]
    private GameObject[] m_ChildNeedHide;
    [SerializeField]
    private UICheckboxExtern m_FixCameraRadio;
    [SerializeField]
    private UICheckboxExtern m_EmptySceneRadio;

    public override void OnShowWnd( WndData wndData )
    {
        base.OnShowWnd( wndData );
         
        foreach ( GameObject g in m_SelfNeedHide )
        {
            g.SetActive( false );
        }

        foreach ( GameObject g in m_ChildNeedHide )
        {
            foreach( Transform child in g.transform )
            {
                child.gameObject.SetActive( false );
            }
        }

        m_FixCameraRadio.CheckedInstantly = PlayerSetting.FixedCamera;
        m_EmptySceneRadio.CheckedInstantly = PlayerSetting.EmptyScene;
    }

    /// <summary>
    /// Both toggles flip the stored setting rather than reading the checkbox state.
    /// </summary>
    private void OnFixCamera()
    {
        SetFixCamera( !PlayerSetting.FixedCamera );
    }

    private void OnEmptyScene()
    {
        SetEmptyScene( !PlayerSetting.EmptyScene );
    }

    /// <summary>
    /// The setting is always stored, even when no scene is current, but it is applied to a scene
    /// only when one exists.
    /// </summary>
    private void SetFixCamera( bool fixCamera )
    {
        PlayerSetting.FixedCamera = fixCamera;

        if ( CSceneBehaviour.Current != null )
        {
            CSceneBehaviour.Current.CameraFixed( fixCamera );
        }
    }

    private void SetEmptyScene( bool emptyScene )
    {
        PlayerSetting.EmptyScene = emptyScene;

        if ( CSceneBehaviour.Current != null )
        {
            CSceneBehaviour.Current.EmptyScene( emptyScene );
        }
    }
}

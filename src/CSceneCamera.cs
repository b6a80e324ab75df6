using UnityEngine;

/// <summary>
/// The scene's camera rig: the camera itself, the spring that follows the player, and the dance
/// camera settings (fixed, focused on a dancer).
/// </summary>
public class CSceneCamera : MonoBehaviour
{
    [SerializeField] private Camera m_TargetCamera = null;
    [SerializeField] private SpringCameraControl m_SpringControl = null;

    public bool Fixed = false;
    public Transform FocusTarget = null;

    public Camera TargetCamera
    {
        get { return m_TargetCamera; }
    }

    public SpringCameraControl SpringControl
    {
        get { return m_SpringControl; }
    }

    private void Awake()
    {
        if (m_TargetCamera == null)
        {
            GameObject cameraObj = new GameObject("Camera");
            cameraObj.transform.parent = transform;
            cameraObj.transform.localPosition = Vector3.zero;
            m_TargetCamera = cameraObj.AddComponent<Camera>();
        }
        if (m_SpringControl == null)
        {
            m_SpringControl = gameObject.AddComponent<SpringCameraControl>();
        }
    }

    private void LateUpdate()
    {
        if (!Fixed && FocusTarget != null)
        {
            m_TargetCamera.transform.LookAt(FocusTarget.position);
        }
    }
}

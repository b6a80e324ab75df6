/*
 * Keeps three helper transforms under the player's body in step with its root bone, each frame.
 * Awake creates them, parents them to the body, sets their layers and places them once. Update
 * re-runs the same placement; OnDestroy destroys all three. One pivot sits on the body's ground
 * level below the root bone, one also copies the bone's turn, and one stands lower down and faces
 * the scene camera.
 */
using UnityEngine;

public class PlayerPivot : MonoBehaviour
{
    private NewPlayer m_OwnerPlayer;
    /// <summary>
    /// Created in Awake rather than assigned in the inspector, so they exist only while this
    /// component lives.
    /// </summary>
    private Transform m_PivotFixed;
    private Transform m_PivotBoneRotate;
    public Transform m_PivotLookCamera;
    public bool m_bIsControl;

    #region 公开属性
    public Transform PivotFixed
    {
        get { return m_PivotFixed; }
    }

    public Transform PivotBoneRotate
    {
        get { return m_PivotBoneRotate; }
    }

    public Transform PivotLookCamera
    {
        get { return m_PivotLookCamera; }
    }
    #endregion

    private void Awake()
    {
        GameObject pivotObject = new GameObject("PivotFixed");
        m_PivotFixed = pivotObject.transform;
        pivotObject = new GameObject("PivotBoneRotate");
        m_PivotBoneRotate = pivotObject.transform;
        pivotObject = new GameObject("PivotLookCamera");
        m_PivotLookCamera = pivotObject.transform;

        // Awake needs a NewPlayer on this same object with RoleBody already built; the pivots are
        // parented to that body.
        m_OwnerPlayer = gameObject.GetComponent<NewPlayer>();

        m_PivotFixed.parent = m_OwnerPlayer.RoleBody.transform;
        m_PivotFixed.localPosition = Vector3.zero;
        m_PivotFixed.localScale = Vector3.one;
        GlobalFunc.SetLayer(m_PivotFixed.gameObject, m_OwnerPlayer.m_CurrentPlayerLayer, true, GameLayer.Player);

        m_PivotBoneRotate.parent = m_OwnerPlayer.RoleBody.transform;
        m_PivotBoneRotate.localPosition = Vector3.zero;
        m_PivotBoneRotate.localScale = Vector3.one;
        // Starts aligned with the root bone's world rotation; only its local x angle survives the
        // per-frame updates.
        m_PivotBoneRotate.rotation = m_OwnerPlayer.RoleBone.m_RootBone.rotation;
        GlobalFunc.SetLayer(m_PivotBoneRotate.gameObject, m_OwnerPlayer.m_CurrentPlayerLayer, true, GameLayer.Player);

        m_PivotLookCamera.parent = m_OwnerPlayer.RoleBody.transform;
        m_PivotLookCamera.localPosition = Vector3.zero;
        m_PivotLookCamera.localScale = Vector3.one;

        m_bIsControl = false;
        // Placing the pivots here means they are valid before the first Update.
        _UpdatePosition();
    }

    private void Update()
    {
        _UpdatePosition();
    }

    private void OnDestroy()
    {
        if (m_PivotFixed != null)
        {
            Destroy(m_PivotFixed.gameObject);
            Destroy(m_PivotBoneRotate.gameObject);
            Destroy(m_PivotLookCamera.gameObject);
        }
    }

    private void _UpdatePosition()
    {
        // If the bone or camera is missing, every pivot keeps its last pose.
        if ((m_OwnerPlayer.RoleBone != null) &&
            (CSceneBehaviour.Current != null) && (CSceneBehaviour.Current.CameraControl.TargetCamera != null))
        {
            //1.固定点：贴地，水平位置跟随根骨头。
            Vector3 vLocalPos = m_PivotFixed.localPosition;
            // Local y of 0 keeps the pivot at the body's ground height, while x and z are then
            // taken from the root bone in world space.
            vLocalPos.y = 0f;
            m_PivotFixed.localPosition = vLocalPos;

            Vector3 vPos = m_PivotFixed.position;
            vPos.x = m_OwnerPlayer.RoleBone.m_RootBone.position.x;
            vPos.z = m_OwnerPlayer.RoleBone.m_RootBone.position.z;
            m_PivotFixed.position = vPos;

            //2.骨头朝向点：跟随根骨头的旋转。
            m_PivotBoneRotate.position = vPos;
            // The pivot's own x angle is kept and only y and z are copied from the root bone's
            // local angles.
            Vector3 vEuler = m_PivotBoneRotate.localEulerAngles;
            vEuler.y = m_OwnerPlayer.RoleBone.m_RootBone.localEulerAngles.y;
            vEuler.z = m_OwnerPlayer.RoleBone.m_RootBone.localEulerAngles.z;
            m_PivotBoneRotate.localRotation = Quaternion.Euler(vEuler);

            //3.看向摄像机的点。
            Camera mainCamera = CSceneBehaviour.Current.CameraControl.TargetCamera;
            Vector3 vCamPos = mainCamera.transform.position;
            // The target's height becomes the fixed pivot's height, so the camera's height never
            // changes the facing.
            vCamPos.y = vPos.y;

            Vector3 vLookPos = vPos;
            // The offset scales with localScale.x, so a player scaled by 2 drops the point 1.6
            // units below the root bone instead of 0.8.
            vLookPos.y = m_OwnerPlayer.RoleBone.m_RootBone.position.y - 0.8f * gameObject.transform.localScale.x;
            m_PivotLookCamera.position = vLookPos;

            // An orthographic camera gets an identity local rotation, and LookAt is skipped.
            if (mainCamera.orthographic)
            {
                m_PivotLookCamera.localRotation = Quaternion.Euler(Vector3.zero);
                return;
            }

            m_PivotLookCamera.LookAt(vCamPos);
        }
    }
}

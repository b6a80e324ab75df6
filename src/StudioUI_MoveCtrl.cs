/*
 * Anchors the studio camera on the performers. On Start it records the starting pose of the scene
 * camera controller and of its target camera, makes sure the target camera has a UICamera, and
 * creates a separate TempCamera that copies most of the target camera's settings. It then
 * subscribes ResetAnchorPoint to StudioData.CallBackEvent and runs it once. Each reset restores
 * the recorded pose, moves the controller's x to the anchor x, and subtracts the anchor x from the
 * camera's world x.
 */
using UnityEngine;

public class StudioUI_MoveCtrl : MonoBehaviour
{
    private CSceneCamera m_SceneCamCtrl;

    private Camera m_Cam;

    private Camera m_TempCamera;

    private Vector3 m_CamCtrlInitPos = Vector3.zero;

    private Vector3 m_CamInitLocalPos = Vector3.zero;

    private Quaternion m_CamCtrlRot = Quaternion.identity;

    private Quaternion m_CamRot = Quaternion.identity;

    void Start()
    {
        m_SceneCamCtrl = CSceneBehaviour.Current.CameraControl;
        m_Cam = m_SceneCamCtrl.TargetCamera;
        // These values are captured once so that every later reset starts from the same pose
        // instead of building on earlier shifts.
        m_CamCtrlInitPos = m_SceneCamCtrl.transform.position;
        m_CamCtrlRot = m_SceneCamCtrl.transform.rotation;

        m_CamInitLocalPos = m_Cam.transform.localPosition;
        m_CamRot = m_Cam.transform.rotation;

        UICamera uiCamera = m_Cam.gameObject.GetComponent<UICamera>();
        if (uiCamera == null)
        {
            uiCamera = m_Cam.gameObject.AddComponent<UICamera>();
        }
        // The mask has only bit 8 set, so this UICamera sends events only to objects on layer 8.
        uiCamera.eventReceiverMask = 1 << 8;

        GameObject tempCamGo = new GameObject();
        tempCamGo.transform.position = m_Cam.transform.position;
        tempCamGo.transform.rotation = m_Cam.transform.rotation;
        tempCamGo.name = "TempCamera";

        m_TempCamera = tempCamGo.AddComponent<Camera>();
        m_TempCamera.clearFlags = m_Cam.clearFlags;
        // The culling mask is a fixed value, unlike the other settings, which are copied from
        // m_Cam.
        m_TempCamera.cullingMask = 6144;
        m_TempCamera.fieldOfView = m_Cam.fieldOfView;
        m_TempCamera.orthographic = m_Cam.orthographic;
        m_TempCamera.depth = m_Cam.depth;
        m_TempCamera.far = m_Cam.far;

        //添加重置摄像机锚点方法至回调
        StudioData.CallBackEvent += ResetAnchorPoint;
        // Runs once immediately, because the callback only fires on later StudioData changes.
        ResetAnchorPoint();
    }

    /// <summary>
    /// camera还原到开始的状态
    /// </summary>
    private void ResetToInit()
    {
        m_SceneCamCtrl.transform.position = m_CamCtrlInitPos;
        m_SceneCamCtrl.transform.rotation = m_CamCtrlRot;

        m_Cam.transform.localPosition = m_CamInitLocalPos;
        m_Cam.transform.rotation = m_CamRot;
    }

    /// <summary>
    /// 以每局红毯角色为镜头为摄像机锚点
    /// </summary>
    private void ResetAnchorPoint()
    {
        // Restoring first keeps the x shifts below from piling up over repeated callbacks.
        ResetToInit();

        Vector3 anchorPos = GetAnchorPos();
        //计算锚点与trans的距离才能保证平移前后相对位置不变
        Vector3 temp = m_SceneCamCtrl.transform.position;
        temp.x = anchorPos.x;
        m_SceneCamCtrl.transform.position = temp;

        temp = m_Cam.transform.position;
        // For example, with anchor x = 2 the controller's x becomes 2, and a camera world x of 5
        // becomes 3.
        temp.x -= anchorPos.x;
        m_Cam.transform.position = temp;
    }

    void OnDestroy()
    {
        // CallBackEvent is reached through the class, so the handler must be removed here or the
        // event keeps calling into a destroyed component.
        StudioData.CallBackEvent -= ResetAnchorPoint;
    }

    /// <summary>
    /// 摄像机锚点
    /// </summary>
    /// <returns></returns>
    private Vector3 GetAnchorPos()
    {
        Vector3 anchorPos = Vector3.zero;
        // Outside the Ready state, the anchor is the local player's root bone.
        if (StudioData.StudioState != StudioState.Ready)
        {
            return StudioData.m_Me.m_Player.RoleBone.m_RootBone.position;
        }

        // Picks the anchor by player count: 1 uses position 0, 2 uses the midpoint of positions 0
        // and 1, and 3 uses the midpoint of 1 and 2. Any other count, including 0, uses the
        // midpoint of positions 2 and 3, and those positions must exist.
        int num = StudioData.GetStudioPlayers().Count;
        if (num == 1)
        {
            anchorPos = StudioData.GetPlayerInfoByPos(0).m_Player.RoleBone.m_RootBone.position;
        }
        else if (num == 2)
        {
            anchorPos = Vector3.Lerp(StudioData.GetPlayerInfoByPos(0).m_Player.RoleBone.m_RootBone.position, StudioData.GetPlayerInfoByPos(1).m_Player.RoleBone.m_RootBone.position, 0.5f);
        }
        else if (num == 3)
        {
            anchorPos = Vector3.Lerp(StudioData.GetPlayerInfoByPos(1).m_Player.RoleBone.m_RootBone.position, StudioData.GetPlayerInfoByPos(2).m_Player.RoleBone.m_RootBone.position, 0.5f);
        }
        else
        {
            anchorPos = Vector3.Lerp(StudioData.GetPlayerInfoByPos(2).m_Player.RoleBone.m_RootBone.position, StudioData.GetPlayerInfoByPos(3).m_Player.RoleBone.m_RootBone.position, 0.5f);
        }
        return anchorPos;
    }
}

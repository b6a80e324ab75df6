/*
 * Caches the inviter's recruit data from the server and builds a share photo of the main
 * character. CaptureSharePhoto plays the stored pose on the main character, then captures the
 * given show camera together with an extra orthographic camera fitted to a screen rectangle. It
 * stores the capture, then removes the pose and the extra camera. UpdateRewardInfo sets the
 * received flag on a cached reward found by type and level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// 招募活动数据
/// </summary>
public class RecruitData
{
    /// <summary>
    /// 邀请人数
    /// </summary>
    public static int m_nInvitePeopNum = 0;
    /// <summary>
    /// 规则说明
    /// </summary>
    public static string m_strInviteRule = string.Empty;
    /// <summary>
    /// 我的邀请码
    /// </summary>
    public static string m_strInviteCode = string.Empty;
    /// <summary>
    /// 累计奖励领取情况
    /// </summary>
    public static Dictionary<byte, BindInvCodeRewardInfo> m_AcculumateRewardDic = new Dictionary<byte, BindInvCodeRewardInfo>();
    /// <summary>
    /// 循环奖励领取情况
    /// </summary>
    public static Dictionary<byte, BindInvCodeRewardInfo> m_CycleRewardList = new Dictionary<byte, BindInvCodeRewardInfo>();
    /// <summary>
    /// 当前角色拍照称号动画
    /// </summary>
    public static CaptureCameraData m_CurrentCaptureData = null;
    /// <summary>
    /// 当前角色姿势动画名称
    /// </summary>
    public static string m_CurRoleAniName = string.Empty;
    
    /// <summary>
    /// The accumulated rewards are rebuilt keyed by level; a repeated level makes Dictionary.Add
    /// throw.
    /// </summary>
    public static void SerializableRecruit(GameMsg_S2C_GetInvitationInviterInfoSuc msg)
    {
        m_nInvitePeopNum = msg.m_nCumulation;
        m_strInviteRule = msg.m_strInviteRule;
        m_strInviteCode = msg.m_strInvitationCode;
        m_AcculumateRewardDic.Clear();
        foreach (BindInvCodeRewardInfo info in msg.m_AccumulateRewardList)
        {
            m_AcculumateRewardDic.Add(info.m_nLevel, info);
        }
        m_CurRoleAniName = msg.m_AniName;
    }

    /// <summary>
    /// An unknown type or level is ignored.
    /// </summary>
    public static void UpdateRewardInfo(RecruitRewardType type, byte level, RecruitRewardFlag recivedFlag)
    {
        BindInvCodeRewardInfo rewardInfo = null;
        if (type == RecruitRewardType.Acclumulate)
        {
            if (m_AcculumateRewardDic.ContainsKey(level))
            {
                rewardInfo = m_AcculumateRewardDic[level];
            }
        }
        else if (type == RecruitRewardType.Cycle)
        {
            if (m_CycleRewardList.ContainsKey(level))
            {
                rewardInfo = m_CycleRewardList[level];
            }
        }
        if (rewardInfo != null)
        {
            rewardInfo.m_nReceivedFlag = (byte)recivedFlag;
        }
    }

    /// <summary>
    /// Runs the pose coroutine to completion, then waits for the end of the frame before creating
    /// the role camera and capturing. The pose is removed only after the capture.
    /// </summary>
    public static IEnumerator CaptureSharePhoto(Camera showCamera, Vector3 roleCamTopLeft ,Vector3 roleCamBottomRight)
    {
        List<Camera> cams = new List<Camera>();
        if (showCamera != null)
        {
            cams.Add(showCamera);
        }
        IEnumerator itor = AddMinaRoleAnimation();
        while (itor.MoveNext())
        {
            yield return null;
        }
        yield return new WaitForEndOfFrame();
        Camera roleCamera = CreateMainRoleCamera(-3, showCamera, roleCamTopLeft, roleCamBottomRight);
        cams.Add(roleCamera);
        // Captures at full screen resolution from the camera list, with the show camera first when
        // given.
        m_CurrentCaptureData = new CaptureCameraData().CaptureCamera(cams, Screen.width, Screen.height);
        RestoreMainRoleAnimation();
        GameObject.Destroy(roleCamera.gameObject);
    }

    /// <summary>
    /// Creates a camera as a child of the main player, turned to face it from 1.8 units ahead and
    /// 0.88 up. Its viewport covers the screen rectangle between the two world corners as
    /// showCamera sees them.
    /// </summary>
    private static Camera CreateMainRoleCamera(int cameraDepth, Camera showCamera, Vector3 topLeft, Vector3 bottomRight)
    {
        NewPlayer player = NewPlayer.MainPlayer;
        if (player == null)
        {
            Debug.LogWarning("Create role camera failed. NewPlayer can not be null.");
            return null;
        }
        Transform playerTransform = player.transform;
        GameObject camObject = new GameObject();
        camObject.name = "RenderRoleCamera";
        Transform camTransform = camObject.transform;
        camTransform.parent = playerTransform;
        camTransform.localPosition = new Vector3(0f, 0.88f, 1.8f);
        camTransform.localRotation = Quaternion.Euler(new Vector3(0f, 180f, 0f));
        camTransform.localScale = Vector3.zero;
        Camera cam = camObject.AddComponent<Camera>();

        Vector3 topLeftScreen = showCamera.WorldToScreenPoint(topLeft);
        Vector3 bottomRightScreen = showCamera.WorldToScreenPoint(bottomRight);
        // Viewport in 0 to 1 fractions: corners at screen (200, 600) and (600, 200) on an 800 by
        // 800 screen give x 0.25, y 0.25, width 0.5 and height 0.5.
        Rect rect = new Rect(topLeftScreen.x / Screen.width, bottomRightScreen.y / Screen.height, (bottomRightScreen.x - topLeftScreen.x) / Screen.width, (topLeftScreen.y - bottomRightScreen.y) / Screen.height);

        if (rect != cam.rect)
        {
            cam.rect = rect;
        }
        // Clears only depth and renders just the Player layer, so the character is drawn over what
        // earlier cameras rendered.
        cam.clearFlags = CameraClearFlags.Depth;
        cam.orthographic = true;
        cam.cullingMask = 1 << LayerMask.NameToLayer("Player");
        cam.orthographicSize = 1f;
        cam.depth = cameraDepth;

        return cam;
    }
    /// <summary>
    /// 添加人物动作
    /// </summary>
    private static IEnumerator AddMinaRoleAnimation()
    {
        // Loads the pose clip by name and adds it as SharePose on layer 2 with full weight,
        // playing once. It cross-fades to the clip over 0.3 seconds. A missing player, name or
        // clip only logs.
        NewPlayer player = NewPlayer.MainPlayer;
        if (player != null)
        {
            if (!string.IsNullOrEmpty(m_CurRoleAniName))
            {
                IEnumerator itor = AnimationLoader.LoadSingleAnimation(m_CurRoleAniName);
                while (itor.MoveNext())
                {
                    yield return null;
                }
                AnimationClip clip = AnimationLoader.GetAnimationClip(m_CurRoleAniName);
                if (clip != null)
                {
                    // An Animation component is added when the body lacks one.
                    Animation playerAni = player.RoleBody.animation;
                    if (playerAni == null)
                    {
                        playerAni = player.RoleBody.gameObject.AddComponent<Animation>();
                    }
                    playerAni.AddClip(clip, "SharePose");
                    playerAni["SharePose"].wrapMode = WrapMode.Once;
                    playerAni["SharePose"].layer = 2;
                    playerAni["SharePose"].weight = 1f;
                    playerAni.CrossFade("SharePose", 0.3f);
                }
                else
                {
                    Debug.LogWarning("Load inviter pose failed." + m_CurRoleAniName);
                }
            }
            else
            {
                Debug.LogWarning("Player inviter pose name is null.");
            }
        }
        else
        {
            Debug.LogError("Add role animation failed,Player can not be null.");
        }
        yield return null;
    }

    /// <summary>
    /// Stops and removes the SharePose clip and releases the loaded animation. It must run after
    /// the capture, or the pose is gone from the photo.
    /// </summary>
    private static void RestoreMainRoleAnimation()
    {
        NewPlayer player = NewPlayer.MainPlayer;
        if (player == null)
        {
            Debug.LogError("Restore role animation failed.Player can not be null.");
            return;
        }
        if (!string.IsNullOrEmpty(m_CurRoleAniName))
        {
            Animation ani = player.RoleBody.animation;
            if (ani != null)
            {
                ani.Stop("SharePose");
                DestroyClip(ani, "SharePose");
            }
            AnimationLoader.ReleaseAnimation(m_CurRoleAniName);
        }
        else
        {
            Debug.LogWarning("Restore role pose failed.Pose name is null.");
        }
    }

    /// <summary>
    /// Removes the named clip from the component and destroys it.
    /// </summary>
    private static void DestroyClip(Animation ani, string clipName)
    {
        if (ani != null)
        {
            AnimationClip clip = ani.GetClip(clipName);
            if (clip != null)
            {
                ani.RemoveClip(clip);
            }
            GameObject.Destroy(clip);
        }
    }
}

/*
 * Controls the recruit window. It shows the invite code and invitee count, opens the reward and
 * rule popups, and builds a poster image for sharing. OnShowWnd hides the sub-panels, fills the
 * labels and fills the poster in a coroutine; m_bReadyShow is set only after that coroutine
 * finishes. The share buttons capture the poster camera through RecruitData, save it as a PNG,
 * show an Android toast and hand the file to MainLogic.SharePhoto with a platform code. Server
 * replies to reward claims arrive in OnGetInvitationRewardSuc and refresh the matching reward row.
 */
using UnityEngine;
using System.Collections;

public class RecruitUI_Ctrl : UIWnd
{
    [SerializeField]
    private UILabel m_InvitationCodeLabel;
    [SerializeField]
    private UILabel m_InvitationPeopleLabel;
    [SerializeField]
    private RecruitUI_RewardCtrl m_RewardCtrl;
    [SerializeField]
    private PuzzleUI_Help m_PuzzleHelp;
    [SerializeField]
    private RecruitUI_SharePhotoCtrl m_SharePhotoCtrl;

    private string m_FileNameTemp = "capturetemp.png";
    private string m_FileName = "LWTS_Invitation.png";
    /// <summary>
    /// Full path of the last saved share image, built in OnSharePhoto and passed to
    /// MainLogic.SharePhoto.
    /// </summary>
    private string m_FilePathTemp = string.Empty;

    void Start()
    {
        GlobalFunc.SetFont(this.gameObject);

        // Registers for reward-claim replies, which are sent by
        // RecruitUI_RewardItem.OnRewardClickEvent.
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_GetInvitationRewardRes, OnGetInvitationRewardSuc);
    }

    public override void OnShowWnd(WndData wndData)
    {
        m_RewardCtrl.gameObject.SetActive(false);
        m_PuzzleHelp.gameObject.SetActive(false);
        m_SharePhotoCtrl.gameObject.SetActive(false);

        m_InvitationCodeLabel.text = RecruitData.m_strInviteCode;
        m_InvitationPeopleLabel.text = RecruitData.m_nInvitePeopNum.ToString();

        StartCoroutine(InitSharePhoto());
    }

    /// <summary>
    /// Steps the poster enumerator one step per frame, then marks the window ready to show.
    /// </summary>
    IEnumerator InitSharePhoto()
    {
        IEnumerator itor = m_SharePhotoCtrl.InitSharePhoto();
        while (itor.MoveNext())
        {
            yield return null;
        }

        m_bReadyShow = true;
    }

    /// <summary>
    /// Releases the poster background and any capture still held. The static reference is cleared
    /// before its texture is freed.
    /// </summary>
    public override void OnHideWnd()
    {
        m_SharePhotoCtrl.ReleaseBGTexture();
        CaptureCameraData data = RecruitData.m_CurrentCaptureData;
        if (data != null)
        {
            RecruitData.m_CurrentCaptureData = null;
            data.ReleaseTexture();
        }

        base.OnHideWnd();
    }

    private void OnGetInvitationRewardSuc(GameMsgBase bMsg)
    {
        GameMsg_S2C_GetInvitationInviterRewardSuc msg = bMsg as GameMsg_S2C_GetInvitationInviterRewardSuc;
        // The reply is cast with 'as', and its type and level select which reward rows get their
        // button state refreshed.
        m_RewardCtrl.RefreshReward((RecruitRewardType)msg.m_nType, msg.m_nLevel);
    }

    void OnCloseClickEvent()
    {
        UIMgr.HideUI(UIID);
    }

    void OnAccumulateClickEvent()
    {
        m_RewardCtrl.gameObject.SetActive(true);
        m_RewardCtrl.InitRewards(RecruitRewardType.Acclumulate);
    }

    void OnInviteRuleClickEvent()
    {
        m_PuzzleHelp.gameObject.SetActive(true);
        m_PuzzleHelp.SetHelp(SystemTips.GetTipsContent("Recruit_InviteRule"), RecruitData.m_strInviteRule);
    }

    void OnShareToWeixinClickEvent()
    {
        Camera sharePhotoCamera = m_SharePhotoCtrl.GetSharePhotoCamera();
        if (sharePhotoCamera != null)
        {
            // Runs on MainGame.maingame rather than on this component, so the coroutine is not
            // tied to this window's active state.
            MainGame.maingame.StartCoroutine(
                OnSharePhoto(
                sharePhotoCamera,
                m_SharePhotoCtrl.GetRoleCamTopLeftDock(),
                m_SharePhotoCtrl.GetRoleCamBottomRightDock(),
                0
                )
                );
        }
        else
        {
            Debug.LogWarning("Share photo camera can not be null.Please check it.");
        }
    }

    #region 分享平台枚举：0为QQ空间，1为新浪微博，2为微信

    void OnClickQzone()
    {
        byte platForm = 0;
        SharePhoto(platForm);
    }

    void OnClickSina()
    {
        byte platForm = 1;
        SharePhoto(platForm);
    }

    void OnClickWeChat()
    {
        byte platForm = 2;
        SharePhoto(platForm);
    }
    #endregion

    #region 截图分享处理
    /// <summary>
    /// Shares through the platform code passed by the region's click handlers. The code is sent as
    /// its decimal string, for example 2 becomes "2".
    /// </summary>
    private void SharePhoto(byte platForm)
    {
        Camera sharePhotoCamera = m_SharePhotoCtrl.GetSharePhotoCamera();
        if (sharePhotoCamera != null)
        {
            MainGame.maingame.StartCoroutine(
                OnSharePhoto(
                sharePhotoCamera,
                m_SharePhotoCtrl.GetRoleCamTopLeftDock(),
                m_SharePhotoCtrl.GetRoleCamBottomRightDock(),
                platForm
                )
                );
        }
        else
        {
            Debug.LogWarning("Share photo camera can not be null.Please check it.");
        }
    }

    IEnumerator OnSharePhoto(Camera bgCamera, Vector3 roleCamTopLeft, Vector3 roleCamBottomRight, byte platformType)
    {
        // The share panel is activated before capture so that its camera and poster labels are
        // live for RecruitData.CaptureSharePhoto.
        LoadingControl.ShowLoading(true);
        m_SharePhotoCtrl.gameObject.SetActive(true);
        IEnumerator itor = RecruitData.CaptureSharePhoto(bgCamera, roleCamTopLeft, roleCamBottomRight);
        while (itor.MoveNext())
        {
            yield return null;
        }

        CaptureCameraData data = RecruitData.m_CurrentCaptureData;
        if (data != null)
        {
            // Joined by plain concatenation, so m_AbsoluteParentPath must already end with a path
            // separator for the file to land inside that folder.
            m_FilePathTemp = data.m_AbsoluteParentPath + m_FileName;

            try
            {
                if (!System.IO.Directory.Exists(data.m_AbsoluteParentPath))
                {
                    System.IO.Directory.CreateDirectory(data.m_AbsoluteParentPath);
                }

                // Writes the captured texture as PNG bytes and then shows a toast through the
                // current Android activity. Any exception in either step is logged and shows the
                // failure toast instead.
                System.IO.File.WriteAllBytes(m_FilePathTemp, data.m_Texture.EncodeToPNG());

                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        jo.Call("showToast", SystemTips.GetTipsContent("CapturePhoto_Tip_Suc", new string[] { string.Empty, data.m_AbsoluteParentPath }));
                    }
                }
            }
            catch (System.Exception ex)
            {
                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        jo.Call("showToast", SystemTips.GetTipsContent("CapturePhoto_Tip_Fail"));
                    }
                }

                Debug.LogWarning("Save screenShot image failed." + ex);
            }
            // After either outcome, the capture is dropped from RecruitData and its texture
            // released, and the panel and loading indicator are hidden before sharing.
            RecruitData.m_CurrentCaptureData = null;
            data.ReleaseTexture();
            m_SharePhotoCtrl.gameObject.SetActive(false);
            LoadingControl.ShowLoading(false);

            string shareContent = string.Empty;
            // Share text includes the invite code and server name only when the main player and
            // its attributes exist; otherwise it stays empty.
            if (NewPlayer.MainPlayer != null && NewPlayer.MainPlayer.RoleAttr != null)
            {
                shareContent = SystemTips.GetTipsContent("Share_InvitationPhoto_Txt", new string[] {string.Empty, RecruitData.m_strInviteCode,
                                                                                            NewPlayer.MainPlayer.RoleAttr.PlayerServerName});
            }

            MainLogic.SharePhoto(m_FilePathTemp, shareContent, platformType.ToString(), "0");
        }
        else
        {
            m_SharePhotoCtrl.gameObject.SetActive(false);
            LoadingControl.ShowLoading(false);
            Debug.LogWarning("Share invitation photo failed.Photo data is null.");
        }
    }

    #endregion
}

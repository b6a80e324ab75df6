/*
 * Shows a captured photo for sharing, saves it as a PNG when the window opens, and passes the
 * saved path to MainLogic.SharePhoto when a share button is pressed. OnShowWnd stores the
 * CaptureDataBase from the window data. The share and close handlers read that data later, and
 * OnHideWnd releases its image. Start sizes and centres the photo and its background between two
 * dock markers, keeping the screen's aspect ratio.
 */
using UnityEngine;
using System;
using System.IO;


public class CommunitySharingUI_Ctrl : UIWnd
{
    [SerializeField]
    private GameObject m_PhotoBackground;
    [SerializeField]
    private UITexture m_PhotoTexture;
    [SerializeField]
    private Transform m_DockTL;
    [SerializeField]
    private Transform m_DockBR;
    [SerializeField]
    private GameObject m_goShareArea; //ios 控制
    

    private CaptureDataBase m_CommunitySharingData;//照片截图或录制视频时必须填入
    private string m_FileNameTemp = "capturetemp.png";
    /// <summary>
    /// Full path of the saved PNG, built in OnShowWnd and later handed to SharePhoto.
    /// </summary>
    private string m_FilePathTemp = string.Empty;

    void Start()
    {
        GlobalFunc.SetFont(this.gameObject);
        AutoSetTextureScale();
    }

    public override void OnShowWnd(WndData wndData)
    {
        if(wndData != null && wndData.ExData != null)
        {
            // ExData must be a CaptureDataBase; any other type makes this cast throw.
            m_CommunitySharingData = (CaptureDataBase)wndData.ExData;
            if(m_CommunitySharingData.m_Texture != null)
            {
                m_PhotoTexture.gameObject.SetActive(true);
                m_PhotoTexture.mainTexture = m_CommunitySharingData.m_Texture;

                Texture2D temTexture = (Texture2D)m_PhotoTexture.mainTexture;
                //尽量保证分享照片的清晰度
                temTexture.filterMode = FilterMode.Trilinear;
                temTexture.anisoLevel = 4;
                temTexture.wrapMode = TextureWrapMode.Clamp;
            }
            else
            {
                m_PhotoTexture.gameObject.SetActive(false);
            }

            //保存图片
            m_FilePathTemp = m_CommunitySharingData.m_AbsoluteParentPath + m_CommunitySharingData.m_FileName;

            // Parent path and file name are joined by plain concatenation, so the parent path must
            // end with a separator. Any failure here, including a null m_Texture reaching
            // EncodeToPNG, is caught and reported with the failure toast.
            try
            {
                if (!Directory.Exists(m_CommunitySharingData.m_AbsoluteParentPath))
                {
                    Directory.CreateDirectory(m_CommunitySharingData.m_AbsoluteParentPath);
                }
                File.WriteAllBytes(m_FilePathTemp, m_CommunitySharingData.m_Texture.EncodeToPNG());
                // The toast is shown by calling showToast on the current Android activity.
                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jo.Call("showToast", SystemTips.GetTipsContent("CapturePhoto_Tip_Suc", new string[] { "", m_CommunitySharingData.m_AbsoluteParentPath }));
                }
            }
            catch (Exception error)
            {
                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jo.Call("showToast", SystemTips.GetTipsContent("CapturePhoto_Tip_Fail"));
                }
                Debug.LogWarning("Save screenShot image failed." + error); 
            }

            // The share area is hidden when the iOS hide flag is set.
            if(StaticData.SysMgr.m_bHideForIos)
            {
                m_goShareArea.SetActive(false);
            }
        }

        // Set whether or not window data arrived.
        m_bReadyShow = true;
    }

    public override void OnHideWnd()
    {
        //释放数据
        if (m_CommunitySharingData != null)
        {
            m_CommunitySharingData.ReleaseImage();
        }
        base.OnHideWnd();
    }

    void OnCloseClickEvent()
    {
        // Closing either hides this window or opens the follow-up UI named in the capture data,
        // passing this window's id; the data must already be set.
        if(m_CommunitySharingData.m_NextShowUI == UIFlag.None)
        {
            UIMgr.HideUI(UIID);
        }
        else
        {
            UIMgr.ShowUISync(m_CommunitySharingData.m_NextShowUI, null, UIID);
        }
    }

    void OnQzoneClick()
    {
        int nType = 0; // 0 qq 1 weibo 2 pengyouquan 
        SharePhotoClick(nType.ToString());
    }

    void OnSinaClick()
    {
        int nType = 1; // 0 qq 1 weibo 2 pengyouquan 
        SharePhotoClick(nType.ToString());
    }

    void OnWechatClick()
    {
        int nType = 2; // 0 qq 1 weibo 2 pengyouquan 
        SharePhotoClick(nType.ToString());
    }

    private void SharePhotoClick(string platform)
    {
        if (m_CommunitySharingData != null)
        {
            // The system default text is used unless the capture names a share source, in which
            // case its own content is sent; the source enum is passed as its integer string.
            string shareContent = StaticData.SysMgr.m_strSocialShareText;
            if(m_CommunitySharingData.m_ShareUI != ShareUIFlag.None)
            {
                shareContent = m_CommunitySharingData.m_ShareContent;
            }
            MainLogic.SharePhoto(m_FilePathTemp, shareContent, platform, ((int)m_CommunitySharingData.m_ShareUI).ToString());//存放地址，分享文本，分享平台，分享来源）
        }
        else
        {
            Debug.LogWarning("Share photo failed.The photo data is null.");
        }

        // The window hides after every share attempt, including when there is no data.
        UIMgr.HideUI(UIID);
    }

    void AutoSetTextureScale()
    {
        // Shrinks the screen size, keeping its aspect ratio, until it fits between the dock
        // markers. Each pass shrinks more, since the factor drops by 0.01 and is applied
        // cumulatively. Example: a 1920×1080 screen and a 1000×600 range take 11 passes to a total
        // factor near 0.503, giving about 966×543.
        Vector3 TL = m_DockTL.localPosition;
        Vector3 BR = m_DockBR.localPosition;
        Vector2 vRangeSize = new Vector2(Mathf.Abs(TL.x - BR.x), Mathf.Abs(TL.y - BR.y));
        Vector2 vArea = new Vector3(Screen.width, Screen.height);
        float DeltaScale = 1.0f;
        while (vArea.x > vRangeSize.x || vArea.y > vRangeSize.y)
        {
            DeltaScale -= 0.01f;
            vArea.x *= DeltaScale;
            vArea.y *= DeltaScale;
        }

        //set image scale
        m_PhotoTexture.transform.localScale = vArea - Vector2.one * 10;
        // The background uses the full fitted size, while the photo above is 10 units smaller on
        // each axis, leaving a border.
        m_PhotoBackground.transform.localScale = vArea;

        //set position 
        Vector2 cfg_vResultPos = new Vector2((BR.x - TL.x) * 0.5f + TL.x, (TL.y - BR.y) * 0.5f + BR.y);
        // Both are centred at the midpoint of the dock markers.
        m_PhotoTexture.transform.localPosition = cfg_vResultPos;
        m_PhotoBackground.transform.localPosition = cfg_vResultPos;
    }
}

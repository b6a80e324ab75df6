/*
 * Shows one role's photo full-size. On show it takes the role id from the window data and at once
 * displays any cached small photo as a placeholder. A coroutine then runs the big-photo download
 * step, passing the MD5 of the local big file, loads that file into the cache and swaps it in.
 * Update polls the loader stored in m_DownloadingInfo to fill the progress sprite, and drops it on
 * completion or on a download error. On hide, the cached big texture for the role is released.
 */
using UnityEngine;
using System.Collections;

public class PhotoScanUI_Ctrl : UIWnd
{
    [SerializeField]
    private UITexture m_PhotoTexture;
    [SerializeField]
    private UISprite m_BigProgressSprite;
    [SerializeField]
    private GameObject m_BigLoading;
    [SerializeField]
    private UILabel m_TipLabel;

    private uint m_RoleId;
    private PhotoLoader m_DownloadingInfo;

    public override void OnShowWnd(WndData wndData)
    {
        if (wndData != null && wndData.ExData != null)
        {
            // Unboxing needs ExData to be a boxed uint; any other type throws. With no ExData, the
            // id from the previous showing is kept.
            m_RoleId = (uint)wndData.ExData;
        }

        m_BigProgressSprite.fillAmount = 0;
        m_DownloadingInfo = null;
        m_TipLabel.text = string.Empty;

        StartCoroutine(LoadImage(m_RoleId));
        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        // An id of 0 means no role was ever set, so there is nothing to release.
        if (m_RoleId != 0)
        {
            PhotoLoader.ReleaseLocalTexture(m_RoleId, PhotoType.Big);
        }

        base.OnHideWnd();
    }

    void Update()
    {
        if (m_DownloadingInfo != null)
        {
            // Progress is on a 0–100 scale, so a value of 45 gives a fill of 0.45.
            m_BigProgressSprite.fillAmount = m_DownloadingInfo.m_Progress / 100f;
            if (m_DownloadingInfo.m_Progress >= 100)
            {
                m_BigProgressSprite.fillAmount = 0;
                m_DownloadingInfo = null;
            }
        }

        // This check runs after the completion check, so an error set on a loader that already
        // reached 100 has been dropped and is not shown.
        if (m_DownloadingInfo != null && !string.IsNullOrEmpty(m_DownloadingInfo.ErrorMsgDownload))
        {
            m_TipLabel.text = m_DownloadingInfo.ErrorMsgDownload;
            m_BigProgressSprite.fillAmount = 0;
            m_DownloadingInfo = null;
        }
    }

    /// <summary>
    /// The parameter hides the field of the same name, so everything inside uses the id passed in.
    /// </summary>
    private IEnumerator LoadImage(uint m_RoleId)
    {
        m_BigLoading.SetActive(true);

        PhotoInfo smallInfo = PhotoLoader.GetLocalTexture(m_RoleId, PhotoType.Small);
        if (smallInfo != null)
        {
            m_PhotoTexture.gameObject.SetActive(true);
            m_PhotoTexture.mainTexture = smallInfo.m_Texture;
            m_PhotoTexture.MakePixelPerfect();
        }
        else
        {
            m_PhotoTexture.gameObject.SetActive(false);
        }

        IEnumerator itor = null;

        PhotoLoader downloadingInfo = new PhotoLoader();
        m_DownloadingInfo = downloadingInfo;
        // The path is the image folder plus the id, "_", the numeric big type and ".lwp". The hash
        // of that local file is handed to the download step.
        string strMd5 = XQMD5.GetFileMd5String(GlobalValue.s_ImageDir + m_RoleId + "_" + (byte)PhotoType.Big + ".lwp");
        
        itor = downloadingInfo.DownloadPhoto(m_RoleId, PhotoType.Big, strMd5);
        // The inner routine is stepped by hand, one frame per MoveNext, and its yielded values
        // never reach Unity.
        while (itor.MoveNext())
        {
            yield return null;
        }

        // Loading into the cache must finish before GetLocalTexture can return the big photo.
        itor = PhotoLoader.LoadTextureLocal(m_RoleId, PhotoType.Big);
        while (itor.MoveNext())
        {
            yield return null;
        }

        PhotoInfo bigInfo = PhotoLoader.GetLocalTexture(m_RoleId, PhotoType.Big);
        if (bigInfo != null)
        {
            m_PhotoTexture.gameObject.SetActive(true);
            m_PhotoTexture.mainTexture = bigInfo.m_Texture;
            m_PhotoTexture.MakePixelPerfect();
        }
        else
        {
            m_PhotoTexture.gameObject.SetActive(false);
        }

        m_BigLoading.SetActive(false);
    }

    private void OnCloseClickEvent()
    {
        UIMgr.HideUI(UIID);
    }
}

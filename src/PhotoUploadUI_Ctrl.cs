/*
 * Lets the main player view and replace their own photo. Showing the window starts two independent
 * coroutines that fetch, load and display the small and big photos. The camera and gallery buttons
 * call captureTexture on the Android activity with a capture type, the role id and a temp folder.
 * When OnCaptureTextureResult runs, it loads the temp small and big JPGs, shows them and uploads
 * the big bytes with their MD5. It also drives progress through m_UploadingInfo, which Update
 * polls. An upload that reaches exactly 100 saves the big photo locally and copies the small temp
 * file into the image folder.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class PhotoUploadUI_Ctrl : UIWnd
{
    [SerializeField]
    private UITexture m_BigTexture;
    [SerializeField]
    private UILabel m_BigProgressLabel;
    [SerializeField]
    private UISprite m_BigProgressSprite;
    [SerializeField]
    private GameObject m_BigLoading;
    [SerializeField]
    private UITexture m_SmallTexture;
    [SerializeField]
    private GameObject m_SmallNoneObj;

    private PhotoLoader m_UploadingInfo;
  
    public override void OnShowWnd(WndData wndData)
    {
        m_BigProgressLabel.text = string.Empty;
        m_BigProgressSprite.fillAmount = 0;
        // Clears a loader left from an earlier showing so Update does not report stale progress.
        m_UploadingInfo = null;

        InitPhoto();
        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        NewPlayer player = NewPlayer.MainPlayer;
        if (player != null)
        {
            // Only the big texture is released here; the small cached texture stays.
            PhotoLoader.ReleaseLocalTexture(player.RoleAttr.RoleID, PhotoType.Big);
        }

        base.OnHideWnd();
    }

    void Update()
    {
        // Negative progress is skipped, so nothing is drawn until the uploader reports a value.
        if (m_UploadingInfo != null && m_UploadingInfo.m_Progress >= 0)
        {
            m_BigProgressSprite.fillAmount = m_UploadingInfo.m_Progress / 100f;
            // The label clamps anything over 100, so 37 shows "37 %" and 130 shows "100%".
            m_BigProgressLabel.text = m_UploadingInfo.m_Progress <= 100 ? m_UploadingInfo.m_Progress.ToString() + " %" : "100%";
            if (m_UploadingInfo.m_Progress >= 100)
            {
                m_BigProgressLabel.text = string.Empty;
                m_BigProgressSprite.fillAmount = 0;
                m_UploadingInfo = null;
            }
        }

        // The error text stays on the label, and the sprite keeps its last fill.
        if (m_UploadingInfo != null && !string.IsNullOrEmpty(m_UploadingInfo.ErrorMsgUpload))
        {
            m_BigProgressLabel.text = m_UploadingInfo.ErrorMsgUpload;
            m_UploadingInfo = null;
        }
    }

    private void InitPhoto()
    {
        NewPlayer player = NewPlayer.MainPlayer;
        if (player != null)
        {
            uint roleId = player.RoleAttr.RoleID;

            // The two coroutines use their own loaders, not m_UploadingInfo, so these downloads
            // show no progress bar.
            StartCoroutine(DisplayPhotoSmall(roleId));
            StartCoroutine(DisplayPhotoBig(roleId));
        }
    }

    private IEnumerator DisplayPhotoSmall(uint roleId)
    {
        // The placeholder is shown until a small texture is actually loaded.
        m_SmallTexture.gameObject.SetActive(false);
        m_SmallNoneObj.SetActive(true);

        PhotoLoader downloadSmall = new PhotoLoader();
        string strMd5Small = XQMD5.GetFileMd5String(GlobalValue.s_ImageDir + roleId + "_" + (byte)PhotoType.Big + ".lwp");
        IEnumerator itor = downloadSmall.DownloadPhoto(roleId, PhotoType.Small, strMd5Small);
        while (itor.MoveNext())
        {
            yield return null;
        }

        // The photo is loaded only if a local file exists after the download step; otherwise the
        // placeholder stays.
        if (PhotoLoader.JudgeHasTextureLocal(roleId, PhotoType.Small))
        {
            itor = PhotoLoader.LoadTextureLocal(roleId, PhotoType.Small);
            while (itor.MoveNext())
            {
                yield return null;
            }

            PhotoInfo smallInfo = PhotoLoader.GetLocalTexture(roleId, PhotoType.Small);
            if (smallInfo != null)
            {
                m_SmallNoneObj.SetActive(false);
                m_SmallTexture.gameObject.SetActive(true);
                m_SmallTexture.mainTexture = smallInfo.m_Texture;
                m_SmallTexture.MakePixelPerfect();

                // Refreshes the personal board's image, but only when that board currently exists.
                if (PersonalBoard_Information.Instance != null)
                {
                    StartCoroutine(PersonalBoard_Information.Instance.SetImage(roleId));
                }
            }
            else
            {
                m_SmallTexture.gameObject.SetActive(false);
                m_SmallNoneObj.SetActive(true);
            }
        }
        else
        {
            m_SmallTexture.gameObject.SetActive(false);
            m_SmallNoneObj.SetActive(true);
        }
    }

    private IEnumerator DisplayPhotoBig(uint roleId)
    {
		// The big panel follows the same pattern as the small one, but shows a loading indicator
		// instead of a placeholder.
		m_BigTexture.gameObject.SetActive(false);
		m_BigLoading.SetActive(true);

        PhotoLoader downloadBig = new PhotoLoader();
        string strMd5Big = XQMD5.GetFileMd5String(GlobalValue.s_ImageDir + roleId + "_" + (byte)PhotoType.Big + ".lwp");
        IEnumerator itor = downloadBig.DownloadPhoto(roleId, PhotoType.Big, strMd5Big);
        while (itor.MoveNext())
        {
            yield return null;
        }

        // When no local big file exists, the texture stays hidden.
        if (PhotoLoader.JudgeHasTextureLocal(roleId, PhotoType.Big))
        {
            itor = PhotoLoader.LoadTextureLocal(roleId, PhotoType.Big);
            while (itor.MoveNext())
            {
                yield return null;
            }

            PhotoInfo bigInfo = PhotoLoader.GetLocalTexture(roleId, PhotoType.Big);
            if (bigInfo != null)
            {
                m_BigTexture.gameObject.SetActive(true);
                m_BigTexture.mainTexture = bigInfo.m_Texture;
                m_BigTexture.MakePixelPerfect();
            }
            else
            {
                m_BigTexture.gameObject.SetActive(false);
            }
        }
        else
        {
            m_BigTexture.gameObject.SetActive(false);
        }

		// The loading indicator is hidden on every path once the coroutine ends.
		m_BigLoading.SetActive(false);
    }

    /// <summary>
    /// The image name is used only in the error log if there is no main player.
    /// </summary>
    private void OnCaptureTextureResult(string imageName)
    {
        StartCoroutine(CaptureTextureResult(imageName));
    }

    private IEnumerator CaptureTextureResult(string imageName)
    {
        // Resets both panels to their empty state before anything new is loaded.
        m_SmallTexture.gameObject.SetActive(false);
        m_SmallNoneObj.SetActive(true);

        m_BigTexture.gameObject.SetActive(false);
        m_BigLoading.SetActive(false);

        NewPlayer player = NewPlayer.MainPlayer;
        if (player != null)
        {
            uint roleId = player.RoleAttr.RoleID; 

            m_BigTexture.gameObject.SetActive(false);

            m_SmallTexture.gameObject.SetActive(false);          
            m_SmallNoneObj.SetActive(true);

            // Reads the temp JPG through the WWW-form image folder under a key of the id, "_" and
            // the numeric type. The result is then looked up by GetLocalTexture with the same id
            // and type.
            string smallPhotoPath = GlobalValue.s_ImageWWWDir + "temp/" + roleId + "_" + (byte)PhotoType.Small + ".jpg";
            IEnumerator itor = PhotoLoader.LoadTextureLocal(roleId + "_" + (byte)PhotoType.Small, smallPhotoPath);
            while (itor.MoveNext())
            {
                yield return null;
            }

            PhotoInfo smallInfo = PhotoLoader.GetLocalTexture(roleId, PhotoType.Small);
            if (smallInfo != null)
            {
                m_SmallNoneObj.SetActive(false);
                m_SmallTexture.gameObject.SetActive(true);
                m_SmallTexture.mainTexture = smallInfo.m_Texture;
                m_SmallTexture.MakePixelPerfect();
            }
            else
            {
                m_SmallTexture.gameObject.SetActive(false);
                m_SmallNoneObj.SetActive(true);
            }

            // The big temp file is loaded the same way after the small one finishes.
            string bigPhotoPath = GlobalValue.s_ImageWWWDir + "temp/" + roleId + "_" + (byte)PhotoType.Big + ".jpg";
            itor = PhotoLoader.LoadTextureLocal(roleId + "_" + (byte)PhotoType.Big, bigPhotoPath);
            while (itor.MoveNext())
            {
                yield return null;
            }

            PhotoInfo bigInfo = PhotoLoader.GetLocalTexture(roleId, PhotoType.Big);
            if (bigInfo != null)
            {
                m_BigTexture.gameObject.SetActive(true);
                m_BigTexture.mainTexture = bigInfo.m_Texture;
                m_BigTexture.MakePixelPerfect();

                if (bigInfo != null)
                {
                    PhotoLoader uploader = new PhotoLoader();
                    m_UploadingInfo = uploader;
                    // The MD5 of the exact bytes being sent goes with the upload.
                    string strMd5 = XQMD5.GetByteMd5String(bigInfo.m_Bytes);
                    // Progress shown by Update comes from this uploader while the loop below steps
                    // it one frame at a time.
                    itor = uploader.UplaodPhoto(roleId, PhotoType.Big, strMd5, bigInfo.m_Bytes);
                    
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }

                    // Only an upload that ends at exactly 100 commits the photo locally. A partial
                    // or failed upload leaves the local files untouched.
                    if (uploader.m_Progress == 100)
                    {
                        uploader.SaveAsLocalTexture(bigInfo.m_Bytes, roleId, PhotoType.Big);

                        // The small temp JPG is copied, overwriting, to the id_type.lwp name in
                        // the image folder. The small bytes themselves are not uploaded here.
                        string smallPhotoSrcPath = GlobalValue.s_ImageDir + "temp/" + roleId + "_" + (byte)PhotoType.Small + ".jpg";
                        string smallPhotoDestPath = GlobalValue.s_ImageDir + roleId + "_" + (byte)PhotoType.Small + ".lwp";
                        CopyLocalTexture(smallPhotoSrcPath, smallPhotoDestPath);
                    }

                    // The board refresh runs whether or not the upload reached 100.
                    if (PersonalBoard_Information.Instance != null)
                    {
                        StartCoroutine(PersonalBoard_Information.Instance.SetImage(roleId));
                    }
                }
            }
            else
            {
                m_BigTexture.gameObject.SetActive(false);
            }
        }
        else
        {
            Debug.LogError("CaptureTextureResult error." + imageName);
        }
    }

    /// <summary>
    /// A missing source file is ignored. A failed copy is logged rather than thrown, and an
    /// existing destination is overwritten.
    /// </summary>
    private void CopyLocalTexture(string srcPath, string destPath)
    {
        if (File.Exists(srcPath))
        {
            try
            {
                File.Copy(srcPath, destPath, true);
            }
            catch (System.Exception e)
            {
                Debug.LogError("Copy texture failed." + e.Message);
            }
        }

        return;
    }

    /// <summary>
    /// Deletes the folder and everything in it. Failures are logged rather than thrown.
    /// </summary>
    private void DelLocalDirectory(string path)
    {
        if (Directory.Exists(path))
        {
            try
            {
                Directory.Delete(path,true);
            }
            catch (System.Exception e)
            {
                Debug.LogError("Delete texture failed." + e.Message);
            }
        }

        return;
    }

    /// <summary>
    /// Sent to the Android side as a byte, so Camera is 1 and Photo is 2.
    /// </summary>
    enum CaptureType
    {
        None = 0,
        Camera,
        Photo,
    }

    private void OnFromCameraClickEvent()
    {
        NewPlayer player = NewPlayer.MainPlayer;
        if (player != null)
        {
            InvokeDiffCameraAPI(CaptureType.Camera, player.RoleAttr.RoleID);
        }
    }

    private void OnFromPhotoClickEvent()
    {
        NewPlayer player = NewPlayer.MainPlayer;
        if (player != null)
        {
            InvokeDiffCameraAPI(CaptureType.Photo, player.RoleAttr.RoleID);
        }
    }

    /// <summary>
    /// Calls captureTexture on Unity's current Android activity with the type as a byte, the role
    /// id as text and the temp folder under the image folder. The using blocks dispose the Java
    /// references.
    /// </summary>
    private void InvokeDiffCameraAPI(CaptureType type, uint roleId)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject curActivity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                curActivity.Call("captureTexture", (byte)type, roleId.ToString(), GlobalValue.s_ImageDir + "temp/");
            }
        }

    }

    private void OnCloseBtnClickEvent()
    {
        UIMgr.HideUI(UIID);
    }
}

/*
 * Captures the whole screen into a Texture2D through a coroutine run on MainGame.maingame, using
 * one shared instance that is created on first use. CaptureImage stores the start and end
 * callbacks and starts ToCapture. ToCapture calls the start callback, lets a frame pass, names the
 * file, waits for end of frame and reads the screen pixels, then calls the end callback a frame
 * later. The static ReleaseImage destroys the texture only when no capture is between those steps.
 */
using System;
using System.Collections;
using UnityEngine;

public class CaptureData : CaptureDataBase
{
    private static CaptureData s_CaptureData = null;
    private static CaptureData capturedata
    {
        get
        {
            if (s_CaptureData == null)
            {
                s_CaptureData = new CaptureData();
            }

            return s_CaptureData;
        }
    }

    /// <summary>
    /// True only from the frame after the start callback until the pixels have been read;
    /// CaptureImage and the static ReleaseImage both do nothing while it is set.
    /// </summary>
    private bool m_bInProc = false;
    public byte[] m_Bytes = null;
    public string m_RelativePath;

    public static void ReleaseImage()
    {
        if (!capturedata.m_bInProc)
        {
            var texture = capturedata.m_Texture;
            if(texture != null)
            {
                capturedata.m_FileName = string.Empty;
                capturedata.m_Texture = null;
                UnityEngine.Object.Destroy(texture);
            }
        }
    }

    /// <summary>
    /// Unlike the static ReleaseImage, this clears the file name, the texture reference and the
    /// encoded bytes without checking m_bInProc.
    /// </summary>
    public void ReleaseImageAll()
    {
        m_FileName = string.Empty;
        // Attention:You must set texture = null,
        // because we must let texture go with DestroyImage info.
        m_Texture = null;
        m_Bytes = null;

        var texture = m_Texture;
        if (texture != null)
        {
            m_Texture = null;
            UnityEngine.Object.Destroy(texture);
        }
    }

    public static void CaptureImage(CaptureCallback startCb, CaptureCallback endCb, UIFlag nextToUI = UIFlag.None)
    {
        if(!capturedata.m_bInProc)
        {
            capturedata.m_StartCallback = startCb;
            capturedata.m_EndCallback = endCb;
            capturedata.m_NextShowUI = nextToUI;
            capturedata.m_ShareUI = ShareUIFlag.None;
            MainGame.maingame.StartCoroutine(capturedata.ToCapture());
        }
    }

    private IEnumerator ToCapture()
    {
        if (m_StartCallback != null)
        {
            m_StartCallback(this);
            m_StartCallback = null;
        }

        yield return null;
        m_bInProc = true;
        // Names have one-second resolution (LWTS_ plus yyyyMMdd_HHmmss plus .png), so two captures
        // within the same second get the same name.
        m_FileName = "LWTS_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".png";
        m_RelativePath = GlobalFunc.GetCaptureRelativeDir() + m_FileName;
        m_AbsoluteParentPath = GlobalFunc.GetCaptureAbsoluteDir();
        // ReadPixels copies from the active render target once the frame has rendered, and Apply
        // uploads the copied pixels.
        yield return new WaitForEndOfFrame();
        m_Texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
        m_Texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, true);
        m_Texture.Apply();
        m_bInProc = false;

        yield return null;
        if (m_EndCallback != null)
        {
            m_EndCallback(this);
            m_EndCallback = null;
        }
    }
}

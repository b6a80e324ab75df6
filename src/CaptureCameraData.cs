/*
 * Produces a screenshot from one or more cameras. First a throwaway camera clears a screen-sized
 * temporary target. Then the given cameras are drawn in ascending depth into one shared temporary
 * render texture. That result is read into an RGB24 Texture2D stored in m_Texture. The base fields
 * for the timestamped file name and the capture directory are also set. Each capture overwrites
 * m_Texture, so call ReleaseTexture on the old texture first.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class CaptureCameraData : CaptureDataBase
{
    public CaptureCameraData() : base()
    {

    }

    public void ReleaseTexture()
    {
        if (m_Texture != null)
        {
            GameObject.Destroy(m_Texture);
            m_Texture = null;
        }
    }

    public CaptureCameraData CaptureCamera(Camera cam, int width, int height)
    {
        List<Camera> temp = new List<Camera>();
        temp.Add(cam);
        return CaptureCamera(temp, width, height);
    }

    /// <summary>
    /// Returns null with a warning only for a null list. An empty list still produces a texture.
    /// </summary>
    public CaptureCameraData CaptureCamera(List<Camera> cams, int width, int height)
    {
        if (cams == null)
        {
            Debug.LogWarning("Capture camera can not be null.Please check it.");
            return null;
        }

        RenderEmptyCamera();
        
        // Sorts the caller's list in place, so the caller sees the new order.
        cams = SortCameraByDepth(cams);

        RenderTexture rt = RenderTexture.GetTemporary(width, height, 24);
        RenderTexture.active = rt;
        // Cameras render in ascending depth, so a higher-depth camera draws over lower ones where
        // its clear flags allow.
        for (int i = 0; i < cams.Count; i++)
        {
            Camera cam = cams[i];
            cam.targetTexture = rt;
            cam.Render();
        }

        m_Texture = new Texture2D(width, height, TextureFormat.RGB24, false);
        // ReadPixels reads from RenderTexture.active, which is why rt was made active first.
        m_Texture.ReadPixels(new Rect(0, 0, width, height), 0, 0, false);
        m_Texture.Apply();
        for (int i = 0; i < cams.Count; i++)
        {
            Camera cam = cams[i];
            // Clears each targetTexture so the cameras render to the screen again.
            cam.targetTexture = null;
        }

        RenderTexture.active = null;
        rt.Release();
        RenderTexture.ReleaseTemporary(rt);

        // The timestamp only goes down to the second, so two captures in the same second get the
        // same name.
        m_FileName = "LWTS_" + System.DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".png";
        m_AbsoluteParentPath = GlobalFunc.GetCaptureAbsoluteDir();

        return this;
    }


    /// <summary>
    /// Swaps any later camera with a smaller depth forward. For example, depths 2, -1, 0 become -1,
    /// 0, 2. A null list is returned unchanged.
    /// </summary>
    private static List<Camera> SortCameraByDepth(List<Camera> cams)
    {
        if (cams != null)
        {
            int length = cams.Count;
            Camera temp = null;
            for (int i = 0; i < length; i++)
            {   
                for (int j = i + 1; j < length; j++)
                {
                    if(cams[i].depth > cams[j].depth)
                    {
                        temp = cams[i];
                        cams[i] = cams[j];
                        cams[j] = temp;
                    }
                }
            }
        }
        return cams;
    }

    private static void RenderEmptyCamera()
    {
        GameObject cameraObj = new GameObject();
        cameraObj.name = "EmptyCamera";
        Camera cam = cameraObj.AddComponent<Camera>();
 
        cam.clearFlags = CameraClearFlags.SolidColor;
        cam.backgroundColor = new Color(0, 0, 0, 0);
        // A culling mask of 0 draws no objects, so this render only clears the target to
        // transparent black.
        cam.cullingMask = 0;
        cam.depth = -100;

        RenderTexture rt = RenderTexture.GetTemporary(Screen.width, Screen.height, 24);
        RenderTexture.active = rt;
        cam.targetTexture = rt;
        cam.Render();
        cam.targetTexture = null;
        RenderTexture.active = null;
        rt.Release();
        RenderTexture.ReleaseTemporary(rt);

        // GameObject.Destroy removes the camera at the end of the frame, not immediately.
        GameObject.Destroy(cameraObj);
    }
}

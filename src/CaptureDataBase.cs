/*
 * Holds a captured texture, its file location, follow-up UI and share settings, and the start and
 * end callbacks a capture invokes with this object. ReleaseImage destroys the texture and clears
 * the file name unless destoryImmediately is set; DestroyImage always destroys the texture but
 * keeps the name.
 */
using UnityEngine;

public class CaptureDataBase
{
    public Texture2D m_Texture = null;
    public string m_AbsoluteParentPath;
    public string m_FileName;

    public UIFlag m_NextShowUI;
    public string m_ShareContent;
    public ShareUIFlag m_ShareUI;

    protected bool destoryImmediately = false;
    protected CaptureCallback m_StartCallback;
    protected CaptureCallback m_EndCallback;

    public delegate void CaptureCallback(CaptureDataBase data);

    public void ReleaseImage()
    {
        if(!destoryImmediately)
        {
            var texture = m_Texture;
            if (texture != null)
            {
                m_FileName = string.Empty;
                m_Texture = null;
                UnityEngine.Object.Destroy(texture);
            }
        }
    }

    public void DestroyImage()
    {
        var texture = m_Texture;
        if (texture != null)
        {
            m_Texture = null;
            UnityEngine.Object.Destroy(texture);
        }
    }
}

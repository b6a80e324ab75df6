/*
 * Shows a share-photo view: a background texture, a camera and two dock transforms whose world
 * positions can be read. InitSharePhoto is a coroutine that runs only when a main player exists.
 * It steps the loader's texture iterator one frame per step and then assigns the loaded texture.
 * ReleaseBGTexture clears the texture and releases the same named resource.
 */
using UnityEngine;
using System.Collections;

public class MallUI_SharePhotoCtrl : MonoBehaviour 
{
    [SerializeField]
    private UITexture m_BGTexture;
    [SerializeField]
    private Camera m_SharePhotoCamera;
    [SerializeField]
    private Transform m_RoleCameTLDock;
    [SerializeField]
    private Transform m_RoleCamBRDock;
    private string mstrBGName = "huiguniangzhiye";

    public void ReleaseBGTexture()
    {
        m_BGTexture.mainTexture = null;
        ExtraLoader.ReleaseLoadingTexture(mstrBGName);
    }

    public IEnumerator InitSharePhoto()
    {
        NewPlayer player = NewPlayer.MainPlayer;

        if (player != null)
        {
            IEnumerator itor = ExtraLoader.LoadLoadingTexture(mstrBGName);
            // Advancing the loader's iterator here and yielding null each time keeps the load
            // spread over frames inside this coroutine; the texture is read only after the
            // iterator ends.
            while (itor.MoveNext())
            {
                yield return null;
            }

            Texture tex = ExtraLoader.GetLoadingTexture(mstrBGName);
            if (tex != null)
            {
                m_BGTexture.mainTexture = tex;
            }
        }
    } 

    public Camera GetSharePhotoCamera()
    {
        return m_SharePhotoCamera;
    }

    public Vector3 GetRoleCamTopLeftDock()
    {
        return m_RoleCameTLDock.position;
    }

    public Vector3 GetRoleCamBottomRightDock()
    {
        return m_RoleCamBRDock.position;
    }
}

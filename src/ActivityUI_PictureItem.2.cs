/*
 * Shows one hot-activity picture inside a reusable grid cell. When the grid shows the cell with
 * different data or with no texture, OnCellShow releases the previously loaded texture name and
 * restarts SetHotAct. SetHotAct then loads the named .uit texture and assigns it.
 */
using UnityEngine;
using System.Collections;
using System.IO;
public class ActivityUI_PictureItem : MonoBehaviour
{
    #region Variable
    [SerializeField]
    private UITexture m_Tex;

    private string m_PicName = string.Empty;

    private byte m_ActType; 

    public HotActivityInfo m_ActInfo;
    #endregion //Variable

    #region Function
    public void ReleaseTex()
    {
        m_Tex.mainTexture = null;
    }

    IEnumerator SetHotAct(HotActivityInfo info)
    {
        m_ActInfo = info;
        string picName = info.m_PictureName;
        string picPath = GlobalValue.s_UITextureDir + picName + ".uit";
        if (!string.IsNullOrEmpty(picName))
        {
            // Looks in s_UITextureDir first and falls back to s_InUITextureDir; a name missing
            // from both only logs an error.
            if (!File.Exists(picPath))
            {
                picPath = GlobalValue.s_InUITextureDir + picName + ".uit";
            }

            if (File.Exists(picPath))
            {
                // The name is stored before loading so that a later OnCellShow can release it even
                // if no texture comes back.
                m_PicName = info.m_PictureName;

                IEnumerator lor = UIWndLoader.LoadTexture(picName);
                while (lor.MoveNext())
                {
                    yield return null;
                }

                Texture pic = UIWndLoader.GetTexture(picName);
                if (pic != null)
                {
                    m_Tex.mainTexture = pic;
                }
 
            }
            else
            {
                Debug.LogError(picPath + " is not exist !");
            }
        }
        else
        {
            Debug.LogError("Activity picture error,picture name can not be null.");
        }
        m_ActType = info.m_ActivityType;
    }

    void OnCellAdd()
    {
        GlobalFunc.SetFont(gameObject);
    }

    void OnCellShow(System.Object refreshData)
    {
        HotActivityInfo info = (HotActivityInfo)refreshData;
        if (m_ActInfo == null || m_ActInfo != info || m_ActType != info.m_ActivityType || !m_PicName.Equals(info.m_PictureName) || m_Tex.mainTexture == null)
        {
            if (m_PicName != string.Empty)
            {
                UIWndLoader.ReleaseTexture(m_PicName);
                m_PicName = string.Empty;
            }
            // Starting by name is what lets StopCoroutine by name cancel a load still running for
            // the old data.
            StopCoroutine("SetHotAct");
            StartCoroutine("SetHotAct", info);
        }
    }
    #endregion //Function
}

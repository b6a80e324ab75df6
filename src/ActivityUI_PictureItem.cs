#if DUPLICATE_COPY // an older copy of the class; ActivityUI_PictureItem.2.cs is built (it holds HotActivityInfo, as AllActivityData does)
using UnityEngine;

public class ActivityUI_PictureItem : MonoBehaviour {
    [SerializeField] private UITexture m_Picture;
    [SerializeField] private UIButtonMessage m_Button;

    public AllActivityInfo m_ActInfo;
    public void SetActivityUIPic(AllActivityInfo info, GameObject go) {
        m_ActInfo = info;
        m_Button.target = go;
        if (!string.IsNullOrEmpty(info.m_PictureName)) {
            UIWndLoader.SetActivityTexture(info.m_PictureName, LoadTextureCallback);
        }
    }

    public void LoadTextureCallback(UIWndTextureDownloadRequest request) {
        if (m_Picture != null && request != null) {
            m_Picture.mainTexture = request.Texture;
        }
    }

    public void ReleaseTex() {
        if (m_ActInfo != null) {
            UIWndLoader.ReleaseTexture(m_ActInfo.m_PictureName);
        }
    }
}
#endif

#if DUPLICATE_COPY // an older copy of the class; ActivityUI_PictureSpotItem.2.cs is built (it holds HotActivityInfo, as AllActivityData does)
using System;
using UnityEngine;

/// <summary>
/// One page dot: its marker sprite comes from the activity at its index.
/// </summary>
public class ActivityUI_PictureSpotItem : MonoBehaviour {
    [SerializeField] private UISprite m_Spot;
    [SerializeField] private UIButtonMessage m_Button;//parentGo->ActivityUI_PictureItem
    public int m_PicSpotIndex;

    public void SetSpotSelect(bool flag) {
        m_Spot.gameObject.SetActive(flag);
    }

    public void SetSprite(UIAtlas actAtlas, UIAtlas commAtlas) {
        if (AllActivityData.m_HotActList == null)
            return;
        // A dot with no matching hot activity keeps its current sprite.
        if (m_PicSpotIndex >= AllActivityData.m_HotActList.Count)
            return;
        AllActivityInfo info = AllActivityData.m_HotActList[m_PicSpotIndex];
        if (info != null) {
            m_Spot.atlas = actAtlas;
            m_Spot.spriteName = info.m_Spot;
            m_Spot.MakePixelPerfect();
            UISprite spot = m_Button.gameObject.GetComponent<UISprite>();
            if (spot != null) {
                spot.atlas = commAtlas;
            }
        }
    }
}
#endif

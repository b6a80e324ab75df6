#if DUPLICATE_COPY // an older copy of the class; ActivityUI_PictureSpotList.2.cs is built (it holds HotActivityInfo, as AllActivityData does)
using System;
using UnityEngine;

/// <summary>
/// Page dots under the carousel, one for each hot activity, with one dot marked.
/// </summary>
public class ActivityUI_PictureSpotList : MonoBehaviour {
    [SerializeField] private UIDraggablePanel m_DragPanel;
    [SerializeField] private UISimpleGrid m_SpotGrid;
    [SerializeField] private GameObject[] m_Spots;
    [SerializeField] private UIAtlas m_AtlasActivity;
    [SerializeField] private UIAtlas m_AtlasGlob;

    public void InitPicSpotList() {
        for (int i = 0; i < m_Spots.Length; i++) {
            GameObject spot = m_Spots[i];
            ActivityUI_PictureSpotItem item = spot.GetComponent<ActivityUI_PictureSpotItem>();
            if (item != null) {
                item.m_PicSpotIndex = i;
                item.SetSpotSelect(false);
                item.SetSprite(m_AtlasActivity, m_AtlasGlob);
                // Dots past the number of hot activities are hidden but keep their index.
                if (i < AllActivityData.m_HotActList.Count) {
                    spot.SetActive(true);
                } else {
                    spot.SetActive(false);
                }
            }
        }
        m_SpotGrid.RefreshGrid();
        if (m_Spots.Length > 0) {
            ActivityUI_PictureSpotItem item = m_Spots[0].GetComponent<ActivityUI_PictureSpotItem>();
            // Marks the first dot to match the carousel starting at index 0.
            item.SetSpotSelect(true);
        }
    }

    public void CheckSpot(int index) {
        // Assumes there are at least as many dots as hot activities.
        for (int i = 0; i < AllActivityData.m_HotActList.Count; i++) {
            ActivityUI_PictureSpotItem item = m_Spots[i].GetComponent<ActivityUI_PictureSpotItem>();
            if (index == i) {
                item.SetSpotSelect(true);
            } else {
                item.SetSpotSelect(false);
            }
        }
    }
}
#endif

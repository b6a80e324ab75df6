#if DUPLICATE_COPY // an older copy of the class; ActivityUI_PictureList.2.cs is built (it holds HotActivityInfo, as AllActivityData does)
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Carousel of hot event pictures, spaced a fixed distance apart, that wraps from either end.
/// </summary>
public class ActivityUI_PictureList : MonoBehaviour {
    [SerializeField] private ActivityControl m_Control;
    [SerializeField] private UIDraggablePanel m_DragPanel;
    [SerializeField] private UISimpleGrid m_PicGrid;
    [SerializeField] private GameObject[] m_Pictures;
    [SerializeField] private float m_Distance = 2048;
    
    public int m_index;
    private List<AllActivityInfo> m_HotActList;

    public void InitPictureList() {
        // An empty hot list leaves the pictures as they were.
        if (AllActivityData.m_HotActList.Count <= 0) {
            return;
        }
        m_HotActList = AllActivityData.m_HotActList;
        if (m_HotActList.Count <= 0) {
            return;
        }
        for (int i = 0; i < m_Pictures.Length; i++) {
            GameObject pic = m_Pictures[i];
            if (i < m_HotActList.Count) {
                ActivityUI_PictureItem item = pic.GetComponent<ActivityUI_PictureItem>();
                if (item != null) {
                    item.SetActivityUIPic(m_HotActList[i], m_Control.gameObject);
                }
                pic.SetActive(true);
            } else {
                pic.SetActive(false);
            }
        }
        m_PicGrid.RefreshGrid();
    }

    private void MoveLeft() {
        // At the last picture, everything jumps back by the width of all but one picture while the
        // panel springs forward a full cycle, so the move looks like a wrap to the first picture.
        if (m_index == m_Pictures.Length - 1) {
            for (int i = 0; i < m_Pictures.Length; i++) {
                Vector3 pos = m_Pictures[i].transform.position;
                pos.x -= m_Distance * (m_Pictures.Length - 1);
                m_Pictures[i].transform.position = pos;
            }
            Vector3 added = new Vector3(m_Distance, 0, 0);
            added *= m_Pictures.Length;
            SpringPanel.Begin(m_DragPanel.gameObject, added, 8);
            m_index = 0;
        } else {
            Vector3 added = new Vector3(m_Distance, 0, 0);
            // A normal step springs every picture by one distance.
            foreach (GameObject go in m_Pictures) {
                SpringPanel.Begin(go, go.transform.localPosition + added, 5);
            }
            m_index += 1;
        }
        SwitchPicture(m_index);
    }

    private void MoveRight() {
        // Mirror of the forward wrap: from the first picture jump ahead and spring backwards to
        // the last.
        if (m_index == 0) {
            for (int i = 0; i < m_Pictures.Length; i++) {
                Vector3 pos = m_Pictures[i].transform.position;
                pos.x += m_Distance * (m_Pictures.Length - 1);
                m_Pictures[i].transform.position = pos;
            }
            Vector3 added = new Vector3(-m_Distance, 0, 0);
            added *= m_Pictures.Length;
            SpringPanel.Begin(m_DragPanel.gameObject, added, 8);
            m_index = m_Pictures.Length - 1;
        } else {
            Vector3 added = new Vector3(-m_Distance, 0, 0);
            foreach (GameObject go in m_Pictures) {
                SpringPanel.Begin(go, go.transform.localPosition + added, 5);
            }
            m_index -= 1;
        }
        SwitchPicture(m_index);
    }

    public void MovePicture(int index) {
        if (m_index > index) {
            // Steps one picture at a time so a wrap is never taken on the way.
            int count = m_index - index;
            for (int i = 0; i < count; i++) {
                MoveRight();
            }
        } else if (m_index < index) {
            int count = index - m_index;
            for (int i = 0; i < count; i++) {
                MoveLeft();
            }
        }
    }

    public void SetIndexByType(byte type) {
        int index = 0;
        // When several hot activities share a type, the last match wins; no match gives index 0.
        for (int i = 0; i < AllActivityData.m_HotActList.Count; i++) {
            if (AllActivityData.m_HotActList[i].m_ActivityType == type) {
                index = i;
            }
        }
        m_index = index;
    }

    private void SwitchPicture(int index) {

    }
}
#endif

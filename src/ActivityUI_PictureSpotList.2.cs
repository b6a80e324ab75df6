/*
 * Builds one indicator spot per hot activity from a pool of prefab instances and checks the spot
 * that matches a picture index. Spots are reused across calls: mOccupyCount is zeroed and every
 * pooled spot hidden, then one spot is reactivated or created per activity.
 */
using UnityEngine;
using System.Collections.Generic;
public class ActivityUI_PictureSpotList :MonoBehaviour 
{
    #region Variable
    [SerializeField]
    private ActivityControl m_Control;
    [SerializeField]
    private UISimpleGrid m_SpotGrid;
    [SerializeField]
    private GameObject m_Preb;

    private int mOccupyCount;

    private List<ActivityUI_PictureSpotItem> m_SpotList = new List<ActivityUI_PictureSpotItem>();
    #endregion //Variable

    #region Function
    public void InitPicSpotList()
    {
        RecycleOccupySpot();
        HideSpot();

        // Indices are handed out from the last down, so with 3 activities the first, second and
        // third spots get 2, 1 and 0.
        for (int index = AllActivityData.m_HotActList.Count - 1; index >= 0; --index )
        {
            ActivityUI_PictureSpotItem item = OccupySpotItem();
            if (item != null)
            {
                item.SetPicSpotIndex(index);
            }
        }
    }

    public void CheckSpot(int index)
    {
        // Only the first spot carrying the index is checked; an index with no spot changes
        // nothing.
        foreach (ActivityUI_PictureSpotItem item in m_SpotList)
        {
            if (index == item.m_PicSpotIndex)
            {
                item.PicSpotRadio.CheckedInstantly = true;
                break;
            }
        }
    }

    private void HideSpot()
    {
        for (int index = mOccupyCount; index < m_SpotList.Count; ++index)
        {
            m_SpotList[index].gameObject.SetActive(false);
        }
    }

    private void RecycleOccupySpot()
    {
        mOccupyCount = 0;
    }

    private ActivityUI_PictureSpotItem OccupySpotItem()
    {
        ActivityUI_PictureSpotItem spotItem = null;
        if (mOccupyCount < m_SpotList.Count)
        {
            spotItem = m_SpotList[mOccupyCount];
            spotItem.gameObject.SetActive(true);
            mOccupyCount++;
        }
        else
        {
            GameObject obj = Object.Instantiate(m_Preb, m_Preb.transform.position, m_Preb.transform.rotation) as GameObject;
            if (obj != null)
            {
                obj.hideFlags = HideFlags.DontSave;
                spotItem = obj.GetComponent<ActivityUI_PictureSpotItem>();
                if (spotItem != null)
                {
                    m_SpotGrid.AddItemToGrid(obj);
                    // New spots start unchecked, take this object as their radio root and send
                    // their clicks to the control's object.
                    spotItem.PicSpotRadio.startsChecked = false;
                    spotItem.PicSpotRadio.radioButtonRoot = this.transform;
                    spotItem.PicSpotButton.target = m_Control.gameObject;
                    m_SpotList.Add(spotItem);
                    mOccupyCount++;
                    GlobalFunc.SetFont(spotItem.gameObject);
                }
                else
                {
                    // A clone without the spot component is destroyed and null is returned,
                    // leaving that index without a spot.
                    Destroy(obj);
                }
            }
        }
        return spotItem;
    }
    #endregion //Function
}

/*
 * Shows one page of the stage map with the zone's map background. It reuses a pool of stage button
 * objects that grows as needed. SetPageInfo resets the pool cursor, hides every pooled button,
 * then reactivates or creates one button for each stage on the page. The page list uses the lookup
 * methods to find a stage's button or its local position by stage index.
 */
using UnityEngine;
using System.Collections.Generic;

public class LanternZone_StagePageItem : MonoBehaviour 
{
    [SerializeField] UISprite m_Background;
    [SerializeField] UISimpleGrid m_Grid;
    [SerializeField] GameObject m_Prefab;

    private LanternZone_StagePageList m_Control;
    private LanternZoneStagePageInfo m_PageInfo;
    private List<LanternZone_StageItem> m_StageList = new List<LanternZone_StageItem>();
    private int mOccupyCount = 0;

    public void SetPageInfo(LanternZoneStagePageInfo info, LanternZone_StagePageList control, LanternZoneWndParam param)
    {
        m_Background.spriteName = LanternData.m_CurZoneInfo.m_ZoneMapName;
        m_Control = control;
        m_PageInfo = info;
        // The cursor must be reset before hiding. Otherwise HideAllItem would only hide the
        // buttons beyond the previous page's count.
        RecycleOccupyItem();
        HideAllItem();
        for (int i = 0; i < info.m_PageStageList.Count; i++)
        {
            LanternZone_StageItem stageItem = OccupyItem();
            if (stageItem != null)
            {
                // If a button could not be obtained, that stage is skipped, and later stages still
                // get buttons.
                stageItem.InitStageInfo(info.m_PageStageList[i], m_Control, param);
            }
        }
    }

    public LanternZone_StageItem GetCurStageItemByIndex(byte index)
    {
        LanternZone_StageItem stage = null;
        foreach (LanternZone_StageItem item in m_StageList)
        {
            // Only active buttons count, so pooled leftovers holding an old stage index are
            // ignored. The result is null when no button matches.
            if (item.gameObject.activeSelf && item.StageIndex == index)
            {
                stage = item;
                break;
            }
        }
        return stage;
    }
    public Vector3 GetCurStagePosByIndex(byte index)
    {
        Vector3 pos = Vector3.zero;
        foreach (LanternZone_StageItem item in m_StageList)
        {
            // This check does not test activeSelf. It returns Vector3.zero when no button has the
            // index.
            if (item.StageIndex == index)
            {
                pos = item.transform.localPosition;
                break;
            }
        }
        return pos;
    }
    void RecycleOccupyItem()
    {
        mOccupyCount = 0;
    }
    void HideAllItem()
    {
        // Hides every pooled button from the cursor onward. Right after RecycleOccupyItem, that is
        // all of them.
        for (int i = mOccupyCount; i < m_StageList.Count; ++i)
        {
            m_StageList[i].gameObject.SetActive(false);
        }
    }
    LanternZone_StageItem OccupyItem()
    {
        LanternZone_StageItem item = null;
        if (mOccupyCount < m_StageList.Count)
        {
            // Reuses the next pooled button in order, so buttons keep their list positions across
            // rebuilds.
            item = m_StageList[mOccupyCount];
            item.gameObject.SetActive(true);
            ++mOccupyCount;
        }
        else
        {
            GameObject obj = (GameObject)Object.Instantiate(m_Prefab, m_Prefab.transform.position, m_Prefab.transform.rotation);
            if (obj != null)
            {
               // New buttons are added to the grid, the pool and the font setup only if the prefab
               // has LanternZone_StageItem. Otherwise the object is destroyed and null is
               // returned.
               obj.hideFlags = HideFlags.DontSave;
               item = obj.GetComponent<LanternZone_StageItem>();
               if (item != null)
               {
                   m_Grid.AddItemToGrid(obj);
                   m_StageList.Add(item);
                   ++mOccupyCount;
                   GlobalFunc.SetFont(item.gameObject);
               }
               else
               {
                   Object.Destroy(obj);
               }
            }
        }

        return item;
    }
}

/*
 * Keeps a pool of achievement item objects under a grid and reuses them across fills.
 * InitAchieveItemList resets the in-use counter, hides every pooled item, then takes one item per
 * achievement ID in order. New items are cloned from the prefab only when the pool runs out. Each
 * item is marked earned when its ID appears in the earned list, and the scroll panel is reset once
 * all items are set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InfocardUI_AchieveList : MonoBehaviour
{
    [SerializeField]
    private UIDraggablePanel m_ParentPanel;

    [SerializeField]
    private UISimpleGrid m_AchieveGrid;

    [SerializeField]
    private Transform m_Dock;

    [SerializeField]
    private GameObject m_Preb;

    /// <summary>
    /// Number of pooled items handed out in the current fill; items at indexes below it are in use.
    /// </summary>
    private int mOccupyCount = 0;

    private List<InfocardUI_AchieveItem> m_AchieveList = new List<InfocardUI_AchieveItem>();

    public IEnumerator InitAchieveItemList(List<ushort> achieveList,List<uint> achList)
    {
        RecycleOccupyAchieve();
        // This runs after the counter is reset to 0, so it hides the whole pool; OccupyAchieveItem
        // re-activates the items it reuses. With a pool of 50 and 40 IDs, items 40 to 49 stay
        // hidden.
        HideAllAchieveItem();

        for (int i = 0; i < achieveList.Count; i++)
        {
            InfocardUI_AchieveItem item = OccupyAchieveItem();
            if (item != null)
            {
                             
                IEnumerator itor =null;
                // Earned IDs arrive as uint and are compared by widening each ushort ID.
                if(achList.Contains((uint)achieveList[i]))
                {
                    itor= item.SetAchieveItemInfo(achieveList[i],true);
                }
                else
                {
                    itor= item.SetAchieveItemInfo(achieveList[i],false);
                }
                
                while (itor.MoveNext())
                    yield return null;
            }
        }

        // Runs only after every item has been set, so the panel is reset against the final grid
        // contents.
        m_ParentPanel.ResetPosition();
    }
    
    private void RecycleOccupyAchieve()
    {
        mOccupyCount = 0;
    }

    private void HideAllAchieveItem()
    {
        for (int i = mOccupyCount; i < m_AchieveList.Count; ++i)
        {
            m_AchieveList[i].gameObject.SetActive(false);
        }
    }

    private InfocardUI_AchieveItem OccupyAchieveItem()
    {
        InfocardUI_AchieveItem item = null;
        // A pooled item is reused while the counter is below the pool size; otherwise a new one is
        // cloned.
        if (mOccupyCount < m_AchieveList.Count)
        {
            item = m_AchieveList[mOccupyCount];
            item.gameObject.SetActive(true);
            mOccupyCount++;
        }
        else
        {
            GameObject itemObj = Instantiate(m_Preb, m_Preb.transform.position, m_Preb.transform.rotation) as GameObject;
            if (itemObj != null)
            {
                // DontSave keeps the runtime clone from being saved with the scene.
                itemObj.hideFlags = HideFlags.DontSave;
                item = itemObj.GetComponent<InfocardUI_AchieveItem>();
                if (item != null)
                {
                    m_AchieveGrid.AddItemToGrid(itemObj);
                    m_AchieveList.Add(item);
                    mOccupyCount++;
                }
                else
                {
                    // A clone without the item component is destroyed and null is returned; the
                    // counter does not advance and the caller skips that ID.
                    Destroy(itemObj);
                }
            }
        }

        return item;
    }
}

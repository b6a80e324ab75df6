/*
 * Builds the scrolling list of newcomer quests from FresherQuestData, reusing pooled
 * FresherQuestItem objects. InitItemList resets the pool, fills one item per quest, checks the
 * current quest's item and resets the scroll panel. After a reward claim, RefreshItemList rebinds
 * the same items in place. The pool runs on an occupy counter: RecycleOccupyItem zeroes it,
 * HideItem hides everything from the counter on, and OccupyItem hands out the next pooled item or
 * instantiates a new one.
 */
using UnityEngine;

using System.Collections.Generic;

public class FresherQuestItemList : MonoBehaviour 
{
    #region 实例变量
    [SerializeField]
    private GameObject m_ItemPrefab = null;
    [SerializeField]
    private UISimpleGrid m_SelfGrid = null;
    [SerializeField]
    private UIFresherQuest_Ctrl m_FresherQuestUICtrl = null;
    [SerializeField]
    private UIPanel m_Panel = null;
    [SerializeField]
    private UIDraggablePanel m_DraggablePanel = null;
    /// <summary>
    /// Number of pooled items handed out since the last recycle; entries at or beyond it are
    /// inactive.
    /// </summary>
    int m_nOccupyCount;
    private List<FresherQuestItem> m_ItemList = new List<FresherQuestItem>();
    #endregion
    #region 实例方法
    public void InitItemList()
    {
        // Recycling must come first: with the counter at zero, HideItem hides every pooled item
        // before the loop re-activates one per quest.
        RecycleOccupyItem();
        HideItem();

        List<QuestItem>listQuestItem= FresherQuestData.GetQuests();
        int nListCount = listQuestItem.Count;
        if (nListCount > 0)
        {
            for (int i = 0; i < nListCount; i++)
            {
                FresherQuestItem item = OccupyItem();
                if (item != null)
                {
                    QuestItem questItem = listQuestItem[i];
                    CFresherQuestDoc pQuestDoc = FresherQuestData.GetQuestDocByID(questItem.m_nQuestID);  
                    if(null != pQuestDoc)
                    {
                        item.Init(questItem);

                        // If the current quest's box is already checked, OnClickEvent is called
                        // directly so the controller still shows its details. The box is then set
                        // checked through CheckedInstantly.
                        if (listQuestItem[i].m_nQuestID == FresherQuestData.m_CurrentQuest)
                        {     
                            if ( m_ItemList[i].GetCheckBox().isChecked)
                            {
                                m_ItemList[i].OnClickEvent(true);
                            }
                            m_ItemList[i].GetCheckBox().CheckedInstantly = true;                                    
                        }

                        // A quest counts as in time when its ID is not above the current quest;
                        // with current quest 3, quests 1 to 3 pass and quest 4 does not.
                        bool validTime = FresherQuestData.GetQuests()[i].m_nQuestID <= FresherQuestData.m_CurrentQuest ? true : false;  

                        item.SetState((QuestState)questItem.m_nState, validTime); 

                        // The day number fills the second format argument of the SevenDay_Day tip,
                        // and the first argument is left empty.
                        string strTitle = SystemTips.GetTipsContent("SevenDay_Day",new string[] { string.Empty, pQuestDoc.m_nDay.ToString() });
                        item.SetTitle(strTitle);
                    }
                }
                
            }
        }

        m_DraggablePanel.DisableSpring();
        m_DraggablePanel.RestrictWithinBounds(true);
        m_DraggablePanel.ResetPosition(); 
    }

    /// <summary>
    /// Rebinds item i to quest i and updates its markers. It then re-fires the checked item's
    /// selection so the details panel reflects the new quest state.
    /// </summary>
    public void RefreshItemList()
    {
        int ItemCount = m_ItemList.Count;
        for (int i = 0; i < ItemCount;i ++ )
        {
            m_ItemList[i].Init(FresherQuestData.GetQuests()[i]);
            CFresherQuestDoc pQuestDoc = FresherQuestData.GetQuestDocByID(m_ItemList[i].GetQuestItem.m_nQuestID);
            if (null != pQuestDoc)
            {
                bool validTime = FresherQuestData.GetQuests()[i].m_nQuestID <= FresherQuestData.m_CurrentQuest ? true : false;

                m_ItemList[i].SetState((QuestState)FresherQuestData.GetQuests()[i].m_nState, validTime);
            }
            if (m_ItemList[i].GetCheckBox().isChecked)
            {
                m_ItemList[i].OnClickEvent(true);
            }
            
        }
    }


    private void HideItem()
    {
        for (int i = m_nOccupyCount; i < m_ItemList.Count; i++)
        {
            m_ItemList[i].gameObject.SetActive(false);
        }
    }

    private void RecycleOccupyItem()
    {
        m_nOccupyCount = 0;
    }

    private FresherQuestItem OccupyItem()
    {
        FresherQuestItem item = null;
        if (m_nOccupyCount < m_ItemList.Count)
        {
            item = m_ItemList[m_nOccupyCount];
            item.gameObject.SetActive(true);
            ++m_nOccupyCount;

        }
        else
        { //创建一个空的任务项
            // New items take the prefab's position and rotation, are kept out of scene saving,
            // join the grid and share this transform as their checkbox radio root. An instance
            // without the component is destroyed and null is returned.
            GameObject itemObj = Instantiate(
                 m_ItemPrefab,
                 m_ItemPrefab.transform.position,
                 m_ItemPrefab.transform.rotation) as GameObject;
            if (itemObj != null)
            {
                itemObj.hideFlags = HideFlags.DontSave; 
                item = itemObj.GetComponent<FresherQuestItem>();
                if (item != null)
                {
                    m_SelfGrid.AddItemToGrid(itemObj);
                    m_ItemList.Add(item);
                    
                    item.SetRadioRoot(this.transform, m_FresherQuestUICtrl);
                    ++m_nOccupyCount;
                    GlobalFunc.SetFont(item.gameObject);

                }
                else
                {
                    Destroy(itemObj);
                }
            }
        }

        return item;
    }
    #endregion
}

/*
 * Shows a popup listing the bless words in AllActivityData.m_BlessInfo.m_BlessWordList for one
 * friend, tracks which word is selected, and sends the friend id and word index to
 * FestivalUI_Control when the send button is clicked. Item views are pooled: m_WordList holds
 * every instance ever created and mOccupyCount counts how many are in use. SetWordInfo resets the
 * count, hides the whole pool, and then reactivates or instantiates one item per word. The first
 * word is preselected, and OnChooseBlessWord replaces the selection on clicks.
 */
using UnityEngine;
using System.Collections.Generic;

public class FestivalUI_BlessWord : MonoBehaviour 
{
    [SerializeField]
    private FestivalUI_Control m_Control;
    [SerializeField]
    private UIDraggablePanel m_WordPanel;
    [SerializeField]
    private UISimpleGrid m_WordGrid;
    [SerializeField]
    private GameObject m_WordPrefab;

    private List<FestivalUI_BlessWordItem> m_WordList = new List<FestivalUI_BlessWordItem>();
    /// <summary>
    /// Number of pooled items in use. Items at indices below it are active, and the rest stay
    /// hidden.
    /// </summary>
    private int mOccupyCount = 0;

    private uint m_FriendId;
    /// <summary>
    /// Word index sent with the bless request. SetWordInfo sets it to the first item's index, and
    /// OnChooseBlessWord overwrites it.
    /// </summary>
    private byte m_BlessWord;


    public void SetWordInfo(uint id)
    {
        m_FriendId = id;

        RecycleOccupyItem();
        HideAllItem();

        for (int i = 0; i < AllActivityData.m_BlessInfo.m_BlessWordList.Count; i++)
        {
            FestivalUI_BlessWordItem item = OccupyItem();
            if (item != null)
            {
                item.SetWordItem(AllActivityData.m_BlessInfo.m_BlessWordList[i], this, m_WordGrid.transform);
            }
        }

        // Checking the first entry and copying its index means pressing send without clicking a
        // word still sends the first word.
        m_WordList[0].WordCheckBox.CheckedInstantly = true;
        m_BlessWord = m_WordList[0].m_WordIndex;
        m_WordPanel.ResetPosition();
    }

    private void RecycleOccupyItem()
    {
        // Only the counter is reset here. Hiding the items is left to HideAllItem, so the two must
        // be called in this order.
        mOccupyCount = 0;
    }

    private void HideAllItem()
    {
        // Called right after the counter is reset to 0, so this loop hides every pooled item.
        // OccupyItem then reactivates the ones it needs.
        for (int i = mOccupyCount; i < m_WordList.Count; ++i)
        {
            m_WordList[i].gameObject.SetActive(false);
        }
    }

    FestivalUI_BlessWordItem OccupyItem()
    {
        FestivalUI_BlessWordItem item = null;
        // Reuses the next pooled item if one exists. Otherwise it instantiates the prefab, adds it
        // to the grid, and grows the pool.
        if (mOccupyCount < m_WordList.Count)
        {
            item = m_WordList[mOccupyCount];
            item.gameObject.SetActive(true);

            mOccupyCount++;
        }
        else
        {
            GameObject ObjGoods = GameObject.Instantiate(m_WordPrefab, m_WordPrefab.transform.position, m_WordPrefab.transform.rotation) as GameObject;
            if (ObjGoods != null)
            {
                // Keeps the instance from being released by Unity's unused-asset unloading.
                ObjGoods.hideFlags = HideFlags.DontUnloadUnusedAsset;
                item = ObjGoods.GetComponent<FestivalUI_BlessWordItem>();
                if (item != null)
                {
                    m_WordGrid.AddItemToGrid(ObjGoods);
                    m_WordList.Add(item);
                    mOccupyCount++;
                    GlobalFunc.SetFont(item.gameObject);
                }
                else
                {
                    // A prefab instance without the item component is destroyed and null is
                    // returned, which the caller skips.
                    GameObject.Destroy(ObjGoods);
                }
            }
        }

        return item;
    }


    #region event处理
    void OnClickCloseBtn()
    {
        gameObject.SetActive(false);
    }

    void OnClickSendBlessBtn()
    {
        m_Control.RequestSendBlessWord(m_FriendId, m_BlessWord);
    }

    void OnChooseBlessWord(GameObject go)
    {
        if (go != null)
        {
            FestivalUI_BlessWordItem item = go.GetComponent<FestivalUI_BlessWordItem>();
            if (item != null)
            {
                // Selection comes from the clicked object's own item component, so only objects
                // carrying FestivalUI_BlessWordItem change the chosen word.
                m_BlessWord = item.m_WordIndex;
            }
        }
    }
    #endregion
}

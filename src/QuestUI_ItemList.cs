/*
 * Fills a scrolling list of quest rows from a reusable pool of row objects. Start clones ten
 * hidden rows from the prefab and records the panel clip and this transform's y position, which
 * ResetPanel later restores. InitList hides every row, then walks the player's quests. For each
 * quest that has a matching quest document, ShowQuestDoc takes the next pooled row, cloning a new
 * one when the pool runs out. m_nOccupyCount is the shared cursor into m_Items: HidAllChildren
 * sets it to zero and each ShowQuestDoc call advances it by one.
 */
using UnityEngine;
using System.Collections.Generic;
using QuestEditor.LogicScripts;

public class QuestUI_ItemList : MonoBehaviour
{
    [SerializeField]
    private GameObject m_ItemPrefab;
    [SerializeField]
    private UISimpleGrid m_SelfGrid;
    [SerializeField]
    private QuestUI_Ctrl m_QuestUICtrl;
    [SerializeField]
    private UIPanel m_Panel;
    [SerializeField]
    private UIDraggablePanel m_DraggablePanel;

    /// <summary>
    /// Pool of row components in grid order. Entries from index m_nOccupyCount onward are spare,
    /// and stay hidden after HidAllChildren.
    /// </summary>
    private List<QuestUI_Item> m_Items = new List<QuestUI_Item>();
    /// <summary>
    /// Number of rows handed out since the last HidAllChildren, and so also the index of the next
    /// row to reuse.
    /// </summary>
    private int m_nOccupyCount = 0;
    /// <summary>
    /// Clip range and y position captured once in Start, so ResetPanel can undo any scrolling of
    /// the draggable panel.
    /// </summary>
    private Vector4 m_OrgPanelClip;
    private float m_MeOrgPosY;


    void Start()
    {
        m_OrgPanelClip = m_Panel.clipRange;
        m_MeOrgPosY = transform.localPosition.y;

        // Pre-creates ten inactive rows so that the first InitList can usually reuse rows instead
        // of instantiating them.
        for (int i = 0; i < 10; ++i)
        {
            //克隆预设体
            var go = Instantiate(m_ItemPrefab, m_ItemPrefab.transform.localPosition, m_ItemPrefab.transform.localRotation) as GameObject;
            m_SelfGrid.AddItemToGrid(go);

            go.SetActive(false);
            QuestUI_Item item = go.GetComponent<QuestUI_Item>();
            if (item != null)
            {
                m_Items.Add(item);
            }
        }
    }

    public void InitList()
    {
        // Must run first so that the cursor restarts at zero and rows left over from a previous,
        // longer list stay hidden.
        HidAllChildren();

        List<QuestItem> list = QuestData.GetQuests();
        for (int i = 0; i < list.Count; ++i)
        {
            QuestItem item = list[i];
            if (item == null)
                continue;
            // Quests with no document are skipped and take no row, so row indices can be fewer
            // than list.Count.
            var doc = StaticData.QuestNewMgr.GetQuestByID(item.m_nQuestID);
            if (doc != null)
                ShowQuestDoc(doc, item);
        }

        // Selects the first row. If its checkbox is already checked, its click handler is called
        // directly; otherwise the checkbox is set to checked. With no quests, the detail view is
        // cleared and the empty-list label is shown.
        if (list.Count > 0 && m_Items.Count > 0)
        {
            if (m_Items[0].GetCheckBox().isChecked)
            {
                m_Items[0].OnClickEvent(true);
            }
            else
            {
                m_Items[0].SetCheckBoxState(true);
            }
        }
        else
        {
            m_QuestUICtrl.HidAll();
            m_QuestUICtrl.ShowNoQuestLabel();
        }
    }

    void ShowQuestDoc(CQuestDocNew qDoc, QuestItem infoItem)
    {
        QuestUI_Item item = null;
        // Reuse path: activates the pooled row at the cursor. The else branch clones, adds to the
        // grid and appends, which keeps m_Items.Count equal to m_nOccupyCount.
        if (m_nOccupyCount < m_Items.Count && m_Items.Count > 0)
        {
            item = m_Items[m_nOccupyCount++];
            item.gameObject.SetActive(true);
        }
        else
        {
            //克隆预设体
            var go = Instantiate(m_ItemPrefab, m_ItemPrefab.transform.localPosition, m_ItemPrefab.transform.localRotation) as GameObject;
            m_SelfGrid.AddItemToGrid(go);

            item = go.GetComponent<QuestUI_Item>();
            m_Items.Add(item);
            ++m_nOccupyCount;
        }

        item.m_SelfQuestItem = infoItem;
        item.Init(m_QuestUICtrl, this, transform);

        item.SetState((QuestState)infoItem.m_nState);

        string colorStr = string.Empty;
        string typeStr = string.Empty;
        string questDiff = string.Empty;
        string qName = qDoc.BaseInfo.Name;
        // For example, the name "[112233][Daily][Easy]Find" yields colorStr "[112233]", typeStr
        // "[Daily]", questDiff "Easy" and qName "Find".
        ParseName(ref qName, ref colorStr, ref typeStr, ref questDiff);

        // The type label is the colour prefix, the type tag, a space and the difficulty text, and
        // "[-]" ends the colour span.
        item.SetType(colorStr + typeStr + " " + questDiff + "[-]");

        item.SetTitle(colorStr + qName);

    }

    public void HidAllChildren()
    {
        foreach (var item in m_Items)
        {
            item.gameObject.SetActive(false);
        }

        m_nOccupyCount = 0;
    }

    public void ResetPanel()
    {
        m_Panel.clipRange = m_OrgPanelClip;

        var pos = transform.localPosition;
        pos.y = m_MeOrgPosY;
        transform.localPosition = pos;
    }

    /// <summary>
    /// Strips up to three leading bracketed tags from qName in a fixed order: an 8-character colour
    /// tag "[xxxxxx]", then a type tag kept with its brackets, then a difficulty tag kept without
    /// them. A missing tag leaves its output unchanged.
    /// </summary>
    void ParseName(ref string qName, ref string colorStr, ref string typeStr, ref string questDiff)
    {
        // Treated as a colour tag only when the closing bracket is exactly at index 7. Otherwise
        // this step is skipped and the first bracket group is read as the type.
        if (qName.StartsWith("[")
            && qName.Length >= 8
            && qName[7] == ']')
        {
            colorStr = qName.Substring(0, 8);
            qName = 8 < qName.Length ? qName.Substring(8) : string.Empty;
        }

        if (qName.StartsWith("["))
        {
            int nTypeEndIndex = qName.IndexOf("]");
            if (nTypeEndIndex != -1)
            {
                typeStr = qName.Substring(0, nTypeEndIndex + 1);
                qName = nTypeEndIndex + 1 < qName.Length ? qName.Substring(nTypeEndIndex + 1) : string.Empty;
            }
        }
        if (qName.StartsWith("["))
        {
            int nNameEndIndex = qName.IndexOf("]");
            if (nNameEndIndex != -1)
            {
                // Substring(1, end-1) drops both brackets, so "[Easy]" gives "Easy", and "[]"
                // gives an empty string.
                questDiff = qName.Substring(1, nNameEndIndex - 1);
                qName = nNameEndIndex + 1 < qName.Length ? qName.Substring(nNameEndIndex + 1) : string.Empty;
            }
        }
    }
}

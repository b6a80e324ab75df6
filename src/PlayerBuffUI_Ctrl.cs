/*
 * Lists the player's active buffs in a draggable panel, grouped by buff type. Showing the window
 * sends a request for all buffs. The reply, or a buff-deletion notice without an error, triggers
 * Init, which rebuilds the list from PlayerBuffData. Init places a title for each non-empty type,
 * then one pooled row per buff, stacking downward from m_InitPos. Rows come from a pool:
 * OccupyItem reuses or creates one, RecycleOccupyItem and HideAllItem reset the pool, and rows
 * call RequestUnApply to ask the server to remove a buff.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerBuffUI_Ctrl : UIWnd
{
    [SerializeField]
    private GameObject[] m_TitleGroups;
    [SerializeField]
    private Transform m_InitPos;
    [SerializeField]
    private int m_ItemHeight;
    [SerializeField]
    private int m_TitleHeight;
    [SerializeField]
    private GameObject m_ItemPreb;
    [SerializeField]
    private UIDraggablePanel m_ParentPanel;
    [SerializeField]
    private Transform m_ItemParent;
    [SerializeField]
    private UILabel m_LabelTips;
    /// <summary>
    /// Number of pooled rows in use in the current layout; rows at or after this index are spare.
    /// </summary>
    private int mOccupyCount = 0;

    /// <summary>
    /// Y of the centre of the last placed title or row.
    /// </summary>
    private float m_ShowPos;
    /// <summary>
    /// Height of the last placed title or row. The next one steps down by half of each height.
    /// </summary>
    private float m_PreItemHeight;
    private List<PlayerBuffUI_Item> m_ItemList = new List<PlayerBuffUI_Item>();
    public override void OnShowWnd(WndData wndData)
    {
        GameMsg_C2S_GetAllBuff msg = new GameMsg_C2S_GetAllBuff();
        MainLogic.SendMsg(msg);
        // The text is set here, while Init decides its visibility.
        m_LabelTips.text = SystemTips.GetTipsContent("Buff_NoBuff");

        base.OnShowWnd(wndData);
    }
    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_GetActivityBuffInfoRes, OnGetAllBuff);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_DeleteBuffNotify, OnApplyTransform);
    }
    void Init()
    {
        HideAllUI();
        int Count = 0;
        // Walks every buff type from Exp up to, but not including, Max. Title groups are indexed
        // by the type value minus 1.
        for (BuffType type = BuffType.Exp; type < BuffType.Max; ++type)
        {
            List<BuffInfo> infos = PlayerBuffData.GetByType(type);
            if (infos.Count > 0)
            {
                // This check keeps the index (int)type - 1 inside the array.
                if (m_TitleGroups.Length >= (int)type)
                {
                    // The first thing placed sits exactly at m_InitPos. With title 40, row 60 and
                    // start 0: the first title is at 0, its first row at -50, a second row at
                    // -110, and the next title at -160.
                    if (!Mathf.Approximately(m_ShowPos, m_InitPos.localPosition.y))
                    {
                        m_ShowPos -= (m_TitleHeight + m_PreItemHeight) / 2;
                    }
                    m_TitleGroups[(int)type-1].SetActive(true);
                    Vector3 titlePos = m_TitleGroups[(int)type-1].transform.localPosition;
                    titlePos.y = m_ShowPos;
                    m_TitleGroups[(int)type-1].transform.localPosition = titlePos;
                    m_PreItemHeight = m_TitleHeight;
                }
                for (int i = 0; i < infos.Count; i++)
                {
                    PlayerBuffUI_Item item = OccupyItem();
                    if (item != null)
                    {
                        ++Count;
                        // A type without a title group is stepped from the previous row alone.
                        // When nothing has been placed yet, the step is half the row height, e.g.
                        // 30 for a 60 row.
                        m_ShowPos -= (m_ItemHeight + m_PreItemHeight) / 2;
                        item.InitInfo(infos[i]);
                        Vector3 itemPos = item.transform.localPosition;
                        itemPos.y = m_ShowPos;
                        item.transform.localPosition = itemPos;
                        m_PreItemHeight = m_ItemHeight;
                    }
                }
            }
        }
        // The scroll is reset after layout so the panel starts at the top of the new content.
        m_ParentPanel.ResetPosition();
        // Only placed rows are counted, and the empty tip shows when there are none.
        if (Count == 0)
        {
            m_LabelTips.gameObject.SetActive(true);
        }
    }
    void OnGetAllBuff(GameMsgBase msg)
    {
        Init();
    }
    void OnApplyTransform(GameMsgBase msg)
    {
        GameMsg_S2C_UnApplyBuff sMsg = msg as GameMsg_S2C_UnApplyBuff;
        if (!string.IsNullOrEmpty(sMsg.m_strError))
        {
            // The server's error string is used as a tips key, not shown raw.
            TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(sMsg.m_strError), null);
        }
        else
        {
            Init();
           
        }
    }
    void HideAllUI()
    {
        m_LabelTips.gameObject.SetActive(false);
        for (int i = 0; i < m_TitleGroups.Length; i++)
        {
            m_TitleGroups[i].SetActive(false);
        }
        RecycleOccupyItem();
        HideAllItem();
        m_ShowPos = m_InitPos.localPosition.y;
        m_PreItemHeight = 0;
    }
    public void RequestUnApply(BuffInfo info)
    {
        GameMsg_C2S_UnApplyBuff msg = new GameMsg_C2S_UnApplyBuff();
        // Only the buff's gene id is sent.
        msg.m_GeneId = info.m_nGeneID;
        MainLogic.SendMsg(msg);
    }

    private void OnClickClose()
    {
        UIMgr.HideUI(UIID);
    }

    private PlayerBuffUI_Item OccupyItem()
    {
        PlayerBuffUI_Item item = null;
        if (mOccupyCount < m_ItemList.Count)
        {
            item = m_ItemList[mOccupyCount];
            item.gameObject.SetActive(true);
            ++mOccupyCount;
        }
        else
        {
            // Instantiated at the prefab's world pose, then reparented, and local position and
            // scale are reset.
            GameObject wnd = GameObject.Instantiate(m_ItemPreb, m_ItemPreb.transform.position, m_ItemPreb.transform.rotation) as GameObject;
            if (wnd != null)
            {
                wnd.hideFlags = HideFlags.DontSave;
                item = wnd.GetComponent<PlayerBuffUI_Item>();
                if (item != null)
                {
                    item.transform.parent = m_ItemParent;
                    item.transform.localPosition = Vector3.zero;
                    item.transform.localScale = Vector3.one;
                    item.SetDragPanelContents(m_ParentPanel);
                    item.SetBuffCtrl(this);
                    m_ItemList.Add(item);
                    ++mOccupyCount;
                    GlobalFunc.SetFont(item.gameObject);
                }
                else
                {
                    // An instance without the row component is destroyed, and null is returned so
                    // Init skips it.
                    GameObject.Destroy(wnd);
                }
            }
            wnd = null;
        }
        return item;
    }
    /// <summary>
    /// Only the count is reset; rows stay visible until HideAllItem runs.
    /// </summary>
    private void RecycleOccupyItem()
    {
        mOccupyCount = 0;
    }
    private void HideAllItem()
    {
        // After RecycleOccupyItem this starts at 0 and hides every row. OccupyItem then
        // reactivates the ones reused.
        for (int i = mOccupyCount; i < m_ItemList.Count; i++)
        {
            m_ItemList[i].gameObject.SetActive(false);
        }
    }
}

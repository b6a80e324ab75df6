/*
 * Builds the zone's stage pages in a horizontal draggable panel and scrolls between them with a
 * spring. It also keeps a current-stage marker on the active page. After a result, the effect runs
 * as a chain: ShowStageEffect, the item's ShowStar, FinishShowStar, a scroll if the next stage is
 * on another page, MoveToNextStage, the marker spring, and finally ActivateStage. m_NextStage,
 * m_AutoStart and m_HasEffect carry state between these steps, which finish on later frames.
 */
using UnityEngine;
using System.Collections.Generic;

public class LanternZone_StagePageList : MonoBehaviour 
{
    [SerializeField] LanternZoneUI_Control m_Control;
    [SerializeField] UIDraggablePanel m_Panel;
    [SerializeField] UISimpleGrid m_Grid;
    [SerializeField] GameObject m_Prefab;
    [SerializeField] Transform m_CurStagePoint;
    [SerializeField] UIImageButton m_BtnLeft;
    [SerializeField] UIImageButton m_BtnRight;
    [SerializeField] BoxCollider m_Block;
    /// <summary>
    /// This is the number of stages per page passed to LanternData when splitting the zone into
    /// pages.
    /// </summary>
    [SerializeField] int m_MaxPerPage = 6;

    private List<LanternZone_StagePageItem> m_StagePageList = new List<LanternZone_StagePageItem>();
    private int m_CurPage;
    private SpringPanel m_SpringPanel;
    private int mOccupyCount = 0;
    private byte m_NextStage;
    private bool m_AutoStart;
    private bool m_HasEffect = false;

    public void InitStagePageList(byte curStage, LanternZoneWndParam param)
    {
        // Reset the cursor first so HideAllItem hides every pooled page before they are refilled.
        RecycleOccupyItem();
        HideAllItem();

        List<LanternZoneStagePageInfo> list = LanternData.GetLanternStagePageList(m_MaxPerPage);
        for (int i = 0; i < list.Count; i++)
        {
            LanternZone_StagePageItem stagePageItem = OccupyItem();
            if (stagePageItem != null)
            {
                stagePageItem.SetPageInfo(list[i], this, param);
            }
        }

        m_CurPage = 0;
        int curPage = LanternData.GetCurZoneStagePageByIndex(curStage);
        // Jumps without animation: reset the panel, then shift it left by one cell per page. With
        // CellWidth 1000 and page 2, the shift is x = -2000.
        Vector3 panelPos = new Vector3(-(m_Grid.CellWidth * curPage), 0, 0);
        m_Panel.ResetPosition();
        m_Panel.MoveRelative(panelPos, true);
        m_CurPage = curPage;
        // m_CurPage is set before FinishMove, so the arrow buttons match the page just shown.
        FinishMove();

        SetCurStagePoint(curStage, curPage);
    }

    public void ShowStageEffect(byte stars, byte curStage, byte nextStage, bool autoStart)
    {
        m_NextStage = nextStage;
        m_AutoStart = autoStart;
        // This relies on m_CurPage from InitStagePageList. If no active item has curStage, the
        // chain stops here.
        LanternZone_StageItem item = m_StagePageList[m_CurPage].GetCurStageItemByIndex(curStage);
        if (item != null)
            item.ShowStar(stars);
    }
    public void FinishShowStar()
    {
        // If the next stage is on the current page, the marker moves at once. Otherwise the page
        // scrolls first, and m_HasEffect makes FinishMove continue the chain.
        int page = LanternData.GetCurZoneStagePageByIndex(m_NextStage);
        if (page == m_CurPage)
        {
            MoveToNextStage();
        }
        else
        {
            m_HasEffect = true;
            MoveByPage(page);
        }
    }
    public void MoveToNextStage()
    {
        this.ClickStageItem(m_NextStage, "ActivateStage");
    }
    public void ClickStageItem(byte index, string function)
    {
        // A new stage is recorded as chosen, and the marker springs to it on the current page. The
        // named method on this object runs when the spring finishes. Clicking the already chosen
        // stage calls that method immediately by name. Callers pass ActivateStage or
        // RequestStageInfo.
        if (LanternData.m_ChoosedStage != index)
        {
            LanternData.m_ChoosedStage = index;
            m_CurStagePoint.parent = m_StagePageList[m_CurPage].transform;
            m_CurStagePoint.localScale = Vector3.one;
            // The position comes from the current page only, so the target stage must be on
            // m_CurPage.
            Vector3 pos = m_StagePageList[m_CurPage].GetCurStagePosByIndex(index);
            SpringPosition sp = SpringPosition.Begin(m_CurStagePoint.gameObject, pos, 10);
            sp.ignoreTimeScale = true;
            sp.eventReceiver = gameObject;
            sp.callWhenFinished = function;
        }
        else
        {
            gameObject.SendMessage(function, SendMessageOptions.DontRequireReceiver);
        }
    }
    public void ActivateStage()
    {
        LanternZone_StageItem item = m_StagePageList[m_CurPage].GetCurStageItemByIndex(m_NextStage);
        if (item != null)
            item.ActivateStage(m_AutoStart);
        // Cleared after use so later clicks do not reactivate or auto-start anything.
        m_NextStage = 0;
        m_AutoStart = false;
    }
    public void RequestStageInfo()
    {
        m_Control.RequestStageInfo();
    }
    
    void RecycleOccupyItem()
    {
        mOccupyCount = 0;
    }
    void HideAllItem()
    {
        // Hides every pooled page from the cursor onward.
        for (int i = mOccupyCount; i < m_StagePageList.Count; ++i)
        {
            m_StagePageList[i].gameObject.SetActive(false);
        }
    }
    LanternZone_StagePageItem OccupyItem()
    {
        LanternZone_StagePageItem item = null;
        if (mOccupyCount < m_StagePageList.Count)
        {
            item = m_StagePageList[mOccupyCount];
            item.gameObject.SetActive(true);
            ++mOccupyCount;
        }
        else
        {
            GameObject obj = (GameObject)Object.Instantiate(m_Prefab, m_Prefab.transform.position, m_Prefab.transform.rotation);
            if (obj != null)
            {
                // A new page joins the grid and the pool only if the prefab has
                // LanternZone_StagePageItem. Otherwise the object is destroyed and null is
                // returned.
                obj.hideFlags = HideFlags.DontSave;
                item = obj.GetComponent<LanternZone_StagePageItem>();
                if (item != null)
                {
                    m_Grid.AddItemToGrid(obj);
                    m_StagePageList.Add(item);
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
    void SetCurStagePoint(byte curStage, int curPage)
    {
        // An invalid stage falls back to the zone's first stage, which assumes the zone lists at
        // least one stage. The marker is placed without animation, and the stage becomes the
        // chosen one.
        if (!LanternData.CheckLanternStageByIndex(curStage))
            curStage = LanternData.m_CurZoneInfo.m_StageList[0].m_StageIndex;
        m_CurStagePoint.parent = m_StagePageList[curPage].transform;
        m_CurStagePoint.localScale = Vector3.one;
        m_CurStagePoint.localPosition = m_StagePageList[curPage].GetCurStagePosByIndex(curStage);
        LanternData.m_ChoosedStage = curStage;
    }
    void MoveByPage(int page)
    {
        // Clamps to the valid page range. With 3 pages, page 5 becomes 2 and page -1 becomes 0.
        if (page < 0)
            page = 0;
        if (page >= m_StagePageList.Count)
            page = m_StagePageList.Count - 1;

        if (page != m_CurPage)
        {
            // The block collider is shown while the spring runs and hidden in FinishMove.
            // m_CurPage changes when the spring starts, not when it ends.
            m_Block.gameObject.SetActive(true);
            Vector3 panelPos = new Vector3(-(m_Grid.CellWidth * page), 0, 0);
            m_SpringPanel = SpringPanel.Begin(m_Panel.gameObject, panelPos, 10);
            m_SpringPanel.onFinished = FinishMove;
            m_CurPage = page;
        }
        else
        {
            FinishMove();
        }
    }
    void FinishMove()
    {
        m_Block.gameObject.SetActive(false);
        // The left arrow is shown past the first page, and the right arrow before the last. With 3
        // pages on page 1, both are shown.
        m_BtnLeft.gameObject.SetActive(0 < m_CurPage);
        m_BtnRight.gameObject.SetActive(m_StagePageList.Count - 1 > m_CurPage);
        // This continues an effect chain that FinishShowStar interrupted to scroll to the next
        // stage's page.
        if (m_HasEffect)
        {
            m_HasEffect = false;
            this.MoveToNextStage();
        }
    }
    void OnClickLeftBtn()
    {
        MoveByPage(m_CurPage - 1);
    }
    void OnClickRightBtn()
    {
        MoveByPage(m_CurPage + 1);
    }
}

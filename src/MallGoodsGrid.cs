/*
 * Drives the mall's goods list view. It fetches goods from MallGoodsData by category, type array
 * or name, keeps the latest result in m_goodsList, and rebuilds the overlapped grid from it.
 * Sorting reorders the stored list by the current price sort state and rebuilds the grid the same
 * way. The component also toggles the loading overlay and the page label, and it defers cell
 * refreshes by one frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MallGoodsGrid : MonoBehaviour
{
    [SerializeField]
    private UIMallControl m_UIMallCtrl;

    [SerializeField]
    private UIOverlappedGrid m_OverlappedGrid;

    [SerializeField]
    private UISprite m_LoadingAni;

    [SerializeField]
    private BoxCollider m_LoadingBlock;

    [SerializeField]
    private UILabel m_PageLabel;

    [SerializeField]
    private Vector3 m_Shifting = Vector3.zero;

    /// <summary>
    /// The goods currently shown. StoreNewGoodsList replaces its contents in place, so the
    /// GoodsList property keeps returning the same list object.
    /// </summary>
    List<MallGood> m_goodsList = new List<MallGood>();

    /// <summary>
    /// Chooses between a first full grid setup and later rebuilds in Refresh_ByGoodsList.
    /// </summary>
    bool mHasInited = false;

    /// <summary>
    /// Shows or hides the spinner and the input-blocking collider together, logging a warning for
    /// whichever reference is unassigned.
    /// </summary>
    public bool Loading
    {
        set
        {
            if(null != m_LoadingAni)
            {
                m_LoadingAni.gameObject.SetActive(value);
            }
            else
            {
                Debug.LogWarning("Can not find mall goods loading animation");
            }

            if(null != m_LoadingBlock)
            {
                m_LoadingBlock.gameObject.SetActive(value);
            }
            else
            {
                Debug.LogWarning("Can not find mall goods loading Block");
            }
        }
    }

    public UIMallControl MallControl
    {
        get
        {
            return m_UIMallCtrl;
        }
    }

    public int TotalGoodsCount
    {
        get
        {
            return m_goodsList.Count;
        }
    }

    public List<MallGood> GoodsList
    {
        get { return m_goodsList; }
    }

    //---------------------------------------------------------
    //        Special Method
    //---------------------------------------------------------
    void Awake()
    {
        // Unlike the Loading setter, Awake dereferences both references directly, so both must be
        // assigned in the inspector.
        m_LoadingAni.gameObject.SetActive(false);
        m_LoadingBlock.gameObject.SetActive(false);
    }

    //---------------------------------------------------------
    //        Class Method
    //---------------------------------------------------------
    /// <summary>
    /// 类型刷新
    /// </summary>
    /// <param name="category"></param>
    public void RefreshGoodsByCategory(GoodsCategory category, GoodsCoinCategory coinType)
    {
        RefreshGoods_ByTypeArray(category.GoodsTypes, coinType);
    }

    /// <summary>
    /// 类型刷新
    /// </summary>
    /// <param name="type"></param>
    public void RefreshGoodsByType(GoodsType type, GoodsCoinCategory coinType)
    {
        GoodsType[] arrayType = new GoodsType[] { type };
        RefreshGoods_ByTypeArray(arrayType, coinType);
    }

    public void RefreshGoods_ByTypeArray(GoodsType[] types, GoodsCoinCategory coinType)
    {
        // Until MallGoodsData reports that goods are loaded, nothing happens, and the stored list
        // and grid keep their previous contents.
        if(MallGoodsData.IsGoodsLoaded)
        {
            List<MallGood> goodsList = MallGoodsData.GetGoodsListByTypeArray(types, coinType);
            
            // refresh storage
            StoreNewGoodsList(goodsList);

            // refresh UI
            Refresh_ByGoodsList(goodsList);
        }
    }

    public void RefreshGoods_ByGoodsName(string strName)
    {
        if (MallGoodsData.IsGoodsLoaded)
        {
            List<MallGood> goodsList = MallGoodsData.GetGoodsListByGoodsName(strName);

            StoreNewGoodsList(goodsList);

            Refresh_ByGoodsList(goodsList);

            // An empty search result still clears the stored list and rebuilds the grid before the
            // tip box appears.
            if (goodsList.Count == 0)
            {
                TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("Goods_SearchGoods_Null"), null);
            }
        }
    }

    public void Refresh_ByGoodsList(List<MallGood> goodsList)
    {
        // The first call sets up the grid with InitList(2). Later calls use ReInitList, and both
        // clear the mall control's data first.
        if(!mHasInited)
        {
            mHasInited = true;
            InitList(2);
        }
        else
        {
            ReInitList();
        }
    }

    void StoreNewGoodsList(List<MallGood> goodsList)
    {
        m_goodsList.Clear();
        m_goodsList.AddRange(goodsList);
    }

    /// <summary>
    /// The sort works on a copy, so m_goodsList keeps the old order and serves as the tie-breaker.
    /// </summary>
    public void RefreshGoods_BySortState()
    {
        // 暂存
        List<MallGood> goodsList = new List<MallGood>(m_goodsList);

        // 排序
        goodsList.Sort((a, b) =>
        {
            // Ties fall back to each good's index in the previous list, which keeps the sort
            // stable. For example, two precious goods at old indices 4 and 7 stay in that order.
            int nCmp = CompareGoods(a, b);
            return nCmp != 0 ? nCmp : m_goodsList.IndexOf(a).CompareTo(m_goodsList.IndexOf(b));
        });

        // refresh storage
        StoreNewGoodsList(goodsList);
        
        // refresh UI
        Refresh_ByGoodsList(goodsList);
    }

    /// <summary>
    /// Two precious goods always return 0, whatever their order. For any other sort state besides
    /// the two price sorts, every pair also returns 0.
    /// </summary>
    static int CompareGoods(MallGood x, MallGood y)
    {
        int nRet = 0;

        if (x.IsPrecious && y.IsPrecious)
        {
            return nRet;    //保持稳定排序，两种珍稀物品的排列顺序不变
        }

        if (SortStateFitler.SortState == SortType.SortType_Price_UP)
        {
            nRet = x.ShowPrice.CompareTo(y.ShowPrice);
        }
        else if (SortStateFitler.SortState == SortType.SortType_Price_Down)
        {
            nRet = y.ShowPrice.CompareTo(x.ShowPrice);
        }
        return nRet;
    }

    public void InitList(int nPage)
    {
        m_UIMallCtrl.ClearData();
        m_OverlappedGrid.InitGrid(nPage);
    }

    public void ReInitList()
    {
        m_UIMallCtrl.ClearData();
        m_OverlappedGrid.ReInitGrid();
    }

    public void RefreshList()
    {
        // OverlappedGrid 有个君子协定: RefreshCell 必须在 1 Frame
        //  后执行, 才能保证 NextPageAnchor 正确对齐。
        //  延后 1 Frame 执行
        StartCoroutine(RefreshCellCoroutine());
    }

    /// <summary>
    /// Waits until the end of the current frame before refreshing cells. Unity only runs this
    /// coroutine while the GameObject is active.
    /// </summary>
    IEnumerator RefreshCellCoroutine()
    {
        yield return new WaitForEndOfFrame();
        m_OverlappedGrid.RefreshCell();
    }

    public void UpdatePageLabel(int curPage, int totalPage)
    {
        // curPage is zero-based. For example, curPage 0 with totalPage 3 shows "1/3", and a total
        // of 0 or less shows "1/1".
        if(totalPage > 0)
        {
            m_PageLabel.text = (curPage + 1).ToString() + "/" + totalPage;
        }
        else
        {
            m_PageLabel.text ="1/1";
        }
    }
}

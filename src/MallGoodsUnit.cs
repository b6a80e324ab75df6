/*
 * Shows one page of mall goods inside an overlapped grid cell, using a fixed pool of item objects
 * built once and reused for every page. OnCellCreate finds the MallGoodsGrid on the parent and
 * builds the pool. OnCellSelect then starts InitMallUnitGoods, which fills the first mShowCount
 * slots from that grid's goods list and hides the rest. OnCellShow and OnCellRefresh only refresh
 * the slots already filled, and OnCellHide, also run on disable, clears every slot. The grid's
 * Loading flag stays set while a page is being filled or shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent (typeof(UISimpleGrid))]
public class MallGoodsUnit : UIOverlappedCell
{
    [SerializeField]
    ///< 物品预设
    GameObject m_GoodsItemPrefab = null;
    /// <summary>
    /// Page size: the number of pooled slots and of goods per page. Awake raises values below 1 to
    /// 1, which keeps the page division in InitMallUnitGoods off zero.
    /// </summary>
    [SerializeField]
    ///< 物品总数量
    int m_GoodsCount = 9;
    [SerializeField]
    ///< 偏移量
    Vector3 m_Shifting = Vector3.zero;
    [SerializeField]
    ///< 列表组件
    UISimpleGrid m_SimpleGrid = null;

    public int MallPage { get { return mCellIndex; } }

    ///< 显示的物品数量
    private int mShowCount = 0;
    ///< 物品数组
    private MallGoodsItem[] mGoodsItemArr = null;
    /// <summary>
    /// Found on the parent grid's object in OnCellCreate. It supplies the goods list, the total
    /// count, MallControl and the Loading flag.
    /// </summary>
    private MallGoodsGrid mMallGoodGrid = null;

    void Awake()
    {
        if (m_GoodsCount < 1)
            m_GoodsCount = 1;
    }

    void OnDisable()
    {
        OnCellHide();
    }

    ///< 单元格头一次生成
    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        mParentGrid = parent;
        mCellIndex = 0;
        mShowCount = 0;
        // The grid must be found before CreateGoods runs, because CreateGoods hands its
        // MallControl to every new item.
        mMallGoodGrid = parent.GetComponent<MallGoodsGrid>();
        CreateGoods();
    }

    ///< 单元格被选中
    public override void OnCellSelect(int nCellIndex)
    {
        // Only the page this cell currently holds is loaded; a different index is logged as an
        // error.
        if (mCellIndex == nCellIndex)
        {
            if (mMallGoodGrid != null)
                StartCoroutine(InitMallUnitGoods(mCellIndex, mMallGoodGrid.TotalGoodsCount, mMallGoodGrid.GoodsList));
            else
                Debug.LogError("MallGoodsGrid can not be null in MallGoodsUnit OnCellSelect.");
        }
        else
            Debug.LogError("Overlapped cell select error!");
    }

    ///< 单元格刷新
    public override void OnCellRefresh(int nCellIndex)
    {
        if (mCellIndex == nCellIndex)
        {
            if (mMallGoodGrid != null)
            {
                // Only the first mShowCount slots hold goods for the current page.
                for (int i = 0; i < mShowCount; i++)
                {
                    MallGoodsItem goodsItem = mGoodsItemArr[i].GetComponent<MallGoodsItem>();
                    if (goodsItem != null)
                        goodsItem.RefreshGoodItem();
                }
            }
            else
                Debug.LogError("MallGoodsGrid can not be null in MallGoodsUnit OnCellRefresh.");
        }
        else
            Debug.LogError("Overlapped cell refresh error!");
    }

    ///< 单元格显示
    public override void OnCellShow(int nCellIndex)
    {
        mCellIndex = nCellIndex;

        if (mMallGoodGrid != null)
        {
            mMallGoodGrid.Loading = true;

            // i carries over into the second loop, so the slots from mShowCount up to m_GoodsCount
            // - 1 are hidden.
            int i = 0;
            // 执行刷新
            for (; i < mShowCount; i++)
            {
                MallGoodsItem goodsItem = mGoodsItemArr[i].GetComponent<MallGoodsItem>();
                if (goodsItem != null)
                    goodsItem.RefreshGoodItem();

                mGoodsItemArr[i].gameObject.SetActive(true);
            }
            // 计算删除的数量
            for (; i < m_GoodsCount; i++)
            {
                mGoodsItemArr[i].gameObject.SetActive(false);
            }

            mMallGoodGrid.Loading = false;
        }
        else
            Debug.LogError("MallGoodsGrid can not be null in MallGoodsUnit OnCellRefresh.");
    }

    ///< 单元格隐藏
    public override void OnCellHide()
    {
        // With the count cleared, a later OnCellShow shows nothing until InitMallUnitGoods fills
        // the cell again.
        mCellIndex = 0;
        mShowCount = 0;

        for (int i = 0; i < m_GoodsCount; i++)
        {
            MallGoodsItem goodsItem = mGoodsItemArr[i].GetComponent<MallGoodsItem>();
            if (goodsItem != null)
                goodsItem.DestroyGoodItem();

            mGoodsItemArr[i].gameObject.SetActive(false);
        }
    }

    ///< 生成物品单位
    private void CreateGoods()
    {
        // Runs once: a non-null array means the pool already exists.
        if (m_GoodsItemPrefab != null && mGoodsItemArr == null)
        {
            mGoodsItemArr = new MallGoodsItem[m_GoodsCount];

            for (int i = 0; i < m_GoodsCount; i++)
            {
                GameObject goodsItem = (GameObject) Instantiate(m_GoodsItemPrefab, m_GoodsItemPrefab.transform.position, m_GoodsItemPrefab.transform.rotation);
                if (goodsItem != null)
                {
                    // DontSave keeps these runtime clones out of saved scenes.
                    goodsItem.hideFlags = HideFlags.DontSave;

                    MallGoodsItem itemCom = goodsItem.GetComponent<MallGoodsItem>();
                    // A clone without MallGoodsItem is destroyed, and its slot in the array stays
                    // null.
                    if (itemCom != null)
                    {
                        // 加入列表
                        m_SimpleGrid.AddItemToGrid(goodsItem, m_Shifting);
                        if (mMallGoodGrid != null)
                            itemCom.SetMallControl(mMallGoodGrid.MallControl);
                        else
                            Debug.LogError("MallGoodsList can not be null in MallGoodsUnit script.");
                        mGoodsItemArr[i] = itemCom;
                    }
                    else
                        Destroy(goodsItem);
                }
            }
        }
    }

    ///< 初始化物品单位
    public IEnumerator InitMallUnitGoods(int curPage, int nTotalCount, List<MallGood> goodsList)
    {
        if (mMallGoodGrid != null)
            mMallGoodGrid.Loading = true;

        // Example with 9 per page, page 2 and 20 goods: start is 18, end is 26 clamped to 19, so
        // mShowCount is 2.
        int startIndex = curPage * m_GoodsCount;
        int endIndex = startIndex + m_GoodsCount - 1;
        if (endIndex >= nTotalCount)
            endIndex = nTotalCount - 1;

        mShowCount = endIndex - startIndex + 1;

        // 清除原本物品
        foreach (var item in mGoodsItemArr)
        {
            if (item != null)
            {
                item.DestroyGoodItem();
                item.gameObject.SetActive(false);
            }
        }

        // Item setup begins only after the frame in which every slot was cleared has ended.
        yield return new WaitForEndOfFrame();

        for (int nIndex = 0; nIndex < mShowCount; nIndex++)
        {
            mGoodsItemArr[nIndex].gameObject.SetActive(true);

            MallGoodsItem curGoodsItem = mGoodsItemArr[nIndex].GetComponent<MallGoodsItem>();
            if (curGoodsItem != null)
            {
                IEnumerator itor = curGoodsItem.InitGoodItem(goodsList[startIndex + nIndex]);
                // The item's iterator is stepped by hand, one frame per step. Whatever it yields
                // is not passed on to Unity, so a yielded wait instruction costs only one frame
                // here.
                while (itor.MoveNext())
                    yield return null;
            }
        }

        mCellIndex = curPage;

        // Rounds up: 20 goods at 9 per page give 19 / 9 + 1 = 3 pages. 0 goods give 1 page,
        // because -1 / 9 truncates to 0.
        int nTotalPage = (nTotalCount - 1) / m_GoodsCount + 1;
        if (mParentGrid != null)
            mParentGrid.SyncCell(curPage, nTotalPage);

        // 分页箭头
        if (mMallGoodGrid != null)
        {
            mMallGoodGrid.UpdatePageLabel(curPage, nTotalPage);
            mMallGoodGrid.Loading = false;
        }
    }
}

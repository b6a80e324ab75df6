/*
 * Provides the popup menu of actions on a guest. ShowOption stores the chosen player, activates
 * only the requested option buttons, sizes the background to the number of options, centres the
 * arrow, and moves the popup vertically to the midpoint between the clicked item and a point one
 * background height above it. Scan and kick act on the stored player, and every click hides the
 * popup and clears the stored player. Awake hides the popup at startup.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 演播室玩家列表操作界面
/// </summary>
public class StudioUI_PlayerOptions : MonoBehaviour
{
    //列表背景
    [SerializeField]
    private Transform m_BackgroundTran;

    //选项父物体
    [SerializeField]
    private Transform m_OptionParentTran;

    //选项按钮父物体网格
    [SerializeField]
    private UIGrid m_OptionGrid;

    //玩家列表摄像机
    [SerializeField]
    private Camera m_StudioPlayerListCamera;

    //背景箭头
    [SerializeField]
    private UISprite m_ArrowSprite;

    //查看
    [SerializeField]
    private GameObject m_ScanObject;

    //踢出
    [SerializeField]
    private GameObject m_KickedOutObject;

    //演播室内部界面总控
    [SerializeField]
    private StudioUI_InteriorCtrl mStudioInteriorCtrl;

    //当前选中的玩家信息
    private StudioPlayerInfo mCurPlayerInfo;

    /// <summary>
    /// 隐藏对象后，设置活动
    /// </summary>
    void Awake()
    {
        HideOption();
    }

    /// <summary>
    /// 显示指定类型的操作
    /// 并改变背景大小
    /// 并设置背景位置
    /// </summary>
    public void ShowOption(StudioPlayerInfo info, Transform targetTran, List<StudioOperateType> operateTypes)
    {
        mCurPlayerInfo = info;
        Show(operateTypes);

        //调整背景大小
        Vector3 scale = m_BackgroundTran.localScale;
        //算背景调整位置前的位置
        scale.y = 32f + operateTypes.Count * m_OptionGrid.cellHeight;
        m_BackgroundTran.localScale = scale;

        //调整箭头位置
        Vector3 arrowPos = m_ArrowSprite.transform.localPosition;
        //箭头始终在背景中间，固在-背景一半的位置
        arrowPos.y = -(m_BackgroundTran.localScale.y / 2);
        m_ArrowSprite.transform.localPosition = arrowPos;

        //计算这两个位置的中间坐标，背景至此坐标
        //相对于目标列表的位置
        Vector3 targetLocalPos = targetTran.localPosition;
        // This point lies one background height above the item, in the parent's local space.
        targetLocalPos.y += scale.y;

        //世界坐标位置 -- 相机位置
        Vector3 targetWorldPos = targetTran.parent.TransformPoint(targetLocalPos);
        // z is zeroed on both points so the screen projection compares only x and y positions.
        targetWorldPos.z = 0f;

        //具体点击按钮的世界坐标
        Vector3 targetPos = targetTran.position;
        targetPos.z = 0;

        //将世界坐标转换为屏幕坐标
        Vector3 targetPlayerListPos = m_StudioPlayerListCamera.WorldToScreenPoint(targetPos);
        //演播室玩家列表和玩家列表操作之间的关系位置
        Vector3 playerDelta = m_StudioPlayerListCamera.WorldToScreenPoint(targetWorldPos) - targetPlayerListPos;

        //一半的位置--中间位置
        Vector3 quarterPos = m_StudioPlayerListCamera.ScreenToWorldPoint(targetPlayerListPos + playerDelta / 2);
        Vector3 pos = m_OptionParentTran.position;
        pos.y = quarterPos.y;
        m_OptionParentTran.position = pos;
    }

    //关闭操作
    public void HideOption()
    {
        this.gameObject.SetActive(false);
        mCurPlayerInfo = null;
    }

    /// <summary>
    /// 显示指定类型的列表项目
    /// </summary>
    private void Show(List<StudioOperateType> optionTypes)
    {
        GameObject obj = null;

        // Visits every enum value from Scan up to Max. Types that have no button return null and
        // are skipped, and the rest are shown only if they were requested.
        for (StudioOperateType opType = StudioOperateType.Scan; opType < StudioOperateType.Max; opType++)
        {
            obj = GetObject(opType);
            if (obj != null)
            {
                obj.SetActive(optionTypes.Contains(opType));
            }
        }

        //重新排序
        m_OptionGrid.repositionNow = true;

        this.gameObject.SetActive(true);
    }

    /// <summary>
    /// 返回指定类型的Go
    /// </summary>
    private GameObject GetObject(StudioOperateType optionType)
    {
        GameObject go = null;
        switch (optionType)
        {
            case StudioOperateType.Scan:
                go = m_ScanObject;
                break;
            case StudioOperateType.KickedOut:
                go = m_KickedOutObject;
                break;
        }
        return go;
    }

    /// <summary>
    /// 查看
    /// </summary>
    private void OnScanClickEvent()
    {
        if (mCurPlayerInfo != null)
        {
            // Requests the info card of the stored player, then hides the popup even if no player
            // was stored.
            MainLogic.RequestViewInfocard(mCurPlayerInfo.m_nRoleId);
        }
        HideOption();
    }

    /// <summary>
    /// 踢出
    /// </summary>
    private void OnOutClickEvent()
    {
        if (mStudioInteriorCtrl != null && mCurPlayerInfo != null)
        {
            // The kick is requested through the interior controller, and nothing is sent if that
            // controller is not assigned.
            mStudioInteriorCtrl.RequestKickOutPlayer(mCurPlayerInfo.m_nRoleId);
        }
        HideOption();
    }

    /// <summary>
    /// 点击了其他区域的玩家条目
    /// </summary>
    private void OnOptionOutClickEvent()
    {
        HideOption();
    }
}

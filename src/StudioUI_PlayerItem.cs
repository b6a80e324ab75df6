/*
 * Is one slot in the studio guest list. ShowPlayerItem turns the slot on or off, and when on it
 * fills the name and state text and keeps the player info and the shared option popup. Clicking
 * the slot asks that popup for options: a host sees Scan and KickedOut before the studio starts
 * and only Scan after it starts, while non-hosts always see only Scan.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 演播室玩家来宾列表项目
/// </summary>
public class StudioUI_PlayerItem : MonoBehaviour
{
    //玩家昵称
    [SerializeField]
    private UILabel m_NameLabel;

    //玩家列表按钮背景
    [SerializeField]
    private UIImageButton m_ItemImageBtn; 

    //玩家列表项的状态日志
    [SerializeField]
    private UILabel m_StateLabel;

    //列表操作
    private StudioUI_PlayerOptions mOptionList;

    //当前玩家数据
    private StudioPlayerInfo mCurPlayerInfo;

    /// <summary>
    /// 显示来宾条目
    /// </summary>
    public void ShowPlayerItem(bool isShow, StudioPlayerInfo info, StudioUI_PlayerOptions optionList)
    {
        gameObject.SetActive(isShow);
        if (isShow)
        {
            if (info != null)
            {
                m_NameLabel.text = info.m_strRoleName;
                // A state of 0 shows no text, and any other value shows the prepare tip. For the
                // host, the check below then overwrites this with the host tip.
                m_StateLabel.text = info.m_State == 0 ? string.Empty : SystemTips.GetTipsContent("Studio_Prepare");
                mCurPlayerInfo = info;
                mOptionList = optionList;
                // The local player's own slot gets a disabled button, so the player cannot open
                // options on themself.
                if (info.Equals(StudioData.m_Me))
                {
                    EnablePlayerItem(false);
                }
                else
                {
                    // isShow is always true in this branch, so this enables the button.
                    EnablePlayerItem(isShow);
                }

                if (info.m_bHost)
                {
                    m_StateLabel.text = SystemTips.GetTipsContent("Studio_Host");
                }
            }
        }
        else
        {
            // Clearing the references makes a later click on a hidden slot do nothing, because of
            // the null check on mOptionList.
            m_NameLabel.text = string.Empty;
            mCurPlayerInfo = null;
            mOptionList = null;
        }
    }

    /// <summary>
    /// 启用，禁用来宾条目
    /// </summary>
    public void EnablePlayerItem(bool isShow)
    {
        m_ItemImageBtn.isEnabled = isShow;
    }

    //获取该条目的玩家信息
    public StudioPlayerInfo GetPlayerInfo()
    {
        return mCurPlayerInfo;
    }

    //列表点击事件
    private void OnItemClickEvent()
    {
        if (mOptionList != null && StudioData.m_Me != null)
        {
            if (StudioData.m_Me.m_bHost)
            {
                if (StudioData.m_StudioBegin)     //已开始演播室
                {
                    mOptionList.ShowOption(mCurPlayerInfo, this.transform, new List<StudioOperateType> { StudioOperateType.Scan});
                }
                else//未开始演播室
                {
                    mOptionList.ShowOption(mCurPlayerInfo, this.transform, new List<StudioOperateType> { StudioOperateType.Scan, StudioOperateType.KickedOut });
                }
            }
            else
            {
                mOptionList.ShowOption(mCurPlayerInfo, this.transform, new List<StudioOperateType> {StudioOperateType.Scan});
            }
        }
    }
}

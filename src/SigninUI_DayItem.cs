/*
 * One day cell of the sign-in window. SetSigninItem is a coroutine that resets the state markers
 * and button, then shows the marker for state 0, 1 or 2. A signed day also loads its reward icon.
 * The stored state goes back to SigninUI_Control.RequestSign on click.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SigninUI_DayItem : MonoBehaviour 
{
    [SerializeField]
    private SigninUI_Control m_Control;
    [SerializeField]
    private GameObject m_NeedSign;
    [SerializeField]
    private GameObject m_AlreadySign;
    [SerializeField]
    private GameObject m_ReSign;
    [SerializeField]
    private UISprite m_Back;
    [SerializeField]
    private UIButton m_DayBtn;
    [SerializeField]
    private GlobUI_GoodsItem m_Item;

    public byte m_Index;    //当前在第几天

    private SigninState m_State;

    private void HideAll()
    {
        m_NeedSign.SetActive(false);
        m_AlreadySign.SetActive(false);
        m_ReSign.SetActive(false);
    }
    /// <summary>
    /// 签到面板刷新
    /// </summary>
    /// <param name="state">0可领取，1已领取，2可补领</param>
    /// <param name="item">已领取的每日礼包物品</param>
    public IEnumerator SetSigninItem(byte state, RewardItemElem item)
    {
        // Reset first so a cell redrawn with a new state never keeps the previous marker or
        // disabled button.
        HideAll();
        m_Back.gameObject.SetActive(true);
        m_DayBtn.isEnabled = true;
        m_State = (SigninState)state;
        if (state == 0)
        {
            m_NeedSign.SetActive(true);
        }
        else if (state == 1)
        {
            m_Back.gameObject.SetActive(false);
            m_AlreadySign.SetActive(true);
            // Only the signed and unknown states disable the button.
            m_DayBtn.isEnabled = false;
            if (item != null)
            {
                // The icon coroutine is stepped inline, yielding a frame each step, so this item
                // finishes only after the icon is ready.
                IEnumerator itor = m_Item.InitGlobItem(item.m_nItemID, item.m_nCount, item.m_nMatune);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }
        else if (state == 2)
        {
            m_ReSign.SetActive(true);
        }
        else
        {
            m_DayBtn.isEnabled = false;
        }
    }

    private void OnClickDay()
    {
        // m_State holds the same byte last given to SetSigninItem, cast back for the request.
        m_Control.RequestSign(m_Index, (byte)m_State);
    }
}

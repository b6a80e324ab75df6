/*
 * A gift button tied to a signed-day count through m_Index. SetBtn sets whether it is usable and
 * picks its caption. A click claims through the control only while SigninData still reports the
 * gift available, and the info button opens the reward window with that day's package.
 */
using UnityEngine;

public class SigninUI_GiftItem : MonoBehaviour 
{
    [SerializeField]
    private SigninUI_Control m_Control;
    [SerializeField]
    private UILabel m_GiftName;         //领取按钮上字
    [SerializeField]
    private UIImageButton m_GiftBtn;

    public byte m_Index = 0;    //对应第几天签到的礼包

    //设置按钮是否可用
    public void SetBtn(bool enable)
    {
        m_GiftBtn.isEnabled = enable;
        //按钮状态
        if (!enable && m_Index <= SigninData.m_AlreadySigned)
        {
            // A disabled gift counts as claimed only once reached; index 3 with 5 days signed
            // shows this caption, while a disabled gift at index 7 still shows the claim caption.
            m_GiftName.text = SystemTips.GetTipsContent("Signin_AlreadyGet");
        }
        else
        {
            m_GiftName.text = SystemTips.GetTipsContent("ChargeReward_GetReward");
        }
    }

    private void OnClickGift()
    {
        //礼包是否已经领过或者没有权限领取
        if (SigninData.IsHaveGiftByID(m_Index))
        {
            m_Control.RequestGetGift(m_Index);
        }
    }
    private void OnClickInfoBtn()
    {
        CheckInPackage package = SigninData.GetPackageByDay(m_Index);
        RewardWndParam wndParam = new RewardWndParam();
        wndParam.m_type = RewardWndType.SignInPackage;
        wndParam.m_str = m_Index.ToString();
        wndParam.m_money = package.m_nMoney;
        wndParam.m_rewards = package.m_GiftList;
        UIMgr.ShowUISync(UIFlag.UI_Reward, wndParam);
    }
}

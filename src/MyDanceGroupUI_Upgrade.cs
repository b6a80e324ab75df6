/*
 * Fills the dance group upgrade panel from the shared MyDanceGroupData.m_MyGroupInfo: a tip naming
 * the next level, three resource amounts against their required maxima, and the enabled state of
 * the upgrade button. InitUpgrade also starts SetResIcon, which loads the three resource icons one
 * after another and then hides the extra labels. The upgrade click forwards the request to the
 * group controller and hides the panel; the close click only hides it.
 */
using System.Collections;
using UnityEngine;

public class MyDanceGroupUI_Upgrade : MonoBehaviour
{
    [SerializeField]
    private MyDanceGroupUI_Control m_Control;
    [SerializeField]
    private UILabel m_Tips;
    [SerializeField]
    private UILabel m_ResACount;
    [SerializeField]
    private UILabel m_ResBCount;
    [SerializeField]
    private UILabel m_ResCCount;
    [SerializeField]
    private UIImageButton m_UpgradeBtn;
    [SerializeField]
    private GlobUI_GoodsItem m_ResAIcon;
    [SerializeField]
    private GlobUI_GoodsItem m_ResBIcon;
    [SerializeField]
    private GlobUI_GoodsItem m_ResCIcon;
    [SerializeField]
    private UILabel m_ExtraA;
    [SerializeField]
    private UILabel m_ExtraB;
    [SerializeField]
    private UILabel m_ExtraC;

    public void InitUpgrade()
    {
        // The tip names the level after the current one, so level 4 shows 5.
        m_Tips.text = SystemTips.GetTipsContent("DanceGroup_UpgradeTips", new string[] { string.Empty, (MyDanceGroupData.m_MyGroupInfo.m_nLevel + 1).ToString() });
        StartCoroutine(SetResIcon());

        // Any single resource below its maximum disables upgrading. For example, A at 120/100 and
        // B at 80/100 highlight B and turn the button off.
        bool bnotenough = false;
        uint Amax = MyDanceGroupData.m_MyGroupInfo.m_nResAMax,
             Bmax = MyDanceGroupData.m_MyGroupInfo.m_nResBMax,
             Cmax = MyDanceGroupData.m_MyGroupInfo.m_nResCMax;
        if (MyDanceGroupData.m_MyGroupInfo.m_nResA < Amax)
        {
            // The amount is wrapped in an NGUI color tag closed by [-], so only the current value
            // is colored and the "/max" part is not.
            m_ResACount.text = "[FF0000]" + MyDanceGroupData.m_MyGroupInfo.m_nResA.ToString() + "[-]/" + Amax.ToString();
            bnotenough = true;
        }
        else
            m_ResACount.text = MyDanceGroupData.m_MyGroupInfo.m_nResA.ToString() + "/" + Amax.ToString();

        if (MyDanceGroupData.m_MyGroupInfo.m_nResB < Bmax)
        {
            m_ResBCount.text = "[FF0000]" + MyDanceGroupData.m_MyGroupInfo.m_nResB.ToString() + "[-]/" + Bmax.ToString();
            bnotenough = true;
        }
        else
            m_ResBCount.text = MyDanceGroupData.m_MyGroupInfo.m_nResB.ToString() + "/" + Bmax.ToString();

        if (MyDanceGroupData.m_MyGroupInfo.m_nResC < Cmax)
        {
            m_ResCCount.text = "[FF0000]" + MyDanceGroupData.m_MyGroupInfo.m_nResC.ToString() + "[-]/" + Cmax.ToString();
            bnotenough = true;
        }
        else
            m_ResCCount.text = MyDanceGroupData.m_MyGroupInfo.m_nResC.ToString() + "/" + Cmax.ToString();

        if (bnotenough)
            m_UpgradeBtn.isEnabled = false;
        else
            m_UpgradeBtn.isEnabled = true;
    }

    IEnumerator SetResIcon()
    {
        // Each icon enumerator is drained before the next one starts, so the icons load in order
        // A, B, C.
        IEnumerator ator = m_ResAIcon.InitGlobItem(31012, 0, 0);
        while (ator.MoveNext()) yield return null;
        ator = m_ResBIcon.InitGlobItem(31013, 0, 0);
        while (ator.MoveNext()) yield return null;
        ator = m_ResCIcon.InitGlobItem(31014, 0, 0);
        while (ator.MoveNext()) yield return null;


        // The extra labels are hidden only after all three icon loads finish.
        m_ExtraA.gameObject.SetActive(false);
        m_ExtraB.gameObject.SetActive(false);
        m_ExtraC.gameObject.SetActive(false);
    }

    void OnClickUpgradeBtn()
    {
        // The request is sent before the panel is deactivated, and deactivating the object also
        // stops any coroutine still running on it.
        m_Control.RequestUpgradeGroup();
        gameObject.SetActive(false);
    }

    void OnClickCloseBtn()
    {
        gameObject.SetActive(false);
    }
}

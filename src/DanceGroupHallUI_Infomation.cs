/*
 * Detail window for one group, opened with a DanceGroupInfo as extra data. On show it fills the
 * labels and picks between the apply and cancel buttons from the player's membership and the
 * group's pending request flag. It also starts a coroutine that loads the group's emblem effect
 * and places it at the logo sprite; on hide, that instance is destroyed and its loader reference
 * released. Apply and cancel each send the matching message with the group id and then close the
 * window.
 */
using UnityEngine;
using System.Collections;
public class DanceGroupHallUI_Infomation : UIWnd
{
    [SerializeField]private UISprite  m_DanceGroupLogo;
    [SerializeField]private UILabel   m_DanceGroupId;
    [SerializeField]private UILabel   m_DanceGroupName;
    [SerializeField]private UILabel   m_DanceGroupLev;
    [SerializeField]private UILabel   m_DanceGroupDate;
    [SerializeField]private UILabel   m_LeaderName;
    [SerializeField]private UILabel   m_MemberCount;
    [SerializeField]private UILabel   m_DanceGroupIntro;
    [SerializeField]private UIImageButton m_ApplyBtn;
    [SerializeField]private UIImageButton m_CancleBtn;
    [SerializeField]private UILabel   m_ApplyLabel;
    [SerializeField]private UILabel   m_CancelLabel;
    [SerializeField]private UnityEngine.Color32 m_BtnColor;
    /// <summary>
    /// Assigned only when the window data carries ExData; the fill method and the click handlers
    /// read it.
    /// </summary>
    private DanceGroupInfo m_DanceGroupInfo;
    private EffectElemTuanhui m_effectBase = null;
    override public void OnShowWnd(WndData wndData)
    {
        if (wndData != null)
        {
            if (wndData.ExData != null)
            {
                m_DanceGroupInfo = (DanceGroupInfo)wndData.ExData;
                // The labels are filled before the base show runs.
                SetDanceGroupInfo();
            }
        }
         base.OnShowWnd(wndData);
    }
    override public void OnHideWnd()
    {
        // Removes the effect created by the last fill before the base hide runs.
        UnloadEffectSync(m_effectBase);
         base.OnHideWnd();
    }
    void SetDanceGroupInfo()
    {
        // The sprite name is "tuan_" plus the logo id, so logo 3 gives "tuan_3", the same pattern
        // the logo picker cells use.
        m_DanceGroupLogo.spriteName = "tuan_" + m_DanceGroupInfo.m_nGroupLogoID.ToString();
        m_DanceGroupId.text = m_DanceGroupInfo.m_nGroupID.ToString();
        m_DanceGroupName.text = m_DanceGroupInfo.m_strGroupName;
        m_DanceGroupLev.text = "Lv " + m_DanceGroupInfo.m_nGroupLevel.ToString();
        // The stored create value is cast to int and turned into a date counted from 1970 by the
        // helper, then shown as year-month-day.
        m_DanceGroupDate.text = GlobalFunc.GetDateTimeByInt32From1970(
            (int)m_DanceGroupInfo.m_strCreateDate).ToString("yyyy-MM-dd");
        m_LeaderName.text = m_DanceGroupInfo.m_strLeaderRoleName;
        ushort nVIPLevel = 0;
        if (m_DanceGroupInfo.m_bLeaderIsVIP)
        {
            nVIPLevel = m_DanceGroupInfo.m_nLeaderVIPLevel;
        }
        m_LeaderName.color = VIPData.GetVIPNameColor(nVIPLevel);
        m_MemberCount.text = m_DanceGroupInfo.m_nMemberCount.ToString() + "/" + m_DanceGroupInfo.m_nMaxMemberCount.ToString();
        m_DanceGroupIntro.text = m_DanceGroupInfo.m_strGroupIntro;
        // There are three states. A player already in a group sees a disabled apply button. A
        // pending request shows only an enabled cancel button. Otherwise only an enabled apply
        // button is shown. The visible button's label takes m_BtnColor, and the hidden one's is
        // set to white.
        if(MyDanceGroupData.m_HasDanceGroup)
        {
            m_ApplyBtn.gameObject.SetActive(true);
            m_CancleBtn.gameObject.SetActive(false);
            m_ApplyBtn.isEnabled = false;
            m_CancleBtn.isEnabled = false;
            m_ApplyLabel.color = Color.white;
            m_CancelLabel.color = Color.white;
        }
        else
        {
            if(m_DanceGroupInfo.m_bHaveRequest)
            {
                m_ApplyBtn.gameObject.SetActive(false);
                m_CancleBtn.gameObject.SetActive(true);
                m_ApplyBtn.isEnabled = true;
                m_CancleBtn.isEnabled = true;
                m_ApplyLabel.color = Color.white;
                m_CancelLabel.color = m_BtnColor;
            }
            else
            {
                m_ApplyBtn.gameObject.SetActive(true);
                m_CancleBtn.gameObject.SetActive(false);
                m_ApplyBtn.isEnabled = true;
                m_CancleBtn.isEnabled = true;
                m_ApplyLabel.color = m_BtnColor;
                m_CancelLabel.color = Color.white;
            }
        }
        
        // A new effect element is made on every fill. It is placed at the logo's world position
        // shifted by -0.1 on z.
        m_effectBase =  new EffectElemTuanhui();
        m_effectBase.tf = m_DanceGroupLogo.transform;
        m_effectBase.Pos = m_effectBase.tf.position + new Vector3(0, 0, -0.1f);
        // The loading indicator is shown while the effect loads.
        StartCoroutine(LoadEffectPartAsyn(m_effectBase, m_DanceGroupInfo.m_nEffectID, true));
    }
    void OnClickApplyBtn()
    {
        GameMsg_C2S_RequestEnterDanceGroup request = new GameMsg_C2S_RequestEnterDanceGroup();
        request.m_nGroupID = m_DanceGroupInfo.m_nGroupID;
        MainLogic.SendMsg(request);
        // Besides the request, a quest event for joining a group is broadcast; it does not need a
        // listener.
        Messenger<ushort>.Broadcast("QuestFunction", (ushort)GameFunctionType.GFT_JoinDanceGroup,
                MessengerMode.DONT_REQUIRE_LISTENER);
        UIMgr.HideUI(UIID);
    }
    void OnClickCancleBtn()
    {
        GameMsg_C2S_CancelRequestEnterDanceGroup request = new GameMsg_C2S_CancelRequestEnterDanceGroup();
        request.m_nGroupID = m_DanceGroupInfo.m_nGroupID;
        MainLogic.SendMsg(request);
        UIMgr.HideUI(UIID);
    }
    void OnClickCloseBtn()
    {
        UIMgr.HideUI(UIID);
    }
    /// <summary>
    /// Looks up the effect entry by id, cast to ushort. When an entry is found, it sets the effect
    /// name and runs the nested loader. The loading indicator is turned off at the end even when no
    /// entry exists.
    /// </summary>
    public IEnumerator LoadEffectPartAsyn(EffectBase effectBase, int nEffectId, bool bShowLoading)
    {
        if (bShowLoading)
            LoadingControl.ShowLoading(true);

        CTuanhuiEffectInfo effectInfo = StaticData.EffectInfoMgr.GetTuanhuiEffectInfoById((ushort)nEffectId);
        if (effectInfo != null)
        {
            effectBase.EffectName = effectInfo.m_name;
            // The inner enumerator is advanced by hand, yielding one frame per step, so the whole
            // load runs inside this coroutine.
            IEnumerator itor = _LoadEffectAsync(effectBase);
            while (itor.MoveNext())
                yield return null;
        }

        if (bShowLoading)
            LoadingControl.ShowLoading(false);
    }
    private IEnumerator _LoadEffectAsync(EffectBase effectBase)
    {
        // With no effect name, nothing is loaded or created.
        if (!string.IsNullOrEmpty(effectBase.EffectName))
        {
            IEnumerator itor = EffectLoader.LoadEffectAsync(effectBase.EffectName);
            while (itor.MoveNext())
                yield return null;

            GameObject effectAsset = EffectLoader.GetEffectSource(effectBase.EffectName);
            if (effectAsset != null)
            {
                // effectBase is cast to EffectElemTuanhui to read its target transform and
                // position. The instance is parented to the logo's parent, placed at Pos, given
                // unit scale and moved to the UI layer.
                effectBase.EffectMain = Instantiate(effectAsset) as GameObject;
                effectBase.EffectMain.transform.parent = ((EffectElemTuanhui)effectBase).tf.parent;
                effectBase.EffectMain.transform.position = ((EffectElemTuanhui)effectBase).Pos;

                Vector3 scale = Vector3.one;
                effectBase.EffectMain.transform.localScale = scale;
                GlobalFunc.SetLayer(effectBase.EffectMain, GameLayer.UI, true, GameLayer.NONE);
            }
        }
    }
    public void UnloadEffectSync(EffectBase effectBase)
    {
        if (effectBase != null)
        {
            // Destroy and release happen only when the element has a name and a live instance. The
            // instance field is cleared before Destroy.
            if (!string.IsNullOrEmpty(effectBase.EffectName))
            {
                GameObject effectMain = effectBase.EffectMain;
                if (effectMain != null)
                {
                    effectBase.EffectMain = null;
                    Destroy(effectMain);

                    EffectLoader.ReleaseEffect(effectBase.EffectName);//通知资源管理器required-1
                }
            }

            // This clears only the local parameter, so the caller's field still refers to the
            // element.
            effectBase = null;
        }
    }
}

/*
 * Shows one entry of the activity center list. It sets the entry's icon sprite, and for
 * first-charge and invitation-code activities it shows a claim marker when a reward can be taken.
 */
using UnityEngine;

public class ActivityItem : MonoBehaviour {

    [SerializeField] private UISprite m_PicIcon;
    [SerializeField] private UISprite m_GetIcon;
    [SerializeField] private UICheckboxExtern m_Checkbox;
    [SerializeField] private UIButtonMessage m_Button;
    [SerializeField] private UIDragPanelContents m_DragContent;
    public AllActivityInfo m_ActInfo;

    public UIButtonMessage AnnounceButton {
        get {
            return m_Button;
        }
    }

    public UICheckboxExtern AnnounceRadio {
        get {
            return m_Checkbox;
        }
    }

    public void SetActItem(AllActivityInfo info) {
        m_PicIcon.spriteName = info.m_PictureName;
        //设置可领取标识
        if (info.m_ActivityType == (byte)ActivityTypeClient.FirstCharge) {
            m_GetIcon.spriteName = "huodong_lingqu";
            bool showGet = false;
            foreach (ChargeRewardInfo itor in AllActivityData.m_ChargeRewardInfo.m_ListRewardInfo) {
                // The marker shows if any tier is reached and not yet claimed; for example, a
                // total of 500 with tier 100 claimed and tier 300 unclaimed shows it.
                if (AllActivityData.m_ChargeRewardInfo.m_nChargeGrandTotal >= itor.m_nTarget && !itor.m_bAlreadyGet) {
                    showGet = true;
                    break;
                }
            }
            m_GetIcon.gameObject.SetActive(showGet);
        } else if (info.m_ActivityType == (byte)ActivityTypeClient.BindInvitationCode) {
            m_GetIcon.spriteName = "huodong_duihuan";
            bool showGet = false;
            // Only the first reward entry's target is compared; an empty reward list would throw
            // here.
            if (AllActivityData.m_ItemRewardInfo.m_CoinCount >= AllActivityData.m_ItemRewardInfo.m_ListRewardInfo[0].m_nTarget) {
                showGet = true;
            }
            m_GetIcon.gameObject.SetActive(showGet);
        }
        m_ActInfo = info;
    }
}

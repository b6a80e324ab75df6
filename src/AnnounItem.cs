/*
 * One row in the announcement list: it shows the title and a hot marker for its CAnnounceInfo and,
 * when clicked, sends that info through SendMessage("ShowAnnounce") to a receiver object.
 */
using UnityEngine;

public class AnnounItem : MonoBehaviour
{
    [SerializeField]
    private UILabel m_Title;
    [SerializeField]
    private UISprite m_HotIcon;
    [SerializeField]
    private UIButtonMessage m_AnnounceButton;
    [SerializeField]
    private UICheckboxExtern m_AnnounceRadio;
    

    private CAnnounceInfo m_AnnounceInfo;

    public UIButtonMessage AnnounceButton
    {
        get
        {
            return m_AnnounceButton;
        }
    }

    public UICheckboxExtern AnnounceRadio
    {
        get
        {
            return m_AnnounceRadio;
        }
    }
	
	public void SetItemInfo(CAnnounceInfo pInfo)
    {
        // A null argument is ignored, leaving the previous title, hot icon and stored info in
        // place.
        if (pInfo != null)
        {
            m_AnnounceInfo = pInfo;
            m_Title.text = pInfo.m_strAnnounceTitle;
            if (pInfo.m_bIsHot)
            {
                m_HotIcon.gameObject.SetActive(true);
            }
            else
            {
                m_HotIcon.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Set by AnnounItemListInit when the row is created; with no receiver a click does nothing.
    /// </summary>
    public GameObject m_ControlReciv;
    public void OnItemClick(GameObject go)
    {
        if (m_ControlReciv != null)
        {
            // DontRequireReceiver means no error is raised if the receiver has no ShowAnnounce
            // method.
            m_ControlReciv.SendMessage("ShowAnnounce", m_AnnounceInfo, SendMessageOptions.DontRequireReceiver);
        }
    }
}

/*
 * Holds the horn type chosen for sending and shows that type's icon on the choose button. The
 * button is visible only for the World channel or the big-horn send channel. Init reads the type
 * from the stored chat parameters and falls back to type 1. Items in the type list call
 * SetCurrentType when one of them is checked.
 */
using UnityEngine;

public class ChatUI_HornTypeCtrl : MonoBehaviour {
 
    [SerializeField]
    private UIImageButton m_ChooseHornBtn;
    [SerializeField]
    private UISprite m_HornIcon;
    [SerializeField]
    private ChatUI_HornTypeList m_HornTypeList;

    /// <summary>
    /// Type 1 is the default whenever no stored nonzero type exists.
    /// </summary>
    private byte m_CurrentType = 1;
    public byte CurrentType
    {
        get { return m_CurrentType; }
    }

    public void SetCurrentType(byte type)
    {
        m_CurrentType = type;
        InitHornBtn();
    }

    public void Init(ChatChannel channel)
    {
        m_HornTypeList.gameObject.SetActive(false);

        if (channel == ChatChannel.World)
        {
            SetHornChooseUI(true);
        }
        else
        {
            SetHornChooseUI(false);
        }

        // A stored type of 0 counts as unset.
        if (ChatData.m_CurrentChatParam != null && ChatData.m_CurrentChatParam.m_HornType != 0)
        {
            m_CurrentType = ChatData.m_CurrentChatParam.m_HornType;
        }
        else
        {
            m_CurrentType = 1;
        }

        InitHornBtn();
    }

    private void InitHornBtn()
    {
        // An unknown type leaves the icon unchanged.
        ChatHornInfo info = StaticData.EffectInfoMgr.GetChatHornInfoByType(m_CurrentType);

        if (info != null)
        {
            m_HornIcon.spriteName = info.m_HornBtnIcon;
            m_HornIcon.transform.localScale = GlobalFunc.SpriteScale(m_HornIcon.atlas, info.m_HornBtnIcon);
        }
    }

    public void SetHornChooseUI(bool bighorn)
    {
        if (bighorn)
        {
            m_ChooseHornBtn.gameObject.SetActive(true);
        }
        else
        {
            m_ChooseHornBtn.gameObject.SetActive(false);
        }
    }

    void OnSendBigHornChannel()
    {
        SetHornChooseUI(true);
    }

    void OnSendSmallHornChannel()
    {
        SetHornChooseUI(false);
    }

    void OnSendCurrentChannel()
    {
        SetHornChooseUI(false);
    }

    void OnSendDanceChannel()
    {
        SetHornChooseUI(false);
    }

    /*
     * set the bighorn type;
     */
    void OnClickHornTypeBtn()
    {
        // The list is shown and then filled with every horn type.
        m_HornTypeList.gameObject.SetActive(true);
        m_HornTypeList.InitTypeList();
    }

    void OnClickCloseHornType()
    {
        m_HornTypeList.gameObject.SetActive(false);
    }

    /// <summary>
    /// Confirming only hides the list; the choice was already applied when an item was checked.
    /// </summary>
    void OnClickConfirmHornType()
    {
        m_HornTypeList.gameObject.SetActive(false);
    }
}

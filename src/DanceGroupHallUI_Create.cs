/*
 * Drives the form for founding a new group. InitCreate clears the name and intro inputs, resets
 * the chosen logo to 1 and refills the logo grid. A count label follows the intro text while that
 * field has focus. Logo cells report clicks through OnChooseLogo, which sets m_LogoId; the create
 * request reads it, and each logo cell reads it to decide its check state. The create button warns
 * about an empty name, sends the request through the control when the player holds the required
 * card item, and otherwise offers to buy that item.
 */
using UnityEngine;
using System.Collections.Generic;

public class DanceGroupHallUI_Create : MonoBehaviour {
	[SerializeField]private DanceGroupHallUI_Control m_Control;
    [SerializeField]private DanceGroupHallUI_LogoList m_LogoList;
    [SerializeField]private UIInput m_DanceGroupName;
    [SerializeField]private UIInput m_DanceGroupIntro;
    [SerializeField]private UILabel m_WordCount;
    public  ushort m_LogoId;
    /// <summary>
    /// Item type id that both the inventory check and the buy prompt use.
    /// </summary>
    private ushort m_nDanceGroupCard = 31010; 
    public void InitCreate()
    {
        m_DanceGroupName.text = string.Empty;
        m_DanceGroupIntro.text = string.Empty;

        // The intro's character count is halved with integer division against a fixed limit of
        // 100, so 37 counted characters show as "18/100".
        m_WordCount.text = (m_DanceGroupIntro.curCharCount/2).ToString() + "/" + 100.ToString();
        m_LogoId = 1;
        m_LogoList.InitLogoList();
    }
    public void CloseCreateUI()
    {
        gameObject.SetActive(false);
    }

    public void OnChooseLogo(GameObject go)
    {
        if (go != null)
        {
            DanceGroupHallUI_LogoItem logoItem = go.GetComponent<DanceGroupHallUI_LogoItem>();
            if (logoItem != null)
            {
                m_LogoId = logoItem.m_LogoId;
            }
        }
    }
    void Update()
    {
        // The label is recounted only while the intro field is selected.
        if(m_DanceGroupIntro.selected)
        {
            m_WordCount.text = (m_DanceGroupIntro.curCharCount/2).ToString() + "/" + 100.ToString();
        }
    }
    void OnClickCreateBtn()
    {
        if (string.IsNullOrEmpty(m_DanceGroupName.text))
        {
            string strContent = SystemTips.GetTipsContent("DanceGroup_CreateNoName");
            TipsBoxControl.ShowOKTipsBox(strContent,null);
            return;
        }
        // When the card is present, the request goes out with no further checks on the intro text.
        if (ItemExistChecking(m_nDanceGroupCard))
        {
            m_Control.RequestCreateDanceGroup(m_DanceGroupName.text, m_DanceGroupIntro.text, m_LogoId);
            return;
        }

        // The card id is boxed as object here and unboxed as ushort in OnGotoMallCart, so the
        // boxed type must stay ushort or the unboxing cast throws.
        TipsBoxControl.ShowYesNoTipsBox(SystemTips.GetTipsContent("DanceGroup_CreateNoItem"), SystemTips.GetTipsContent("All_Buy"),
            OnGotoMallCart, (object)m_nDanceGroupCard,null,null);
    }
    private bool ItemExistChecking(ushort id)
	{
		bool bExist = false;
        // If the player has no item container, the check returns false and the buy prompt is
        // shown.
        PlayerItem playerItem = NewPlayer.MainPlayer.RoleItem;
		if ( playerItem != null)
		{
			CItemBase pItem =  playerItem.GetItemByType(id);
			if ( pItem!= null)
			{
				bExist = true; 
			}
		}		
		return bExist;
    }
    private void OnGotoMallCart(object idObj)
    {
        ushort nId = (ushort)idObj;
        // The cart type goes to int and back again without any change to its value.
        int cartTypeValue = (int)CartControl.CartType.UnitCart;
        List<ushort> listItemList = new List<ushort>();
        listItemList.Add(nId);
        CartControl.CallMallCart((CartControl.CartType)cartTypeValue,listItemList);
    }
    void OnClickCloseBtn()
    {
        CloseCreateUI();
    } 	
}

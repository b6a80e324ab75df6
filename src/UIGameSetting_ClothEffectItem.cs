/*
 * Settings button for one cloth effect level. SetItemInfo must be called first. A click sends
 * OnClick to the FSM and asks the settings control to refresh for this level.
 */
using UnityEngine;
using HutongGames.PlayMaker;

public class UIGameSetting_ClothEffectItem : MonoBehaviour {
    [SerializeField]
    private UILabel m_lblItemText;
    private int m_nLevel;
    private UIGameSetting_Control m_UIGS_Control;
    private PlayMakerFSM  m_FSM;
    public UILabel LabelItem
    {
        get { return m_lblItemText; }
    }

    public void SetItemInfo(int level, string nItemName, UIGameSetting_Control uiGS_Control , PlayMakerFSM fsm)
	{
        m_nLevel = level;
		m_lblItemText.text = nItemName;
        m_UIGS_Control = uiGS_Control;
        m_FSM = fsm;
	}

    private void OnClickChangeEffect()
    { 
        m_FSM.SendEvent("OnClick");
        m_UIGS_Control.RefreshClothEffectItem(m_nLevel);

    }
}

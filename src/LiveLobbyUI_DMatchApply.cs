/*
 * Updates the mode display for a chosen room mode. The label and the input hint come from tip keys
 * built from the mode's enum name, and the mode popup is closed. Other shows the free-text panel;
 * every other mode shows the per-person panel.
 */
using UnityEngine;

public class LiveLobbyUI_DMatchApply : MonoBehaviour
{
    [SerializeField]
    private UILabel m_ModeLabel;
    [SerializeField]
    private PlayMakerFSM playerMakerFSM;
    [SerializeField]
    private GameObject mPersonPanel;
    [SerializeField]
    private GameObject mOtherPanel;
    [SerializeField]
    private UILabel mInputTips;

    public void ChooseMode(CreateRoomType mode)
    {
        string modeName = SystemTips.GetTipsContent("LiveMode_Name_" + mode.ToString());
        m_ModeLabel.text = modeName;
        CloseModeList();
        if (mode == CreateRoomType.Other)
        {
            mOtherPanel.SetActive(true);
            mPersonPanel.SetActive(false);
        }
        else
        {
            mOtherPanel.SetActive(false);
            mPersonPanel.SetActive(true);
        }
        mInputTips.text = SystemTips.GetTipsContent("LiveMode_InputTip_" + mode.ToString());
    }

    private void CloseModeList()
    {
        playerMakerFSM.Fsm.Event("OnClick");
    }
}

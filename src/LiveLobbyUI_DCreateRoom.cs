/*
 * Builds and sends a create-live-room request for the lobby's current mode. The Other mode sends
 * free text with all player IDs zeroed, while the other modes parse one numeric role ID per input
 * field. Unparsable input, or all-zero IDs in DanceGroup, shows a tip and keeps the panel open;
 * every other path hides the panel and clears its fields.
 */
using UnityEngine;

public class LiveLobbyUI_DCreateRoom : MonoBehaviour
{
    [SerializeField]
    private LiveLobbyUI_Ctrl m_lobbyCtrl;
    [SerializeField]
    private UIInput[] mPersonlInput;
    [SerializeField]
    private UIInput mOtherInput;

    void OnConfirmClick()
    {
        GameMsg_C2S_CreateLiveRoom msg = new GameMsg_C2S_CreateLiveRoom();
        msg.mLiveMode = (byte)m_lobbyCtrl.Mode;
        msg.m_nPhoneOS = (byte)GlobalFunc.GetPhoneOS();
        if (m_lobbyCtrl.Mode == CreateRoomType.Other)
        {
            string strID = mOtherInput.text;
            if (strID != null)
            {
                msg.m_strOtherContent = mOtherInput.text;
                for (int i = 0; i < msg.mPlayerID.Length; ++i )
                {
                    msg.mPlayerID[i] = 0;
                }
                MainLogic.SendMsg(msg);
            }
        }
        else
        {
            // Precondition: msg.mPlayerID needs at least as many slots as there are input fields,
            // because IDs are copied by the same index.
            uint[] mID = new uint[mPersonlInput.Length];
            if (CheckInput(ref mID))
            {
                uint mTotal = 0;
                for (int i = 0; i < mID.Length; ++i)
                {
                    msg.mPlayerID[i] = mID[i];
                    mTotal += mID[i];
                }
                msg.m_strOtherContent = string.Empty;
                if (m_lobbyCtrl != null)
                {
                    // DanceGroup needs a non-zero ID; e.g. fields "" and "" parse to 0 and 0,
                    // total 0, so the request is refused.
                    if (m_lobbyCtrl.Mode == CreateRoomType.DanceGroup && mTotal == 0)
                    {
                        string inputEmpty = SystemTips.GetTipsContent("LiveMode_DanceGroupEmpty");
                        TipsBoxControl.ShowOKTipsBox(inputEmpty, null);
                        return;
                    }
                    MainLogic.SendMsg(msg);
                }
            }
            else
            {
                string content = SystemTips.GetTipsContent("LiveRoom_InputInValidID");
                TipsBoxControl.ShowOKTipsBox(content, null);
                return;
            }
        }
        OnCancelClick();
    }

    /// <summary>
    /// Fills roleId index by index: "" becomes 0 and "123" becomes 123, while text such as "abc"
    /// stops the scan and returns false, leaving earlier entries already written.
    /// </summary>
    private bool CheckInput(ref uint[] roleId)
    {
        for (int i = 0; i < mPersonlInput.Length; ++i)
        {
            string strID = mPersonlInput[i].text;
            int nID = 0;
            if (strID == string.Empty)
            {
                roleId[i] = 0;
            }
            else if(int.TryParse(strID, out nID))
            {
                roleId[i] = (uint)nID;
            }
            else
            { 
                return false;
            }
        }
		return true;
    }

    public void ClearAll()
    {
        for (int i = 0; i < mPersonlInput.Length; ++i)
        {
            mPersonlInput[i].text = string.Empty;
        }
        mOtherInput.text = string.Empty;
    }
    private void OnCancelClick()
    {
        this.gameObject.SetActive(false);
        ClearAll();
    }
}

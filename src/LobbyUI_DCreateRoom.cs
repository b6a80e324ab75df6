/*
 * Room-creation dialog: PrepareCreate fills in a default name and an empty password, and
 * confirming sends a create-room request with both texts. While the tutorial guide is at
 * Lobby_ToConfirmRoom, enabling the dialog frames its confirm button with a guide bubble.
 * Confirming at that step advances the guide, marks the room as a guide room and logs a different
 * analytics event.
 */
using UnityEngine;

public class LobbyUI_DCreateRoom : MonoBehaviour {
    [SerializeField] private Camera     m_MyCamera		= null;
    [SerializeField] private UIInput    m_RoomName      = null;
    [SerializeField] private UIInput    m_RoomPwd       = null;
	[SerializeField] private Transform	m_ConfirmRoomTL	= null;
	[SerializeField] private Transform	m_ConfirmRoomBR	= null;

	public string RoomName
	{
		get { return m_RoomName.text; }
	}

	public string RoomPwd
	{
		get { return m_RoomPwd.text; }
	}

    void OnEnable()
    {
		if (MainLogic.ProcGuideStep == ProcGuide.Lobby_ToConfirmRoom)
        {
            Vector3 TL = m_MyCamera.WorldToScreenPoint(m_ConfirmRoomTL.position);
            Vector3 BR = m_MyCamera.WorldToScreenPoint(m_ConfirmRoomBR.position);
            string sString = SystemTips.GetTipsContent("ProcGuide_ToConfirmRoom");
            ProcGuideControl.ShowGuide(TL, BR, BubblePos.TL, sString);
        }
    }

    /// <summary>
    /// Hides the guide whenever any guide step is active, including when the dialog closes through
    /// cancel.
    /// </summary>
    void OnDisable()
    {
		if (MainLogic.ProcGuideStep != ProcGuide.None)
        {
            ProcGuideControl.HideGuide();
        }
    }

    void OnConfirmClick(GameObject obj)
    {
        var CreateType = CreateRoomType.Normal;
        var ActiveApply = "ApplyActiveRoom";
        // The guide advances to Room_ToStartDance before the request is sent, and the room type
        // switches to ProcGuide.
        if (MainLogic.ProcGuideStep == ProcGuide.Lobby_ToConfirmRoom)
        {
            MainLogic.ProcGuideStep = ProcGuide.Room_ToStartDance;
            MainLogic.ReportProcGuideStep();
            CreateType = CreateRoomType.ProcGuide;
            ActiveApply = "ApplyGuideRoom";
        }

        MainLogic.SendMsg(new GameMsg_C2S_CreateRoom()
        {
            m_strRoomName	= m_RoomName.text,
            m_strRoomPwd	= m_RoomPwd.text,
            m_nRoomType      = (byte)CreateType,
            m_nPhoneOS      = (byte)GlobalFunc.GetPhoneOS(),
        });

		MobclickAgent.onEvent(ActiveApply);
    }

    void OnCancelClick(GameObject obj)
    {
        gameObject.SetActive(false);
    }
	
	public void PrepareCreate()
	{
		m_RoomName.text = SystemTips.GetTipsContent("CreateRoom_DefaultName");
		m_RoomPwd.text = string.Empty;
	}
}

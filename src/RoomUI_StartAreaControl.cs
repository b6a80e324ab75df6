/*
 * Chooses which start-area buttons the local player sees and routes their clicks to
 * RoomUI_Control. The host sees start and invite. A non-host dancer sees ready or cancel depending
 * on state, plus watch. Any other non-host sees join and the watching mark. Every SetStartArea
 * branch sets all seven objects, so calling it again after a role or state change fully replaces
 * the previous layout.
 */
using UnityEngine;

public class RoomUI_StartAreaControl : MonoBehaviour
{
	[SerializeField]
	private RoomUI_Control m_Control;

	[SerializeField]
	private UIImageButton m_StartBtn;

	[SerializeField]
	private UIImageButton m_ReadyBtn;

	[SerializeField]
	private UIImageButton m_CancleBtn;

	[SerializeField]
	private UIImageButton m_InviteBtn;

	[SerializeField]
	private UIImageButton m_WatchBtn;

	[SerializeField]
	private UIImageButton m_JoinBtn;

	[SerializeField]
	private UISprite m_Watching;

	public void SetStartArea(bool ishost, RoleRoomType playerType, RoleRoomState playerState)
	{
		if (ishost)
		{
			this.m_StartBtn.gameObject.SetActive(true);
			this.m_ReadyBtn.gameObject.SetActive(false);
			this.m_CancleBtn.gameObject.SetActive(false);
			this.m_InviteBtn.gameObject.SetActive(true);
			this.m_WatchBtn.gameObject.SetActive(false);
			this.m_JoinBtn.gameObject.SetActive(false);
			this.m_Watching.gameObject.SetActive(false);
		}
		else
		{
			this.m_StartBtn.gameObject.SetActive(false);
			this.m_InviteBtn.gameObject.SetActive(false);
			if (playerType == RoleRoomType.Dancer)
			{
				if (playerState == RoleRoomState.Ready)
				{
					this.m_ReadyBtn.gameObject.SetActive(false);
					this.m_CancleBtn.gameObject.SetActive(true);
				}
				else
				{
					this.m_ReadyBtn.gameObject.SetActive(true);
					this.m_CancleBtn.gameObject.SetActive(false);
				}
				this.m_WatchBtn.gameObject.SetActive(true);
				this.m_JoinBtn.gameObject.SetActive(false);
				this.m_Watching.gameObject.SetActive(false);
			}
			else
			{
				this.m_ReadyBtn.gameObject.SetActive(false);
				this.m_CancleBtn.gameObject.SetActive(false);
				this.m_WatchBtn.gameObject.SetActive(false);
				this.m_JoinBtn.gameObject.SetActive(true);
				this.m_Watching.gameObject.SetActive(true);
			}
		}
	}

	private void OnClickStartBtn()
	{
		// If the guide is waiting on this button, the step is set to Finish before reporting, so
		// the report carries Finish, and only then cleared to None. The start request is sent
		// either way.
		if (MainLogic.ProcGuideStep == ProcGuide.Room_ToStartDance)
		{
			MainLogic.ProcGuideStep = ProcGuide.Finish;
			MainLogic.ReportProcGuideStep();
			MainLogic.ProcGuideStep = ProcGuide.None;
			ProcGuideControl.HideGuide();
		}
		this.m_Control.RequestStartRoom();
	}

	private void OnClickReadyBtn()
	{
		// true asks to become ready; the cancel button sends false.
		this.m_Control.RequestChangeState(true);
	}

	private void OnClickCancleBtn()
	{
		this.m_Control.RequestChangeState(false);
	}

	private void OnClickInviteBtn()
	{
		this.m_Control.RequestGetInviteList();
	}

	private void OnClickWatchBtn()
	{
		this.m_Control.RequestBeAudience();
	}

	private void OnClickJoinBtn()
	{
		this.m_Control.RequestBeDancer();
	}
}

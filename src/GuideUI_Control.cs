using UnityEngine;

/// <summary>
/// The teaching of a dance mode, opened by UIMgr.LoadGuide with the mode as its data (UI_Guide,
/// and UI_GuideRhythm for the rhythm mode). In the tradition guide the guide NPC shows the dance
/// first. The player's finish ends it: a first guide is reported to the server and goes on to the
/// world on the answer; a guide opened again from the review list returns to the world.
/// </summary>
public class GuideUI_Control : UIWnd
{
	private bool m_bReported = false;

	public override void OnShowWnd(WndData wndData)
	{
		m_bReported = false;
		if (MainGame.NpcPlayer != null && (SongMode)wndData.ExData == SongMode.Tradition)
		{
			// The guide NPC shows the dance to this window.
			MainGame.NpcPlayer.gameObject.SendMessage("OnShowDance", gameObject, SendMessageOptions.DontRequireReceiver);
		}
		base.OnShowWnd(wndData);
	}

	void Start()
	{
		NetObserver.AddNetMsgProcessor(GameMsgType.OP_Ans_UploadTeachGuideProceSucc, OnCompleteTeachGuideSuc);
	}

	private void OnClickFinish()
	{
		if (NewPlayer.MainPlayer.RoleAttr.CompleteTeachGuide)
		{
			BackToWorld();
		}
		else if (!m_bReported)
		{
			m_bReported = true;
			MainLogic.SendMsg(new GameMsg_C2S_CompleteTeachGuide());
			MsgWaitControl.StartWaiting(GameMsgType.OP_Ans_UploadTeachGuideProceSucc);
		}
	}

	private void OnCompleteTeachGuideSuc(GameMsgBase msg)
	{
		if (m_bReported)
		{
			BackToWorld();
		}
	}

	private void BackToWorld()
	{
		MainLogic.DestroyGuideNpc();
		MainGame.maingame.StartCoroutine(MainLogic.BackToWorld(UIFlag.UI_World, new BackToWorldData()));
	}
}

/*
 * Shows the encounter matchmaking panel. ShowUI resets the view and starts Init, which loads the
 * background and a waiting picture chosen by the player's gender, then sends the match request. On
 * success OnMatchSuc swaps in the paired picture and, after about a second, switches to the
 * encounter; on failure OnMatchFail offers a rematch button. Textures are released once per
 * showing, and closing cancels the match only if the request was sent.
 */
using System.Collections;
using UnityEngine;

public class UI_EncounterMatch_Ctrl : MonoBehaviour
{
	[SerializeField] private UITexture m_TextureBg = null;
	[SerializeField] private UITexture m_TextureState = null;
	[SerializeField] private UILabel m_LabetTips = null;
	[SerializeField] private GameObject m_RematchBtn = null;

	private bool m_bHasReleaseTex = false;
	/// <summary>
	/// Becomes true only just before the request is sent, so closing while textures are still
	/// loading sends no cancel.
	/// </summary>
	private bool m_bHasSendMsg = false;
	private string m_strBgTexture = "xiehou_1";
	private string m_strCurState = string.Empty;

	void Start()
	{
		m_LabetTips.text = SystemTips.GetTipsContent("Encounter_MatchTips");
	}

	public void ShowUI()
	{
		m_bHasReleaseTex = false;
		gameObject.SetActive(true);

		m_RematchBtn.SetActive(false);
		m_LabetTips.gameObject.SetActive(true);
		m_TextureBg.gameObject.SetActive(false);
		m_TextureState.gameObject.SetActive(false);
		StartCoroutine(Init());
	}

	private IEnumerator Init()
	{
		m_bHasSendMsg = false;
		IEnumerator itor = UIWndLoader.LoadTexture(m_strBgTexture);
		// The loader enumerator is stepped by hand, one step per frame, until it finishes and the
		// texture can be fetched.
		while (itor.MoveNext())
		{
			yield return null;
		}

		Texture tex = UIWndLoader.GetTexture(m_strBgTexture);
		if (tex != null)
		{
			m_TextureBg.mainTexture = tex;
			m_TextureBg.gameObject.SetActive(true);
		}

		itor = SwitchState(false);
		while (itor.MoveNext())
		{
			yield return null;
		}

		m_bHasSendMsg = true;
		OnSendMatchMsg();
	}

	private void OnSendMatchMsg()
	{
		GameMsg_C2S_RequestEncounterMatch msg = new GameMsg_C2S_RequestEncounterMatch();
		MainLogic.SendMsg(msg);
	}

	private void OnClickRematchBtn()
	{
		m_RematchBtn.SetActive(false);
		m_LabetTips.gameObject.SetActive(true);

		OnSendMatchMsg();
	}

	private IEnumerator SwitchState(bool hasMatch)
	{
		string oldState = m_strCurState;
		m_strCurState = GetState(hasMatch, NewPlayer.MainPlayer.RoleAttr.IsBoy);

		IEnumerator itor = UIWndLoader.LoadTexture(m_strCurState);
		while (itor.MoveNext())
		{
			yield return null;
		}

		Texture tex = UIWndLoader.GetTexture(m_strCurState);
		if (tex != null)
		{
			m_TextureState.mainTexture = tex;
			m_TextureState.MakePixelPerfect();
			m_TextureState.gameObject.SetActive(true);
		}

		// The old picture is released only after the new one has been assigned.
		if (oldState != string.Empty)
		{
			UIWndLoader.ReleaseTexture(oldState);
		}
	}

	private void OnCloseClickEvent()
	{
		HideUI();
		if (m_bHasSendMsg)
		{
			GameMsg_C2S_CancelEncounterMatch msg = new GameMsg_C2S_CancelEncounterMatch();
			MainLogic.SendMsg(msg);
		}
	}

	public void OnMatchSuc()
	{
		m_LabetTips.gameObject.SetActive(false);
		// Runs on the main game object, so deactivating this panel, which stops its own
		// coroutines, does not cut the sequence short.
		MainGame.maingame.StartCoroutine(MatchSuc());
	}

	public void OnMatchFail()
	{
		m_RematchBtn.SetActive(true);
		m_LabetTips.gameObject.SetActive(false);
	}

	private IEnumerator MatchSuc()
	{
		IEnumerator itor =  SwitchState(true);
		while (itor.MoveNext())
		{
			yield return null;
		}

		// Counts frame time down from one second before switching scenes.
		float waitTime = 1f;
		while (waitTime > 0f)
		{
			waitTime -= Time.deltaTime;
			yield return null;
		}

		MainGame.maingame.StartCoroutine(MainLogic.SwitchToEncounter());
	}

	public void HideUI()
	{
		gameObject.SetActive(false);
		ReleaseTexture();
		StopCoroutine("SwitchState");
	}

	void OnDestroy()
	{
		ReleaseTexture();
	}

	private void ReleaseTexture()
	{
		// The flag makes a second release, such as HideUI followed by OnDestroy, do nothing;
		// ShowUI clears it.
		if (!m_bHasReleaseTex)
		{
			m_TextureBg.mainTexture = null;
			m_TextureState.mainTexture = null;

			UIWndLoader.ReleaseTexture(m_strBgTexture);
			if (m_strCurState != null)
			{
				UIWndLoader.ReleaseTexture(m_strCurState);
				m_strCurState = string.Empty;
			}

			m_bHasReleaseTex = true;
		}
	}

	private string GetState(bool hasMatch, bool isBoy)
	{
		if (hasMatch)
		{
			return "xiehou_nannv";
		}
		else
		{
			if (isBoy)
			{
				return "xiehou_nan";
			}
			else
			{
				return "xiehou_nv";
			}
		}
	}
}

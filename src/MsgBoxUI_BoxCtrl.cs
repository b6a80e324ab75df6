/*
 * Keeps one message-box button alive across scene loads and lets other code move its panel and
 * switch its notice animation through static calls. Awake stores the instance in a static field
 * that the static wrappers read. When no instance is stored, the wrappers log a warning and do
 * nothing, and OnDestroy clears the field. Start applies the shake status from MsgBoxData once,
 * and a click opens the message-box window.
 */
using UnityEngine;

public class MsgBoxUI_BoxCtrl : MonoBehaviour
{
	[SerializeField] private Transform m_BoxPanel;
	[SerializeField] private TweenAlpha m_BoxNotice;
	[SerializeField] private TweenAlpha m_BoxWordNotice;
	private static MsgBoxUI_BoxCtrl s_MsgBox;

	private void Awake()
	{
		// Each new instance replaces the stored reference, so the static calls reach the most
		// recently awakened one.
		s_MsgBox = this;
		DontDestroyOnLoad(gameObject);
		GlobalFunc.SetFont(gameObject);
	}

	private void Start()
	{
		NoticeBox(MsgBoxData.GetMsgBoxShakeStatus());
	}

	private void OnDestroy()
	{
		s_MsgBox = null;
	}

	public static void AttachMsgBox(Transform trans)
	{
		if (s_MsgBox != null)
		{
			s_MsgBox.AttachBox(trans);
		}
		else
		{
			Debug.LogWarning("Attach msg box failed.MsgBox has not be inited.");
		}
	}

	public static void DettachMsgBox()
	{
		if (s_MsgBox != null)
		{
			s_MsgBox.DettachBox();
		}
		else
		{
			Debug.LogWarning("Dettach msg box failed.MsgBox has not be inited.");
		}
	}

	public static void NoticeMsgBox(bool hasNotice)
	{
		if (s_MsgBox != null)
		{
			s_MsgBox.NoticeBox(hasNotice);
		}
		else
		{
			Debug.LogWarning("Notice msg box failed.MsgBox has not be inited.");
		}
	}

	private void OnClickEvent()
	{
		UIMgr.ShowUISync(UIFlag.UI_MsgBox, null);
	}

	private void AttachBox(Transform trans)
	{
		m_BoxPanel.parent = trans;
		// The panel gets local z of -1 under its new parent, while DettachBox puts it back at the
		// local origin of this object.
		m_BoxPanel.localPosition = -Vector3.forward;
	}

	private void DettachBox()
	{
		m_BoxPanel.parent = this.transform;
		m_BoxPanel.localPosition = Vector3.zero;
	}

	private void NoticeBox(bool hasNotice)
	{
		// Turning the notice off resets both alphas to 1 so a stopped tween does not leave them
		// part-faded. Only m_BoxNotice's object is hidden; m_BoxWordNotice stays active with its
		// tween disabled.
		if (!hasNotice)
		{
			m_BoxNotice.alpha = 1.0f;
			m_BoxWordNotice.alpha = 1.0f;
		}
		m_BoxNotice.enabled = hasNotice;
		m_BoxNotice.gameObject.SetActive(hasNotice);
		m_BoxWordNotice.enabled = hasNotice;
	}
}

using UnityEngine;

/// <summary>
/// The one tips box of the start scene: shows a text with an OK button or with Yes and No buttons,
/// and calls the given callback when a button is pressed. A new tip replaces the one on screen.
/// The last shown text is kept even when no box exists.
/// </summary>
public class TipsBoxControl : MonoBehaviour
{
	public delegate void CallBKNoData();
	public delegate void CallBKWithData(object data);

	[SerializeField] private UILabel m_Content;
	[SerializeField] private GameObject m_OKBtn;
	[SerializeField] private GameObject m_YesBtn;
	[SerializeField] private GameObject m_NoBtn;
	[SerializeField] private UILabel m_YesLabel;

	private static TipsBoxControl s_TipsBox = null;
	private static string s_LastTips = string.Empty;

	private string m_strDefaultYes = string.Empty;
	private CallBKNoData m_YesCB = null;
	private CallBKNoData m_NoCB = null;
	private CallBKWithData m_YesDataCB = null;
	private CallBKWithData m_NoDataCB = null;
	private object m_YesData = null;
	private object m_NoData = null;

	public static string LastTips
	{
		get { return s_LastTips; }
	}

	void Awake()
	{
		s_TipsBox = this;
		m_strDefaultYes = m_YesLabel.text;
		gameObject.SetActive(false);
	}

	void OnDestroy()
	{
		s_TipsBox = null;
	}

	public static void ShowOKTipsBox(string content, CallBKNoData okCB = null)
	{
		Show(content, true, null, okCB, null, null, null, null, null);
	}

	public static void ShowYesNoTipsBox(string content, CallBKNoData yesCB, CallBKNoData noCB = null)
	{
		Show(content, false, null, yesCB, noCB, null, null, null, null);
	}

	public static void ShowYesNoTipsBox(string content, string yesText, CallBKNoData yesCB, CallBKNoData noCB = null)
	{
		Show(content, false, yesText, yesCB, noCB, null, null, null, null);
	}

	public static void ShowYesNoTipsBox(string content, CallBKWithData yesCB, object yesData, CallBKWithData noCB = null, object noData = null)
	{
		Show(content, false, null, null, null, yesCB, yesData, noCB, noData);
	}

	public static void ShowYesNoTipsBox(string content, string yesText, CallBKWithData yesCB, object yesData = null, CallBKWithData noCB = null, object noData = null)
	{
		Show(content, false, yesText, null, null, yesCB, yesData, noCB, noData);
	}

	private static void Show(string content, bool onlyOK, string yesText, CallBKNoData yesCB, CallBKNoData noCB,
		CallBKWithData yesDataCB, object yesData, CallBKWithData noDataCB, object noData)
	{
		s_LastTips = content;
		TipsBoxControl box = s_TipsBox;
		if (box == null)
		{
			Debug.LogWarning("TipsBox: " + content);
			return;
		}

		box.m_YesCB = yesCB;
		box.m_NoCB = noCB;
		box.m_YesDataCB = yesDataCB;
		box.m_YesData = yesData;
		box.m_NoDataCB = noDataCB;
		box.m_NoData = noData;

		box.m_Content.text = content;
		box.m_YesLabel.text = string.IsNullOrEmpty(yesText) ? box.m_strDefaultYes : yesText;
		box.m_OKBtn.SetActive(onlyOK);
		box.m_YesBtn.SetActive(!onlyOK);
		box.m_NoBtn.SetActive(!onlyOK);
		box.gameObject.SetActive(true);
	}

	// The OK button and the Yes button both answer yes.
	private void OnClickOK()
	{
		OnClickYes();
	}

	private void OnClickYes()
	{
		// The callbacks are taken before the box closes, since a callback may show the next tip.
		CallBKNoData yesCB = m_YesCB;
		CallBKWithData yesDataCB = m_YesDataCB;
		object yesData = m_YesData;
		Close();

		if (yesCB != null)
		{
			yesCB();
		}
		if (yesDataCB != null)
		{
			yesDataCB(yesData);
		}
	}

	private void OnClickNo()
	{
		CallBKNoData noCB = m_NoCB;
		CallBKWithData noDataCB = m_NoDataCB;
		object noData = m_NoData;
		Close();

		if (noCB != null)
		{
			noCB();
		}
		if (noDataCB != null)
		{
			noDataCB(noData);
		}
	}

	private void Close()
	{
		m_YesCB = null;
		m_NoCB = null;
		m_YesDataCB = null;
		m_NoDataCB = null;
		m_YesData = null;
		m_NoData = null;
		gameObject.SetActive(false);
	}
}

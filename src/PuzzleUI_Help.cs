/*
 * Shows puzzle help in a scrollable panel: SetHelp fills the title and body and resets the scroll,
 * and the close button hides it.
 */
using UnityEngine;

public class PuzzleUI_Help : MonoBehaviour
{
	[SerializeField]
	private UILabel m_HelpTitle;
	[SerializeField]
	private UILabel m_HelpContent;
	[SerializeField]
	private UIDraggablePanel m_Panel;

	public void SetHelp(string title,string content)
	{
		m_HelpTitle.text = title;
		m_HelpContent.text = content;
		m_Panel.ResetPosition();
	}

	private void OnClickCloseHelp()
	{
		this.gameObject.SetActive(false);
	}
}

/*
 * Help popup: SetHelp fills the title and content and resets the scroll panel to its start
 * position for each new text; closing only deactivates the object.
 */
using UnityEngine;

public class UIMall_Help : MonoBehaviour
{
	[SerializeField] UILabel m_HelpTitle;
	[SerializeField] UILabel m_HelpContent;
	[SerializeField] UIDraggablePanel m_Panel; 

	public void SetHelp(string title, string content)
	{
		m_HelpTitle.text = title;
		m_HelpContent.text = content;
		m_Panel.ResetPosition();
	}

	void OnClickCloseHelp()
	{
		gameObject.SetActive(false);
	}
}

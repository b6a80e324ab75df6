// Replacement for NGUI's TypewriterEffect: reveals its label's text a character at a time, then
// removes itself.
using UnityEngine;

public class TypewriterEffect : MonoBehaviour
{
	public int charsPerSecond = 40;

	private UILabel m_Label;
	private string m_Text;
	private int m_Offset;
	private float m_NextChar;

	private void Update()
	{
		if (m_Label == null)
		{
			m_Label = GetComponent<UILabel>();
			m_Label.supportEncoding = false;
			m_Label.symbolStyle = UIFont.SymbolStyle.None;
			m_Text = m_Label.text;
		}
		if (m_Offset < m_Text.Length)
		{
			if (m_NextChar <= Time.time)
			{
				charsPerSecond = Mathf.Max(1, charsPerSecond);
				// Sentence ends hold four times as long.
				float delay = 1f / charsPerSecond;
				char c = m_Text[m_Offset];
				if (c == '.' || c == '\n' || c == '!' || c == '?')
				{
					delay *= 4f;
				}
				m_NextChar = Time.time + delay;
				m_Label.text = m_Text.Substring(0, ++m_Offset);
			}
		}
		else
		{
			Destroy(this);
		}
	}
}

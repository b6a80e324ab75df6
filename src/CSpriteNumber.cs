using UnityEngine;

/// <summary>
/// Shows a number with one sprite a digit, the first sprite holding the highest digit. Sprite
/// names are the prefix followed by the digit; sprites left over are hidden.
/// </summary>
public class CSpriteNumber : MonoBehaviour
{
	[SerializeField]
	private UISprite[] m_Digits;
	[SerializeField]
	private string m_SpritePrefix;

	public void SetScore(int score)
	{
		string digits = score.ToString();
		for (int i = 0; i < m_Digits.Length; i++)
		{
			if (i < digits.Length)
			{
				m_Digits[i].spriteName = m_SpritePrefix + digits[i];
				m_Digits[i].gameObject.SetActive(true);
			}
			else
			{
				m_Digits[i].gameObject.SetActive(false);
			}
		}
	}
}

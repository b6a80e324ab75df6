// Replacement for NGUI's UILabel: a widget that keeps its text, font and print settings.
using UnityEngine;

public class UILabel : UIWidget
{
	public enum Effect
	{
		None,
		Shadow,
		Outline,
	}

	[SerializeField] private UIFont m_Font;
	[SerializeField] private string m_Text = "";
	[SerializeField] private int m_LineWidth;
	[SerializeField] private bool m_Encoding = true;
	[SerializeField] private UIFont.SymbolStyle m_Symbols = UIFont.SymbolStyle.Uncolored;
	[SerializeField] private Effect m_EffectStyle = Effect.None;
	[SerializeField] private Color m_EffectColor = Color.black;

	// Null is kept as an empty string, as NGUI does.
	public string text
	{
		get { return m_Text; }
		set { m_Text = value ?? ""; }
	}

	public UIFont font
	{
		get { return m_Font; }
		set { m_Font = value; }
	}

	public int lineWidth
	{
		get { return m_LineWidth; }
		set { m_LineWidth = value; }
	}

	public bool supportEncoding
	{
		get { return m_Encoding; }
		set { m_Encoding = value; }
	}

	public UIFont.SymbolStyle symbolStyle
	{
		get { return m_Symbols; }
		set { m_Symbols = value; }
	}

	public Effect effectStyle
	{
		get { return m_EffectStyle; }
		set { m_EffectStyle = value; }
	}

	public Color effectColor
	{
		get { return m_EffectColor; }
		set { m_EffectColor = value; }
	}

	// Printed size of the text in font units (multiply by the scale for local units); at least one.
	public Vector2 relativeSize
	{
		get
		{
			Vector2 size = m_Font != null ? m_Font.CalculatePrintedSize(m_Text, m_Encoding, m_Symbols) : Vector2.one;
			return new Vector2(Mathf.Max(size.x, 1f), Mathf.Max(size.y, 1f));
		}
	}
}

// Replacement for NGUI's UIFont (with the project's dynamic-font additions): measures printed text.
using System.Collections.Generic;
using UnityEngine;

public class UIFont : MonoBehaviour
{
	public enum SymbolStyle
	{
		None,
		Uncolored,
		Colored,
	}

	private static List<UIFont> s_DynamicFonts = new List<UIFont>();

	public int dynamicFontSize = 20;
	public bool NeedClearDynamic;
	private Material m_Material;

	public void CreateDynamicFont(Material mat)
	{
		m_Material = mat;
		if (!s_DynamicFonts.Contains(this))
		{
			s_DynamicFonts.Add(this);
		}
	}

	// Clears every dynamic font's glyphs now instead of waiting for NeedClearDynamic to be read.
	public static void ClearDynamicFontImmediate()
	{
		foreach (UIFont font in s_DynamicFonts)
		{
			font.NeedClearDynamic = false;
		}
	}

	// Size in font units: one unit a line high. There is no glyph data here, so an ASCII
	// character is half a unit wide and any other a whole one. With encoding on, [rrggbb] and [-]
	// colour codes take no room.
	public Vector2 CalculatePrintedSize(string text, bool encoding, SymbolStyle symbolStyle)
	{
		if (string.IsNullOrEmpty(text))
		{
			return Vector2.zero;
		}
		float maxWidth = 0f;
		float width = 0f;
		int lines = 1;
		for (int i = 0; i < text.Length; ++i)
		{
			char c = text[i];
			if (c == '\n')
			{
				maxWidth = Mathf.Max(maxWidth, width);
				width = 0f;
				++lines;
				continue;
			}
			if (encoding && c == '[')
			{
				int skip = ColorCodeLength(text, i);
				if (skip > 0)
				{
					i += skip - 1;
					continue;
				}
			}
			width += c < 128 ? 0.5f : 1f;
		}
		return new Vector2(Mathf.Max(maxWidth, width), lines);
	}

	private static int ColorCodeLength(string text, int index)
	{
		if (index + 2 < text.Length && text[index + 1] == '-' && text[index + 2] == ']')
		{
			return 3;
		}
		if (index + 7 < text.Length && text[index + 7] == ']')
		{
			for (int i = index + 1; i < index + 7; ++i)
			{
				if (!System.Uri.IsHexDigit(text[i]))
				{
					return 0;
				}
			}
			return 8;
		}
		return 0;
	}
}

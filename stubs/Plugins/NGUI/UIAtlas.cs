// Replacement for NGUI's UIAtlas: a named list of sprites with their rectangles.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	public class Sprite
	{
		public string name = "";
		public Rect outer = new Rect(0f, 0f, 1f, 1f);
		public Rect inner = new Rect(0f, 0f, 1f, 1f);
		public float paddingLeft;
		public float paddingRight;
		public float paddingTop;
		public float paddingBottom;
	}

	public List<Sprite> spriteList = new List<Sprite>();

	// An atlas whose data was never loaded (a placeholder) answers any name with a blank sprite of
	// that name; a loaded atlas answers null for a name it lacks.
	public Sprite GetSprite(string name)
	{
		foreach (Sprite sprite in spriteList)
		{
			if (sprite.name == name)
			{
				return sprite;
			}
		}
		if (spriteList.Count == 0 && !string.IsNullOrEmpty(name))
		{
			Sprite blank = new Sprite();
			blank.name = name;
			return blank;
		}
		return null;
	}
}

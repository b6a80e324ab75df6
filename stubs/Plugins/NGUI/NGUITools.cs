// Replacement for NGUI's NGUITools: adding children, sprites and colliders, finding parents.
using UnityEngine;

public static class NGUITools
{
	// A copy of prefab under parent, at the parent's origin with unit scale.
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab) as GameObject;
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	public static UISprite AddSprite(GameObject go, UIAtlas atlas, string spriteName)
	{
		GameObject child = new GameObject("Sprite");
		child.transform.parent = go.transform;
		child.transform.localPosition = Vector3.zero;
		child.transform.localRotation = Quaternion.identity;
		child.transform.localScale = Vector3.one;
		child.layer = go.layer;
		UISprite sprite = child.AddComponent<UISprite>();
		sprite.atlas = atlas;
		sprite.spriteName = spriteName;
		return sprite;
	}

	// A trigger box around the widgets of go, in go's space.
	public static void AddWidgetCollider(GameObject go)
	{
		if (go == null)
		{
			return;
		}
		BoxCollider box = go.GetComponent<BoxCollider>();
		if (box == null)
		{
			box = go.AddComponent<BoxCollider>();
		}
		Vector3 min;
		Vector3 max;
		if (!CalculateRelativeWidgetBounds(go.transform, out min, out max))
		{
			min = Vector3.zero;
			max = Vector3.zero;
		}
		box.isTrigger = true;
		box.center = (min + max) * 0.5f;
		box.size = new Vector3(max.x - min.x, max.y - min.y, 0f);
	}

	// The first T on go or above it; only components that are there, none is added.
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null)
		{
			return null;
		}
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T[] found = t.gameObject.GetComponents<T>();
			if (found.Length > 0)
			{
				return found[0];
			}
		}
		return null;
	}

	// Rectangle of the active widgets under root, in root's local space. A widget covers one unit
	// square of its own space placed by its pivot (a label its printed size).
	public static bool CalculateRelativeWidgetBounds(Transform root, out Vector3 min, out Vector3 max)
	{
		min = Vector3.zero;
		max = Vector3.zero;
		bool found = false;
		foreach (UIWidget w in root.GetComponentsInChildren<UIWidget>())
		{
			Vector2 size = Vector2.one;
			UILabel label = w as UILabel;
			if (label != null)
			{
				size = label.relativeSize;
			}
			int p = (int)w.pivot;
			float ox = (p % 3) * 0.5f;
			float oy = (p / 3) * 0.5f;
			Vector3 a = root.InverseTransformPoint(w.cachedTransform.TransformPoint(new Vector3(-ox * size.x, (oy - 1f) * size.y, 0f)));
			Vector3 b = root.InverseTransformPoint(w.cachedTransform.TransformPoint(new Vector3((1f - ox) * size.x, oy * size.y, 0f)));
			Vector3 lo = Vector3.Min(a, b);
			Vector3 hi = Vector3.Max(a, b);
			min = found ? Vector3.Min(min, lo) : lo;
			max = found ? Vector3.Max(max, hi) : hi;
			found = true;
		}
		return found;
	}
}

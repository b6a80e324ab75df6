using UnityEngine;

/// <summary>
/// NGUI's checkbox with several check sprites and two ways to set it: CheckedInstantly shows the
/// new state at once, CheckedGradually (and isChecked) fades the sprites. A change of state is sent
/// to functionName on eventReceiver with the new state. Boxes sharing a radioButtonRoot form a
/// group of which one is checked; a click does not uncheck a box of a group.
/// </summary>
public class UICheckboxExtern : MonoBehaviour
{
	public UISprite[] checkSprite;
	public bool startsChecked = true;
	public Transform radioButtonRoot;
	public GameObject eventReceiver;
	public string functionName = "OnActivate";

	private bool m_bChecked = true;
	private bool m_bStarted = false;

	public bool isChecked
	{
		get { return m_bChecked; }
		set { Set(value, false); }
	}

	public bool CheckedInstantly
	{
		set { Set(value, true); }
	}

	public bool CheckedGradually
	{
		set { Set(value, false); }
	}

	void Start()
	{
		m_bChecked = !startsChecked;
		m_bStarted = true;
		Set(startsChecked, true);
	}

	void OnClick()
	{
		if (enabled && (!m_bChecked || ClickUnchecks()))
		{
			Set(!m_bChecked, false);
		}
	}

	protected virtual bool ClickUnchecks()
	{
		return radioButtonRoot == null;
	}

	/// <summary>
	/// Makes room in the group for this box to be checked; false keeps it unchecked.
	/// </summary>
	protected virtual bool CheckInGroup()
	{
		foreach (UICheckboxExtern box in radioButtonRoot.GetComponentsInChildren<UICheckboxExtern>(true))
		{
			if (box != this && box.radioButtonRoot == radioButtonRoot)
			{
				box.Set(false, false);
			}
		}
		return true;
	}

	private void Set(bool state, bool instantly)
	{
		// Before Start the state only becomes the starting state.
		if (!m_bStarted)
		{
			m_bChecked = state;
			startsChecked = state;
			ShowState(true);
			return;
		}

		if (m_bChecked == state || (state && radioButtonRoot != null && !CheckInGroup()))
		{
			return;
		}

		m_bChecked = state;
		ShowState(instantly);
		Notify();
	}

	protected virtual void Notify()
	{
		if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
		{
			eventReceiver.SendMessage(functionName, m_bChecked, SendMessageOptions.DontRequireReceiver);
		}
	}

	// Fades the check sprites without changing the state (the luck draw's highlight).
	private void TweenCheckSprite(float alpha)
	{
		ShowAlpha(alpha, false);
	}

	private void ShowState(bool instantly)
	{
		ShowAlpha(m_bChecked ? 1f : 0f, instantly);
	}

	private void ShowAlpha(float alpha, bool instantly)
	{
		foreach (UISprite sprite in checkSprite)
		{
			if (sprite == null)
			{
				continue;
			}
			if (instantly)
			{
				sprite.alpha = alpha;
			}
			else
			{
				TweenAlpha.Begin(sprite.gameObject, 0.15f, alpha);
			}
		}
	}
}

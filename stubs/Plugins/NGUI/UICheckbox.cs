// Replacement for NGUI's UICheckbox: a checked state, radio groups under radioButtonRoot, and a
// message (functionName, default OnActivate) to eventReceiver when the state changes.
using UnityEngine;

public class UICheckbox : MonoBehaviour
{
	public bool startsChecked = true;
	public Transform radioButtonRoot;
	public bool optionCanBeNone;
	public GameObject eventReceiver;
	public string functionName = "OnActivate";

	private bool m_Checked = true;
	private bool m_Started;

	// In a radio group a checked box can only be unchecked by checking another one.
	public bool isChecked
	{
		get { return m_Checked; }
		set
		{
			if (radioButtonRoot == null || value || optionCanBeNone || !m_Started)
			{
				Set(value);
			}
		}
	}

	private void Start()
	{
		if (eventReceiver == null)
		{
			eventReceiver = gameObject;
		}
		m_Checked = !startsChecked;
		m_Started = true;
		Set(startsChecked);
	}

	private void OnClick()
	{
		if (enabled)
		{
			isChecked = !isChecked;
		}
	}

	private void Set(bool state)
	{
		if (!m_Started)
		{
			m_Checked = state;
			startsChecked = state;
			return;
		}
		if (m_Checked == state)
		{
			return;
		}
		if (radioButtonRoot != null && state)
		{
			foreach (UICheckbox cb in radioButtonRoot.GetComponentsInChildren<UICheckbox>(true))
			{
				if (cb != this && cb.radioButtonRoot == radioButtonRoot)
				{
					cb.Set(false);
				}
			}
		}
		m_Checked = state;
		if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
		{
			eventReceiver.SendMessage(functionName, m_Checked, SendMessageOptions.DontRequireReceiver);
		}
	}
}

using UnityEngine;

/// <summary>
/// A checkbox of a group that allows up to radioMultiCount checked boxes under one
/// radioButtonRoot; checking one more is refused, and a click unchecks a checked box. The receiver
/// is told which box was chosen, unchosen or refused.
/// </summary>
public class UIMultiCheckbox : UICheckboxExtern
{
	public int radioMultiCount = 1;
	public string chooseFunctionName = "OnInviteChoose";
	public string unchooseFunctionName = "OnInviteUnchoose";
	public string forbiddenFunctionName = "OnInviteForbidden";

	protected override void Notify()
	{
		Send(isChecked ? chooseFunctionName : unchooseFunctionName);
	}

	private void Send(string function)
	{
		if (eventReceiver != null)
		{
			eventReceiver.SendMessage(function, gameObject, SendMessageOptions.DontRequireReceiver);
		}
	}

	protected override bool ClickUnchecks()
	{
		return true;
	}

	protected override bool CheckInGroup()
	{
		int checkedCount = 0;
		foreach (UIMultiCheckbox box in radioButtonRoot.GetComponentsInChildren<UIMultiCheckbox>(true))
		{
			if (box != this && box.radioButtonRoot == radioButtonRoot && box.isChecked)
			{
				checkedCount++;
			}
		}
		if (checkedCount >= radioMultiCount)
		{
			Send(forbiddenFunctionName);
			return false;
		}
		return true;
	}
}

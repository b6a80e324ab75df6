using UnityEngine;

/// <summary>
/// A checkbox of a group that allows up to radioMultiCount checked boxes under one
/// radioButtonRoot; checking one more is refused, and a click unchecks a checked box.
/// </summary>
public class UIMultiCheckbox : UICheckboxExtern
{
	public int radioMultiCount = 1;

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
		return checkedCount < radioMultiCount;
	}
}

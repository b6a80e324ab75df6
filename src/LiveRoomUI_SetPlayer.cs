/*
 * Collects several role IDs from input fields and passes them to the live room controller's
 * UpdatePlayer. A blank field counts as 0. Any field that fails to parse shows the invalid-ID tip.
 * If every entry is zero, the form shows the set-player-failure tip and stays open; otherwise it
 * clears its fields and closes after the update.
 */
using UnityEngine;

public class LiveRoomUI_SetPlayer : MonoBehaviour 
{
	[SerializeField]
	private LiveRoomUI_Ctrl mLiveRoomUICtrl;
	/// <summary>
	/// 输入框
	/// </summary>
	[SerializeField]
	private UIInput[] mPlayerItem;
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	void OnClickCloseBtn()
	{
        CloseSetPlayer();
	}
	
	void OnClickSureBtn()
	{
		// One slot per input field, in field order, so the array lines up index by index with
		// mPlayerItem.
		uint[] roleIds = new uint[mPlayerItem.Length];
		if (CheckInput(ref roleIds))
		{
			if (mLiveRoomUICtrl != null)
			{
                // A zero total is how all-blank or all-zero input is detected.
                uint totalRoleIds = 0;
                for (int i = 0; i < roleIds.Length; i++)
                    totalRoleIds += roleIds[i];

                if (totalRoleIds == 0)
                    TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("LiveMode_SetPlayerFail"), null);
                else
                {
                    if (mLiveRoomUICtrl != null)
                    {
                        mLiveRoomUICtrl.UpdatePlayer(roleIds);
                    }
                    CloseSetPlayer();
                } 
			}
		}
		else
		{
			TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("LiveRoom_InputInValidID"), null);
		}
	}

	bool CheckInput(ref uint[] roleId)
	{
		for(int i = 0; i < mPlayerItem.Length; i++)
		{
			string input = mPlayerItem[i].text;
			int nInputId = 0;
            // A blank field is accepted as 0 instead of failing the parse.
            if (input == string.Empty)
            {
                roleId[i] = 0;
            }
			else if (int.TryParse(input, out nInputId))
			{
				roleId[i] = (uint)nInputId;
			}
			else
            {
				// The first bad field stops the check; earlier slots have already been written.
				return false;
            }
		}
		return true;
	}

	void CloseSetPlayer()
	{
		for(int i = 0; i < mPlayerItem.Length; i++)
		{
			// Fields are cleared on every close, so the form reopens empty.
			mPlayerItem[i].text = string.Empty;
		}
		gameObject.SetActive(false);
	}
}

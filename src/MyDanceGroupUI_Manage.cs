/*
 * Builds the management tab: a scrollable column of checkbox buttons, each selecting one content
 * subpanel. InitManage adds every button to the grid, enables authority-gated buttons from the
 * player's powers, and selects the first button so its content shows. Each checkbox callback, when
 * checked, hides every subpanel listed in m_ContentGroup and then activates and initializes its
 * own. SetContentGroup must run before HideAllContent has anything to hide. The Update methods are
 * refresh hooks that reinitialize a subpanel only while it is active, and UpdateMemberList also
 * recomputes button permissions when the change concerns the player.
 */
using System.Collections.Generic;
using UnityEngine;

public class MyDanceGroupUI_Manage : MonoBehaviour
{
	[SerializeField]
	private UISimpleGrid m_BtnGrid;
	[SerializeField]
	private UIDraggablePanel m_BtnDragPanel;
	
	[SerializeField]
	private UICheckboxExtern[] m_BtnGroup;
	[SerializeField]
	private Color32 m_BtnColor;
	[SerializeField]
	private UIImageButton m_BtnChangeLogo;
	[SerializeField]
	private MyDanceGroupUI_Manage_MyAuthority m_MyAuth;
	[SerializeField]
	private MyDanceGroupUI_Manage_Briefing m_Briefing;
	[SerializeField]
	private MyDanceGroupUI_Manage_ChangeInfo m_ChangeInfo;
	[SerializeField]
	private MyDanceGroupUI_Manage_MemberControl m_MemberControl;
	[SerializeField]
	private MyDanceGroupUI_Manage_Application m_Application;
	[SerializeField]
	private MyDanceGroupUI_Manage_ChangeLeader m_ChangeLeader;
	[SerializeField]
	private MyDanceGroupUI_Manage_Dismiss m_Dismiss;
	[SerializeField]
	private MyDanceGroupUI_Record m_Record;
	
	/// <summary>
	/// Holds every content subpanel so a tab switch can hide them all; SetContentGroup clears it
	/// first, so repeated InitManage calls don't duplicate entries.
	/// </summary>
	private List<GameObject> m_ContentGroup = new List<GameObject>();

	#region UI start stop update
	public void InitManage()
	{
		SetContentGroup();
		foreach ( UICheckboxExtern btnCheckbox in m_BtnGroup )
		{
			m_BtnGrid.AddItemToGrid(btnCheckbox.gameObject);
			// Each button's scale is forced back to one after being placed in the grid.
			btnCheckbox.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
			MyDanceGroupUI_Manage_MyAuthType authTypeComp = btnCheckbox.gameObject.GetComponent<MyDanceGroupUI_Manage_MyAuthType>();
			UIImageButton imageBtn = btnCheckbox.gameObject.GetComponent<UIImageButton>();
			// Buttons without an authority component, with Auth_None, or without an image button
			// keep their current enabled state and label colour.
			if ( ( authTypeComp != null ) && ( authTypeComp.AuthType != AuthorityType.Auth_None ) && ( imageBtn != null ) )
			{
				imageBtn.isEnabled = MyDanceGroupData.HasPower( authTypeComp.AuthType );
				UILabel authTypeBtnLabel = imageBtn.GetComponentInChildren<UILabel>();
				if( authTypeBtnLabel != null )
				{
					//update button label color
					if( imageBtn.isEnabled == false )
					{
						authTypeBtnLabel.color = Color.white;
					}
					else
					{
						authTypeBtnLabel.color = m_BtnColor;
					}
				}
			}
		}
		// The scroll position is reset only after every button has been placed.
		m_BtnDragPanel.ResetPosition();

		//set init view
		if ( ( m_BtnGroup.Length > 0 ) && ( m_BtnGroup[ 0 ] != null ) )
		{
			// Because the first box is already checked, its callback message is sent directly with
			// true so the first content panel is shown again. Otherwise the box is checked
			// instantly. DontRequireReceiver avoids an error when no receiver has that function.
			if( m_BtnGroup[ 0 ].isChecked == true )
			{
				m_BtnGroup[ 0 ].eventReceiver.SendMessage( m_BtnGroup[ 0 ].functionName, true, SendMessageOptions.DontRequireReceiver );
			}
			else
			{
				m_BtnGroup[ 0 ].CheckedInstantly = true;
			}
		}
	}

	public void UpdateDismissTime()
	{
		if ( m_Dismiss.gameObject.activeSelf == true )
		{
			m_Dismiss.InitDismiss();
		}
	}

	public void UpdateChangeInfo()
	{
		if ( m_ChangeInfo.gameObject.activeSelf == true )
		{
			m_ChangeInfo.InitChangeInfo();
		}
	}

	public void UpdateBrief()
	{
		if ( m_Briefing.gameObject.activeSelf == true )
		{
			m_Briefing.InitBriefing();
		}
	}

	public void UpdateMemberList(bool isSelf)
	{
		if ( m_MemberControl.gameObject.activeSelf == true )
		{
			m_MemberControl.InitMemberControl();
		}

		if(isSelf)
		{
			foreach (UICheckboxExtern btnCheckbox in m_BtnGroup)
			{
				MyDanceGroupUI_Manage_MyAuthType authTypeComp = btnCheckbox.gameObject.GetComponent<MyDanceGroupUI_Manage_MyAuthType>();
				UIImageButton imageBtn = btnCheckbox.gameObject.GetComponent<UIImageButton>();
				if ((authTypeComp != null) && (authTypeComp.AuthType != AuthorityType.Auth_None) && (imageBtn != null))
				{
					imageBtn.isEnabled = MyDanceGroupData.HasPower(authTypeComp.AuthType);
					UILabel authTypeBtnLabel = imageBtn.GetComponentInChildren<UILabel>();
					if (authTypeBtnLabel != null)
					{
						//update button label color
						if (imageBtn.isEnabled == false)
						{
							// When a currently checked button loses its power, the selection moves
							// back to the first button.
							if (btnCheckbox.isChecked == true)
							{
								m_BtnGroup[0].CheckedInstantly = true;
							}
							authTypeBtnLabel.color = Color.white;
						}
						else
						{
							authTypeBtnLabel.color = m_BtnColor;
						}
					}
				}
			}
			m_BtnDragPanel.ResetPosition();
		}
	}

	public void UpdateApplyList()
	{
		if( m_Application.gameObject.activeSelf == true )
		{
			m_Application.InitApplication();
		}
	}

	public void UpdateRecordList(bool bAdd = false, DanceGroupRecordInfo info = null)
	{
		// Refreshes only when both the record panel and this management panel are active; bAdd and
		// info are passed through unchanged.
		if( ( m_Record.gameObject.activeSelf == true ) && ( gameObject.activeSelf == true ) )
		{
			m_Record.InitRecord(bAdd, info);
		}
	}
	#endregion

	private void SetContentGroup()
	{
		m_ContentGroup.Clear();
		m_ContentGroup.Add( m_MyAuth.gameObject);
		m_ContentGroup.Add( m_Briefing.gameObject );
		m_ContentGroup.Add( m_ChangeInfo.gameObject );
		m_ContentGroup.Add( m_MemberControl.gameObject );
		m_ContentGroup.Add( m_Application.gameObject );
		m_ContentGroup.Add( m_ChangeLeader.gameObject );
		m_ContentGroup.Add( m_Dismiss.gameObject );
		m_ContentGroup.Add( m_Record.gameObject ); 

	}
	
	private void HideAllContent()
	{
		foreach( GameObject obj in m_ContentGroup )
		{
			obj.SetActive( false );
		}
	}

	#region callback function
	private void OnClickMyAuthBtn(bool active)
	{
		if(active)
		{
			HideAllContent();
			m_MyAuth.gameObject.SetActive(true);
			m_MyAuth.InitMyAuthority();
		}
	}
	
	private void OnClickBriefingBtn(bool active)
	{
		if(active)
		{
			HideAllContent();
			m_Briefing.gameObject.SetActive(true);
			m_Briefing.InitBriefing();
		}
	}
	
	private void OnClickChangeInfoBtn(bool active)
	{
		if(active)
		{
			HideAllContent();
			m_ChangeInfo.gameObject.SetActive(true);
			m_ChangeInfo.InitChangeInfo();
		}
		else
		{
			// This is the only callback that acts on being unchecked, releasing the change-info
			// panel's effect.
			m_ChangeInfo.UnloadEffect();
		}
	}
	
	private void OnClickMemberConBtn(bool active)
	{
		if(active)
		{
			HideAllContent();
			m_MemberControl.gameObject.SetActive(true);
			m_MemberControl.InitMemberControl();
		}
	}
	
	private void OnClickApplicationBtn(bool active)
	{
		if(active)
		{
			HideAllContent();
			m_Application.gameObject.SetActive(true);
			m_Application.InitApplication();
		}
	}
	
	private void OnClickChangeLeaderBtn(bool active)
	{
		if(active)
		{
			HideAllContent();
			m_ChangeLeader.gameObject.SetActive(true);
			m_ChangeLeader.InitChangeLeader();
		}
	}
	
	private void OnClickDismissBtn(bool active)
	{
		if(active)
		{
			HideAllContent();
			m_Dismiss.gameObject.SetActive(true);
			m_Dismiss.InitDismiss();
		}
	}
	
	private void OnClickRecordBtn(bool active)
	{
		if(active)
		{
			HideAllContent();
			m_Record.gameObject.SetActive(true);
			// The record panel calls GetRecord here, while UpdateRecordList is what calls
			// InitRecord.
			m_Record.GetRecord();
		}
	}
	#endregion
	
	public void UnloadEffect()
	{
		m_ChangeInfo.UnloadEffect();
	}
	
	public void ChangeLogoBtnState( ushort nErrorCode = 0 )
	{
		// The error code defaults to 0 and is passed straight to the change-info panel.
		m_ChangeInfo.ChangeLogoBtnState( nErrorCode );
	}
}

/*
 * Drives the group-info management page. InitChangeInfo fills the scrolling grid and loads the
 * current badge, effect, position titles, intro and name into their widgets, with every submit
 * button disabled. Each frame, Update compares what the user typed or picked against
 * MyDanceGroupData.m_MyGroupInfo and enables a submit button only when something differs. Badge
 * and effect choices come from m_ChangeTuanhui through RequestChangeTuanhui, are previewed on
 * m_GroupLogo, and are priced and confirmed in OnClickChangeLogo. Submissions go to m_Control, and
 * ChangeLogoBtnState handles the save result. m_tuanhuiEffectBase is the one effect holder shared
 * by the preview, the hiding in Update and UnloadEffect.
 */
using UnityEngine;

public class MyDanceGroupUI_Manage_ChangeInfo : MonoBehaviour
{
	//==========================================
	#region Variable declaration
	// Common
	[SerializeField]
	private MyDanceGroupUI_Control m_Control;
	[SerializeField]
	private MyDanceGroupUI_ChangeLogo m_ChangeLogo;
	[SerializeField]
	private MyDanceGroupUI_ChangeTuanhui m_ChangeTuanhui;

	// Drag Panel
	[SerializeField]
	private UISimpleGrid m_GoGrid;
	[SerializeField]
	private UIDraggablePanel m_DragPanel;
	[SerializeField]
	private GameObject[] m_GoGroup;
	/// <summary>
	/// Parallel to m_GoGroup: entry i is the offset used when m_GoGroup[i] is added to the grid, so
	/// this array needs at least as many entries.
	/// </summary>
	[SerializeField]
	private Vector3[] m_Offset;

	// Button
	[SerializeField]
	private UIImageButton m_ChangeLogoBtn;
	[SerializeField]
	private UIImageButton m_ChangePosTitleBtn;
	[SerializeField]
	private UIImageButton m_ChangeIntroBtn;
	[SerializeField]
	private UIImageButton m_ChangeNameBtn;
	
	// Group Logo
	[SerializeField]
	private UIImageButton m_GroupLogo;
	
	// PositionTitle
	[SerializeField]
	private UILabel m_PosTitle;
	[SerializeField]
	private UIInput m_NewTitle;
	[SerializeField]
	private MyDanceGroupUI_Manage_PosTitleItem[] m_PosTitleItem;
	[SerializeField]
	private PlayMakerFSM m_FSM;
	/// <summary>
	/// Reference point for CheckPosition, which scrolls the panel until the title label sits at
	/// least 185 units above this transform.
	/// </summary>
	[SerializeField]
	private Transform m_Dock;
	
	// Intro
	[SerializeField]
	private UIInput m_GroupIntro;
	[SerializeField]
	private UILabel m_IntroCount;
	
	// Name
	[SerializeField]
	private UIInput m_ChangeName;
	
	// Temp
	private ushort m_NewLogoId;
	/// <summary>
	/// Effect id last picked in RequestChangeTuanhui, compared with m_nEffect to decide whether an
	/// effect change is pending.
	/// </summary>
	private ushort m_NewEffectId;
	
	/// <summary>
	/// Position whose title OnClickChangePosTitle will replace; InitChangeInfo resets it and
	/// OnClickPositionItem sets it.
	/// </summary>
	private PositionLev m_SelectPos;
	/// <summary>
	/// Set when name input starts; Update watches it and calls OnFinishInputName once the name
	/// field loses selection.
	/// </summary>
	private bool m_HasInputName;
	
	/// <summary>
	/// Single effect holder reused for every effect shown on the logo; Update toggles its
	/// EffectMain and UnloadEffect releases it.
	/// </summary>
	private EffectElemTuanhui m_tuanhuiEffectBase = new EffectElemTuanhui();
	#endregion
	//==========================================

	//******************************************
	#region FUNCTIONS

	public void InitChangeInfo()
	{
		// Adds each group object at its matching offset and forces unit scale; ResetPosition runs
		// only after all items are placed.
		for( int i = 0; i < m_GoGroup.Length; ++i )
		{
			m_GoGrid.AddItemToGrid(m_GoGroup[i], m_Offset[i]);
			m_GoGroup[i].transform.localScale = new Vector3( 1f, 1f, 1f );
		}
		m_DragPanel.ResetPosition();
		
		// Group logo
		m_GroupLogo.target.spriteName = "tuan_" + MyDanceGroupData.m_MyGroupInfo.m_nBadge.ToString();
		m_GroupLogo.normalSprite = "tuan_" + MyDanceGroupData.m_MyGroupInfo.m_nBadge.ToString();
		m_GroupLogo.hoverSprite = "tuan_" + MyDanceGroupData.m_MyGroupInfo.m_nBadge.ToString();
		m_GroupLogo.pressedSprite = "tuan_" + MyDanceGroupData.m_MyGroupInfo.m_nBadge.ToString();
		m_ChangeLogoBtn.isEnabled = false;

		AddTuanhuiEffect();

		// Position Title
		m_PosTitle.text = MyDanceGroupData.GetPositionTitle( 4 );
		m_SelectPos = PositionLev.Leader;
		m_NewTitle.text = string.Empty;
		foreach( MyDanceGroupUI_Manage_PosTitleItem posTitleItem in m_PosTitleItem )
		{
			posTitleItem.SetPosTitle();
		}
		m_ChangePosTitleBtn.isEnabled = false;
		
		// Intro
		m_GroupIntro.text = MyDanceGroupData.m_MyGroupInfo.m_strProfile;
		// Shows half the input's character count over 100. Integer division applies, so 37
		// characters display as "18/100".
		m_IntroCount.text = ( m_GroupIntro.curCharCount / 2 ).ToString() + "/" + 100.ToString();
		m_ChangeIntroBtn.isEnabled = false;

		// Name
		m_ChangeName.text = string.Empty;
		m_ChangeNameBtn.isEnabled = false;
	}

	public void RequestChangeGroupLogo(ushort logo)
	{
		// Stores the chosen logo and previews it. The save button is enabled only while the choice
		// differs from the saved badge, so picking the saved badge again disables it.
		m_NewLogoId = logo;
		m_GroupLogo.target.spriteName = "tuan_" + logo.ToString();
		m_GroupLogo.normalSprite = "tuan_" + logo.ToString();
		m_GroupLogo.hoverSprite = "tuan_" + logo.ToString();
		m_GroupLogo.pressedSprite = "tuan_" + logo.ToString();
		if(  logo != MyDanceGroupData.m_MyGroupInfo.m_nBadge )
		{
			m_ChangeLogoBtn.isEnabled = true;
		}
		else
		{
			m_ChangeLogoBtn.isEnabled = false;
		}
	}

	public void AddTuanhuiEffect()
	{
		// Anchors the effect to the logo, 0.1 further along -z than the logo, then loads the saved
		// group effect into it through m_Control.
		m_tuanhuiEffectBase.tf = m_GroupLogo.transform;
		m_tuanhuiEffectBase.Pos = m_tuanhuiEffectBase.tf.position + new Vector3( 0f, 0f, -0.1f );
		m_Control.AddEffectPartSync( m_tuanhuiEffectBase, MyDanceGroupData.m_MyGroupInfo.m_nEffect, true );
	}

	public void RequestChangeTuanhui()
	{
		// The button starts disabled and is enabled if the badge, the effect or both differ from
		// the saved ones. A badge equal to the saved one leaves the logo sprites as they were.
		m_NewLogoId = m_ChangeTuanhui.m_selectBadgeId;
		m_ChangeLogoBtn.isEnabled = false;

		if( m_NewLogoId != MyDanceGroupData.m_MyGroupInfo.m_nBadge )
		{
			m_GroupLogo.target.spriteName = "tuan_" + m_NewLogoId.ToString();
			m_GroupLogo.normalSprite = "tuan_" + m_NewLogoId.ToString();
			m_GroupLogo.hoverSprite = "tuan_" + m_NewLogoId.ToString();
			m_GroupLogo.pressedSprite = "tuan_" + m_NewLogoId.ToString();

			m_ChangeLogoBtn.isEnabled = true;
		}
		
		m_NewEffectId = m_ChangeTuanhui.m_selectEffectId;
		
		if( m_NewEffectId != MyDanceGroupData.m_MyGroupInfo.m_nEffect )
		{
			// Loads the picked effect into the same holder that AddTuanhuiEffect uses.
			m_Control.AddEffectPartSync( m_tuanhuiEffectBase, m_NewEffectId, true );
			
			m_ChangeLogoBtn.isEnabled = true;
		}
	}
	#endregion
	//******************************************

	//******************************************
	#region UNITY MESSAGE

	// Update is called once per frame
	void Update()
	{
		// Intro
		if( m_GroupIntro.selected == true )
		{
			// While the intro field is focused, the counter is refreshed and the submit button
			// tracks whether the text differs from the saved profile.
			m_IntroCount.text = ( m_GroupIntro.curCharCount / 2 ).ToString() + "/" + 100.ToString();
			if( m_GroupIntro.text.CompareTo( MyDanceGroupData.m_MyGroupInfo.m_strProfile ) != 0 )
			{
				m_ChangeIntroBtn.isEnabled = true;
			}
			else
			{
				m_ChangeIntroBtn.isEnabled = false;
			}
		}
		
		// Keeps the title button enabled exactly while a new title is typed; the state is written
		// only when it has to flip.
		if( m_ChangePosTitleBtn.isEnabled == true )
		{
			if( string.IsNullOrEmpty( m_NewTitle.text ) )
			{
				m_ChangePosTitleBtn.isEnabled = false;
			}
		}
		else
		{
			if( !string.IsNullOrEmpty( m_NewTitle.text ) )
			{
				m_ChangePosTitleBtn.isEnabled = true;
			}
		}
		
		// Name
		if( m_HasInputName == true && m_ChangeName.selected == false )
		{
			// The name is checked once, when the field loses selection after OnStartInputName set
			// the flag.
			OnFinishInputName();
		}
		
		// Logo
		if(  m_tuanhuiEffectBase != null && m_tuanhuiEffectBase.EffectMain != null )
		{
			// The logo effect is hidden while the drag panel's world y is above 51.5, and shown
			// otherwise.
			if(  m_DragPanel.gameObject.transform.position.y > 51.5f )
			{
				m_tuanhuiEffectBase.EffectMain.gameObject.SetActive( false );
			}
			else
			{
				m_tuanhuiEffectBase.EffectMain.gameObject.SetActive( true );
			}
		}
	}

	// Group logo
	void OnClickLogo()
	{
		// Opens the badge and effect picker, then asks m_Control for the selection data with
		// argument 1.
		m_ChangeTuanhui.gameObject.SetActive( true );	
		m_Control.RequestSelectDanceGroupTuanhui( 1 );
	}

	void OnClickChangeLogo()
	{
		// Nothing happens unless the picked badge or the picked effect differs from the saved one.
		if( m_ChangeTuanhui.m_selectBadgeId != MyDanceGroupData.m_MyGroupInfo.m_nBadge ||
		    m_ChangeTuanhui.m_selectEffectId != MyDanceGroupData.m_MyGroupInfo.m_nEffect )
		{
			if( m_ChangeTuanhui.CheckBadgeLockState() )
			{
				// Cost totals: badge costs count only if the badge changes, effect costs only if
				// the effect changes. E.g. badge nParam4 10 and effect nParam4 5 give redRose 15,
				// while an unchanged badge gives 5.
				int redRose 	= 0;
				int bunchFlower = 0;
				int lily 		= 0;

				CTuanhuiBadgeInfo info = StaticData.EffectInfoMgr.GetTuanhuiBadgeInfoById( m_ChangeTuanhui.m_selectBadgeId );
				if( info != null && m_ChangeTuanhui.m_selectBadgeId != MyDanceGroupData.m_MyGroupInfo.m_nBadge )
				{
					redRose 	= info.nParam4;
					bunchFlower = info.nParam5;
					lily 		= info.nParam6;
				}
				
				CTuanhuiEffectInfo effInfo = StaticData.EffectInfoMgr.GetTuanhuiEffectInfoById( m_ChangeTuanhui.m_selectEffectId );
				if( effInfo != null && m_ChangeTuanhui.m_selectEffectId != MyDanceGroupData.m_MyGroupInfo.m_nEffect )
				{
					redRose 	+= effInfo.nParam4;
					bunchFlower += effInfo.nParam5;
					lily 		+= effInfo.nParam6;
				}

				// The first tip argument stays empty and the three totals fill the other slots.
				// Choosing Yes calls m_Control.RequestSaveDanceGroupTuanhui.
				string tip = SystemTips.GetTipsContent("DanceGroup_TuanhuiChangeBadgeOrEffect", new string[] { string.Empty, redRose.ToString(), bunchFlower.ToString(), lily.ToString() });
				TipsBoxControl.ShowYesNoTipsBox( tip, SystemTips.GetTipsContent("All_OkYes"), m_Control.RequestSaveDanceGroupTuanhui, null, null, null );
			}
			else
			{
				// Shown when CheckBadgeLockState returns false.
				string tip = SystemTips.GetTipsContent("DanceGroup_TuanhuiChangeBadgeOrEffectError");
				TipsBoxControl.ShowOKTipsBox( tip );
			}
		}
	}

	// Change Title
	void OnClickPositionItem( GameObject go )
	{
		if( go != null )
		{
			MyDanceGroupUI_Manage_PosTitleItem posTitleItem = go.GetComponent<MyDanceGroupUI_Manage_PosTitleItem>();
			if( posTitleItem != null )
			{
				// Records the clicked item's position, shows its current title and sends the FSM
				// its OnClick event, the same event OnClickBlocking sends.
				m_SelectPos = posTitleItem.Position;
				m_PosTitle.text = MyDanceGroupData.GetPositionTitle( (byte)m_SelectPos );
				m_FSM.Fsm.Event( "OnClick" );
			}
		}
	}
	
	void OnClickChangePosTitle()
	{
		if( string.IsNullOrEmpty( m_NewTitle.text ) == false )
		{
			bool bChangePos = true;
			// Rejects a new title equal to any of the titles for positions 0 to 4 by showing a tip
			// instead of sending the request.
			for( int i = 0; i < 5; ++i )
			{
				if( m_NewTitle.text.CompareTo( MyDanceGroupData.GetPositionTitle( (byte)i ) ) == 0 )
				{
					bChangePos = false;
					break;
				}
			}
			if( bChangePos == true )
			{
				m_Control.RequestChangePosTitle( (ushort)m_SelectPos, m_NewTitle.text );
			}
			else
			{
				string tip = SystemTips.GetTipsContent("DanceGroup_SamePosTitle");
				TipsBoxControl.ShowOKTipsBox( tip );
			}
		}
	}

	// Intro
	void OnClickChangeIntro()
	{
		// Sends the current intro text. Update enables this button only while the text differs
		// from the saved profile.
		m_Control.RequestChangeIntro( m_GroupIntro.text );
	}
	
	void OnClickBlocking()
	{
		m_FSM.Fsm.Event( "OnClick" );
	}
	
	// Drag Panel
	void CheckPosition()
	{
		// Both points are compared in the drag panel's local space. E.g. a gap of 120 moves the
		// panel up by 65, so the gap becomes 185.
		Vector3 localIconPos = m_DragPanel.transform.InverseTransformPoint( m_PosTitle.transform.position );
		Vector3 localSearchBarPos = m_DragPanel.transform.InverseTransformPoint( m_Dock.position );
		
		if( ( localIconPos.y - localSearchBarPos.y ) < 185f )
		{
			Vector3 offset = localIconPos - localSearchBarPos;
			offset.x = 0;
			offset.y = 185f - ( localIconPos.y - localSearchBarPos.y );
			offset.z = 0;
			
			Vector3 addPos = offset;
			m_DragPanel.DisableSpring();
			m_DragPanel.MoveRelative( addPos, true );
		}
	}

	// Change Name
	void OnClickChangeName()
	{		
		// Sends whatever the field holds. OnFinishInputName enables this button only for non-empty
		// text that differs from the current group name.
		m_Control.RequestChangeGroupName( m_ChangeName.text );
	}

	void OnStartInputName()
	{	
		m_HasInputName = true;
	}
	
	void OnFinishInputName()
	{
		m_HasInputName = false;
		// Enables the button only for a non-empty name different from m_strGroupName; an empty or
		// unchanged name disables it.
		if( string.IsNullOrEmpty( m_ChangeName.text ) == false && MyDanceGroupData.m_MyGroupInfo.m_strGroupName.Equals( m_ChangeName.text ) == false )
		{
			m_ChangeNameBtn.isEnabled = true;
		}
		else
		{
			m_ChangeNameBtn.isEnabled = false;
		}
	}
	
	// Callback function
	public void OnUnlockTuanhuiEffect( object obj )
	{
		// obj must be a boxed ushort; any other boxed type makes this unboxing cast throw
		// InvalidCastException.
		ushort id = (ushort)obj;
		m_Control.RequestUnlockDanceGroupTuanhui( id );
	}

	public void UnloadEffect()
	{
		m_Control.UnloadEffectSync( m_tuanhuiEffectBase );
	}

	public void ChangeLogoBtnState( ushort nErrorCode )
	{
		// Code 0 disables the save button and shows success, and code 5 shows the save-error tip.
		// Any other code changes nothing.
		if( nErrorCode == 0 )
		{
			m_ChangeLogoBtn.isEnabled = false;
			string tip = SystemTips.GetTipsContent("DanceGroup_TuanhuiChangeSaveSucess");
			TipsBoxControl.ShowOKTipsBox( tip );
		}
		else if( nErrorCode == 5 )
		{
			string tip = SystemTips.GetTipsContent("DanceGroup_TuanhuiChangeSaveError");
			TipsBoxControl.ShowOKTipsBox( tip );
		}
	}
	#endregion
	//******************************************
}

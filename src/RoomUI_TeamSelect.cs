/*
 * Controls the room's team-selection widget. Each select handler closes the panel with the
 * "shouhui" FSM event and asks RoomUI_Control for a mode change only when the chosen color differs
 * from the recorded one. SetCurretnTeam and SetTeamMode are called from outside and update the
 * button sprite, its collider and the background width from role, mode and host status.
 */
using UnityEngine;

public class RoomUI_TeamSelect : MonoBehaviour
{
	[SerializeField]
	private UISprite   m_CurrentTeamBtn;

	[SerializeField]
	private PlayMakerFSM m_PMFSM;

	[SerializeField]
	private BoxCollider	m_CurretnBox;

	[SerializeField]
	private GameObject  m_FreeGo;

	[SerializeField]
	private RoomUI_Control  m_RoomUIControl;

	[SerializeField]
	private Transform m_Bg;

	/// <summary>
	/// Indexed by team color value; entry 0 is shown in single mode.
	/// </summary>
	private string[]    m_sSpriteName = new string[]{ "zudui_icon", "zudui_icon_hong", "zudui_icon_lan" };
	private int         m_CurrentTeamIndex = 0;

	private void Start()
	{
		TweenBack();
	}

	private void OnSelectBlue()
	{
		TweenBack();
		
		if( IsChangeTeam( RoomTeamColor.BLUE ) )
		{
			m_RoomUIControl.RequestSwitchRoomTeamMode( RoomDanceMode.TEAM, RoomTeamColor.BLUE );
		}
	}

	private void OnSelectRed()
	{
		TweenBack();
		
		if( IsChangeTeam( RoomTeamColor.RED ) )
		{
			m_RoomUIControl.RequestSwitchRoomTeamMode( RoomDanceMode.TEAM, RoomTeamColor.RED );
		}
	}

	private void OnSelectFree()
	{
		TweenBack();
		
		if( IsChangeTeam( RoomTeamColor.NONE ) )
		{
			m_RoomUIControl.RequestSwitchRoomTeamMode( RoomDanceMode.SINGLE, RoomTeamColor.NONE );
		}
	}

	private void TweenBack()
	{
		m_PMFSM.SendEvent( "shouhui" );
	}

	public void SetCurretnTeam( RoleRoomType type, RoomTeamColor teamType, bool isHost )
	{
		int index = ( int )teamType;
		if( type == RoleRoomType.Dancer )
		{
			// Only color values 1 and 2 change a dancer's sprite; other values leave it as it is,
			// but the index below is still recorded.
			if( ( int )teamType > 0  && ( int)teamType < 3 )
			{
				m_CurrentTeamBtn.spriteName = m_sSpriteName[( int )teamType];
			}
		}
		else
		{
			m_CurrentTeamBtn.spriteName = "zudui_huixian";
		}
        
        if (index != m_CurrentTeamIndex) 
		{
            m_CurrentTeamIndex = index;
        }
    }

	private bool IsChangeTeam( RoomTeamColor teamColor )
	{
		// Compares against the index last passed to SetCurretnTeam.
		return !( m_CurrentTeamIndex == ( int )teamColor );
	}

	public void SetTeamMode( RoleRoomType type, RoomDanceMode mode, bool isHost )
	{
		m_FreeGo.gameObject.SetActive( isHost );
		m_CurretnBox.enabled = isHost;
		if( mode == RoomDanceMode.SINGLE )
		{
			m_CurrentTeamBtn.spriteName = m_sSpriteName[0];
		}

		Vector3 vec = m_Bg.localScale;
		if( !isHost )
		{
			// A non-host in single mode, or any non-dancer, gets a closed button with its collider
			// off and the zudui_huixian sprite.
			if( mode == RoomDanceMode.SINGLE || type != RoleRoomType.Dancer )
			{
				TweenBack();
				m_CurretnBox.enabled = false;
				m_CurrentTeamBtn.spriteName = "zudui_huixian";
			}
			else if( mode == RoomDanceMode.TEAM )
			{
				m_CurretnBox.enabled = true;
			}

			// The background width is 156 for non-hosts and 212 for hosts, who also get the free
			// option.
			vec.x = 156f;
		}
		else
		{
			vec.x = 212f;
		}
		
		m_Bg.localScale = vec;
	}
}

/*
 * Runs the VIP window: it shows the player's VIP level sprite, growth value and bar, expiry text
 * and buy-button text from VIPData.Instance.VIPInfo, and it hosts the info list and the card
 * purchase popup. Showing the window starts a coroutine that draws the own-status part, steps the
 * info list's enumerator one item per frame, and then sets m_bReadyShow. Handlers registered in
 * Start redraw the status on VIP updates and show a box when the growth reward arrives. While VIP
 * is valid, Update redraws the expiry text every frame.
 */
using UnityEngine;
using System.Collections;

public class VIPUI_Control : UIWnd
{
	/// <summary>
	/// This is the floor for the bar's progress, so its x scale never reaches zero. It is also the
	/// value used when no next-level maximum exists.
	/// </summary>
	private const float MIN_SCALE_GROWTH_PROGRESS	= 0.0001f;

	[SerializeField]
	private UISprite m_spriteVIPLevel;
	[SerializeField]
	private UILabel m_lblTimeValue;
	[SerializeField]
	private UILabel m_lblGrowthValue;
	[SerializeField]
	private UISprite m_spriteGrowthValue;
	[SerializeField]
	private UILabel m_lblBuyVIP;
	[SerializeField]
	private VIPUI_InfoList m_UIInfoList;
	[SerializeField]
	private UIImageButton m_btnGetGrowth;
	[SerializeField]
	private VIPUI_BuyCard m_UIBuyCard;
	[SerializeField]
	private GameObject m_progressGrowth;
	

	// Use this for initialization
	void Start () 
	{
		RegisterMsg();
	}

	// Update is called once per frame
	void Update () 
	{
		// Only a valid VIP gets the countdown text. The expired and never-bought texts are fixed
		// strings set during init.
		if ( VIPData.Instance.VIPInfo.m_bValid )
		{
			_InitWnd_SelfVIPInfo_Time();
		}
	}

	/*============================================================*/

	// 注册消息
	private void RegisterMsg()
	{
		NetObserver.AddNetMsgProcessor( GameMsgType.MSG_UPDATE_VIP_INFO, new NetMsgProcessor(OnUpdateVIPInfo) );
		NetObserver.AddNetMsgProcessor( 6158, new NetMsgProcessor(OnGetVIPExpRewardSuc) );
	}

	/*============================================================*/

	public override void OnShowWnd( WndData wndData )
	{
		InitVIPUI();
	}

	/*============================================================*/

	public override void OnHideWnd()
	{
		base.OnHideWnd();
	}

	/*============================================================*/

	// 初始化VIP UI界面
	private void InitVIPUI()
	{
		StartCoroutine( _InitWnd() );
	}

	/*============================================================*/

	// 协同初始化窗口
	private IEnumerator _InitWnd()
	{
		// 初始化“自己VIP的状态”信息
		_InitWnd_SelfVIPInfo();

		// 新建VIP信息列表
		IEnumerator itor = m_UIInfoList.InitVIPInfoList();
		// Each MoveNext of the list builder runs in its own frame. The values it yields are
		// ignored.
		while ( itor.MoveNext() )
		{
			yield return null;
		}

		m_bReadyShow = true;
	}
	
	/*============================================================*/
	
	// 初始化“自己VIP的状态”信息
	private void _InitWnd_SelfVIPInfo()
	{
		CVIPInfo vipInfoSelf = VIPData.Instance.VIPInfo;
		
		// VIP等级
		m_spriteVIPLevel.spriteName = VIPData.GetVIPSpriteName( vipInfoSelf.m_bValid, vipInfoSelf.m_nLevel );
		
		// VIP成长值
		int nExp = 0;
		int nMaxExp	= 0;
		// The shown maximum is the exp threshold of the level above the current one. If no
		// privilege info exists for that level, nMaxExp stays 0, the label shows only the current
		// exp, and the progress stays at the floor.
		ushort nNextLevel = vipInfoSelf.m_nLevel;
		nNextLevel++;

		CVIPPrivilegeInfo vipPriNext = VIPData.Instance.GetVIPPrivilegeInfoByLevel( nNextLevel );
		if ( null != vipPriNext )
		{
			nMaxExp = vipPriNext.m_nExp;
		}
		
		string szText = vipInfoSelf.m_nExp.ToString();
		float fProgress = MIN_SCALE_GROWTH_PROGRESS;
		if ( nMaxExp > 0 )
		{
			szText	+= " / " + nMaxExp.ToString();

			// 更新进度
			fProgress	= ( float )vipInfoSelf.m_nExp / ( float )nMaxExp;
		}
		m_lblGrowthValue.text	= szText;

		// 成长值进度条
		if ( vipInfoSelf.m_nLevel > 0 )
		{
			// 大于0
			if ( 0 >= fProgress.CompareTo(MIN_SCALE_GROWTH_PROGRESS)  )
			{
				fProgress = MIN_SCALE_GROWTH_PROGRESS;
			}

			m_spriteGrowthValue.gameObject.SetActive( true );
			Vector3 localScale		= m_spriteGrowthValue.gameObject.transform.localScale;
			localScale.x				= 92 * fProgress;
			m_spriteGrowthValue.gameObject.transform.localScale		= localScale;

			m_lblBuyVIP.text		= SystemTips.GetTipsContent("VIP_BuyVIP_Renewal");
		}
		else
		{
			// 不大于0
			m_spriteGrowthValue.gameObject.SetActive( false );

			m_lblBuyVIP.text		= SystemTips.GetTipsContent("VIP_BuyVIP_New");
		}

		// 领取成长值
		m_btnGetGrowth.gameObject.SetActive( false );
		
		// 总成长值是否已达到VIP等级上限
		if ( vipInfoSelf.m_nLevel >= VIPData.Instance.VIPMaxLevel )
		{
			m_progressGrowth.SetActive( false );
		}
		else
		{
			m_progressGrowth.SetActive( true );
		}


		// 时间
		_InitWnd_SelfVIPInfo_Time();

        // Claiming is automatic: each redraw with m_bCanGetGrowth set sends the request, and
        // OnUpdateVIPInfo redraws on every update message.
        if (vipInfoSelf.m_bCanGetGrowth)
        {
            OnClick_GetGrowth();
        }
	}
	
	/*============================================================*/

	// VIP时间
	private void _InitWnd_SelfVIPInfo_Time()
	{
		CVIPInfo vipInfoSelf = VIPData.Instance.VIPInfo;
		if ( vipInfoSelf.m_bValid )
		{
			// m_nExpiredTime goes through GlobalFunc's 1970-based conversion and is then formatted
			// as year-month-day hour:minute:second.
			System.DateTime dateTime	= GlobalFunc.GetDateTimeByUnsignedInt32From1970( vipInfoSelf.m_nExpiredTime );
			string szTime				= dateTime.ToString("yyyy-MM-dd HH:mm:ss");

			// The formatted time is the tip's second argument, and the first one is left empty.
			m_lblTimeValue.text	= SystemTips.GetTipsContent("VIP_TimeValue_Countdown", new string[] { string.Empty, szTime } );
		}
		else
		{
	        if (vipInfoSelf.m_nLevel > 0)
	        {
	            // 已失效
	            m_lblTimeValue.text = SystemTips.GetTipsContent("VIP_TimeTitile_VIPExpired");
	        }
	        else
	        {
	            // 从没买过VIP
	            m_lblTimeValue.text = SystemTips.GetTipsContent("VIP_TimeTitile_NotVIP");
	        }
		}
	}

	/*============================================================*/

	// 点击领取成长值
	private void OnClick_GetGrowth()
	{
		GameMSG_C2S_GetVIPExpReward msg = new GameMSG_C2S_GetVIPExpReward();
		if ( null != msg )
		{
			MainLogic.SendMsg( msg );
		}
	}

	/*============================================================*/

	// 领取VIP成长值成功
	private void OnGetVIPExpRewardSuc( GameMsgBase msg )
	{
		// An explicit cast throws if msg is of another type, so the null check only catches a null
		// msg.
		GameMSG_S2C_GetVIPExpRewardSuc msgGetSuc = (GameMSG_S2C_GetVIPExpRewardSuc)msg;
		if ( null != msgGetSuc )
		{
			string szText = SystemTips.GetTipsContent("VIP_Get_Growth", new string[] { string.Empty, msgGetSuc.m_nDailyExpBonus.ToString() } );
			GameExitControl.ShowYesBox( szText, null );
		}

	}

	/*============================================================*/

	// 更新VIP相关信息
	private void OnUpdateVIPInfo( GameMsgBase msg )
	{
		GameMsg_S2C_UpdateVIPInfo update = (GameMsg_S2C_UpdateVIPInfo)msg;
		if ( null != update )
		{
			// The message fields are not read. The status is redrawn from VIPData, so VIPData has
			// to hold the new values before this handler runs.
			_InitWnd_SelfVIPInfo();
		}
	}

	/*============================================================*/

	// 关闭点击
	private void OnClick_Close()
	{
		UIMgr.HideUI( UIID );
	}

	/*============================================================*/

	// 购买VIP
	private void OnClick_BuyVIP()
	{
		// The card popup opens on top of this window and closes itself through its own
		// ShowUI(false).
		m_UIBuyCard.ShowUI( true );
	}
}

/*
 * Runs the mall window: it shows currency balances, filters and sorts the goods grid, lets the
 * player try goods on a preview character and collects chosen goods into the cart. OnShowWnd
 * records which window opened the mall and swaps the main player to a default move type. It then
 * calls _InitMallControl, which selects the player's own gender and fills the grid once
 * MallGoodsData reports its goods loaded. Try-on requests run as coroutines on MainGame.maingame
 * through ProcDress and ProcUndress, which hand work to the shared MallFitting instance and redraw
 * the grid afterwards. Leaving the mall, by hiding or through ProcExitMall, runs
 * ProcBefroeHideWind to revert the fitting and destroy the opposite-gender model. Server messages
 * registered in Start update balances, reload goods and react to purchase results.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIMallControl : UIWnd
{
	[SerializeField]
	private UILabel m_lblMValue;

	[SerializeField]
	private UILabel m_lblGValue;

	[SerializeField]
	private UILabel m_lblMbindValue;

	[SerializeField]
	private MallBadgeGrid[] m_arrMallBadgeGrid;

	[SerializeField]
	private UILabel m_RechargeBtnWord;

	[SerializeField]
	private GameObject m_RechageBtnCoin;

	[SerializeField]
	private GameObject m_ChargeEffect;

	[SerializeField]
	private GameObject m_SaveEffect;

	[SerializeField]
	private UILabel m_lblGoodsCount;

	[SerializeField]
	private GameObject m_BubbleEffect;

	[SerializeField]
	private GameObject m_CartEffect;

	[SerializeField]
	private PlayMakerFSM m_FSMSubMenu;

	[SerializeField]
	private UIImageButton m_btnGoodsType;

	[SerializeField]
	private UISprite m_spriteGoodsTypeBK;

	[SerializeField]
	private UILabel m_lblGoodsType;

	[SerializeField]
	private UISprite m_spriteGoodsType;

	[SerializeField]
	private UISprite m_spriteSortType;

	[SerializeField]
	private UISprite m_arrowSortPrice;

	[SerializeField]
	private UISprite m_iconGender;

	[SerializeField]
	private GameObject m_goMenuUI;

	[SerializeField]
	private UICheckboxExtern m_chkGoodsTypeAll;

	[SerializeField]
	private UICheckboxExtern m_chkGoodsTypeBadge;

	[SerializeField]
	private UICheckboxExtern m_chkGoodsTypeClothes;

	[SerializeField]
	private UICheckboxExtern m_chkGoodsTypeCoat;

	[SerializeField]
	private UICheckboxExtern m_chkGoodsTypeCoupon;

	[SerializeField]
	private UICheckboxExtern m_chkGoodsTypeHair;

	[SerializeField]
	private UICheckboxExtern m_chkGoodsTypeHot;

	[SerializeField]
	private UICheckboxExtern m_chkGoodsTypeJewel;

	[SerializeField]
	private UICheckboxExtern m_chkGoodsTypeNew;

	[SerializeField]
	private UICheckboxExtern m_chkGoodsTypeOther;

	[SerializeField]
	private UICheckboxExtern m_chkGoodsTypeProp;

	[SerializeField]
	private UICheckboxExtern m_chkGoodsTypeRebate;

	[SerializeField]
	private UICheckboxExtern m_chkGoodsTypeShoes;

	[SerializeField]
	private UICheckboxExtern m_chkGoodsTypeTrouser;

	[SerializeField]
	private UICheckboxExtern m_chkGoodsTypeWing;

	[SerializeField]
	private UICheckboxExtern m_chkGoodsTypePrecious;

	[SerializeField]
	private UICheckboxExtern m_chkGoodsTypeCoinAll;

	[SerializeField]
	private UICheckboxExtern m_chkGoodsTypeCoinMB;

	[SerializeField]
	private UICheckboxExtern m_chkGoodsTypeCoinGlod;

	[SerializeField]
	private Camera m_MainCamera;

	[SerializeField]
	private PlayerScrutinizeControl m_PlayerControl;

	[SerializeField]
	private Transform m_PlayerTL;

	[SerializeField]
	private Transform m_PlayerBR;

	[SerializeField]
	private UIMall_SearchGoods m_UISearchGoods;

	[SerializeField]
	private MallGoodsGrid m_MallGoodsGrid;

	[SerializeField]
	private Transform m_UseFilterTL;

	[SerializeField]
	private Transform m_UseFilterBR;

	[SerializeField]
	private Transform m_BuyCoatTL;

	[SerializeField]
	private Transform m_BuyCoatBR;

	[SerializeField]
	private Transform m_SaveRoleTL;

	[SerializeField]
	private Transform m_SaveRoleBR;

	[SerializeField]
	private UIMall_Help m_HelpUI;

	[SerializeField]
	private MallUI_SharePhotoCtrl m_SharePhotoCtrl;

	[SerializeField]
	private Transform m_ShareDock;

	/// <summary>
	/// Last item passed to ProcDress, exposed as ClickedGoods; ClearData, undress, buy and desire
	/// actions reset it to null.
	/// </summary>
	private CItemInfo m_clickedGoods;

	/// <summary>
	/// Seconds accumulated since the last save-effect check in Update; it goes back to zero each
	/// time it reaches 0.5.
	/// </summary>
	private float m_fIntervalSaveEffect;

	/// <summary>
	/// Window that opened the mall, read from WndData.ExData in OnShowWnd; ProcExitMall uses it to
	/// decide where to go back. A show with null ExData keeps the previous value.
	/// </summary>
	private UIFlag m_FromWhere;

	/// <summary>
	/// True while a ProcDress body is running; both DressGoodsUnit and ProcDress ignore new dress
	/// requests while it is set.
	/// </summary>
	private bool m_bProcDressing;

	/// <summary>
	/// Set by ProcBefroeHideWind and cleared in OnShowWnd, so OnHideWnd starts a revert only when
	/// no exit path has already started one.
	/// </summary>
	private bool m_bHasRevert;

	private NewPlayer m_playerMain;

	/// <summary>
	/// Opposite-gender preview model, created on the first gender switch in ChangeRoleModel and
	/// destroyed in ProcBefroeHideWind.
	/// </summary>
	private NewPlayer m_playerOtherSex;

	/// <summary>
	/// Gender of the main player's role, set in _InitMallControl; CurrentPlayer and ChangeRoleModel
	/// compare the gender filter against it.
	/// </summary>
	private Sex_Type m_sexyTypeSelf;

	/// <summary>
	/// Move type the main player had before OnShowWnd replaced it; OnHideWnd restores it.
	/// </summary>
	private PlayerMoveType m_LastPlayerMoveType;

	/// <summary>
	/// Type filter last applied to the grid; _RefreshMallGoods skips the redraw when the new
	/// request matches this and mLastGoodsCoinType. Null means nothing has been applied yet.
	/// </summary>
	private GoodsType[] mLastGoodsType;

	/// <summary>
	/// Type filter currently shown, reapplied by OnClick_MenuBK.
	/// </summary>
	private GoodsType[] mCurGoodsType;

	private GoodsCoinCategory mLastGoodsCoinType;

	/// <summary>
	/// Coin filter chosen with the coin checkboxes; every category handler passes it to
	/// _RefreshMallGoods.
	/// </summary>
	private GoodsCoinCategory mCurGoodsCoinType;

	private MallFitting m_MallFitting = new MallFitting();

	public MallFitting Fitting => m_MallFitting;

	public CItemInfo ClickedGoods => m_clickedGoods;

	/// <summary>
	/// Yields the main player when the gender filter equals the player's own gender, otherwise the
	/// opposite-gender model, which is null until ChangeRoleModel has created it.
	/// </summary>
	private NewPlayer CurrentPlayer
	{
		get
		{
			if (MallGenderFilter.GenderFilter == m_sexyTypeSelf)
			{
				return m_playerMain;
			}
			return m_playerOtherSex;
		}
	}

	/// <summary>
	/// Registers the network handlers, then requests the goods list; the reply reaches
	/// OnGetGoodsResult, which fills the grid.
	/// </summary>
	private void Start()
	{
		RegisterMsg();
		MallGoodsData.Request();
	}

	/// <summary>
	/// Each frame the cart badge and effects follow MallCartData.Count, and the label is emptied
	/// when the cart is empty.
	/// </summary>
	private void Update()
	{
		if (MallCartData.Count > 0)
		{
			m_BubbleEffect.SetActive(value: true);
			m_CartEffect.SetActive(value: true);
			m_lblGoodsCount.text = MallCartData.Count.ToString();
		}
		else
		{
			m_BubbleEffect.SetActive(value: false);
			m_CartEffect.SetActive(value: false);
			m_lblGoodsCount.text = string.Empty;
		}
		// While fitting is valid the need-buy list is checked at most every 0.5 s, about every 30
		// frames at 60 fps, and the save effect is shown only if something fitted still needs
		// buying. When fitting is invalid the effect is hidden and the timer is left as it is.
		if (Fitting.IsValid())
		{
			m_fIntervalSaveEffect += Time.deltaTime;
			if (0.5f <= m_fIntervalSaveEffect)
			{
				m_fIntervalSaveEffect = 0f;
				bool active = false;
				List<ushort> needBuyList = Fitting.GetNeedBuyList();
				if (needBuyList.Count > 0)
				{
					active = true;
				}
				m_SaveEffect.SetActive(active);
			}
		}
		else
		{
			m_SaveEffect.SetActive(value: false);
		}
	}

	private void RegisterMsg()
	{
		NetObserver.AddNetMsgProcessor(GameMsgType.OP_NotifyRolePtInfo, OnRefreshPt);
		NetObserver.AddNetMsgProcessor(GameMsgType.OP_RefreshMoneyInfoNotify, OnRefreshMoney);
		NetObserver.AddNetMsgProcessor(GameMsgType.OP_NotifyRolePtBindInfo, OnRefreshPtBind);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MALL_GETGOODSRESULT, OnGetGoodsResult);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MALL_BUYRESULT, OnBuyResult);
		NetObserver.AddNetMsgProcessor(GameMsgType.OP_NotifyFinFirstChargeGift, OnGetFirstReChargeGift);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MALL_EnterMallRes, OnEnterMallRemaind);
		NetObserver.AddNetMsgProcessor(GameMsgType.OP_QQ_qzone_Weixin_First_Res, OnCanSocialShareFirst);
	}

	/// <summary>
	/// ExData is unboxed as an int and cast to UIFlag. When entered from a room or live room while
	/// a RoomScene exists, RoomData.HasInEquip is set and an InEquip message carries the room type;
	/// OnHideWnd clears the flag and ProcExitMall sends the matching OutEquip.
	/// </summary>
	public override void OnShowWnd(WndData wndData)
	{
		if (wndData.ExData != null)
		{
			m_FromWhere = (UIFlag)(int)wndData.ExData;
			if ((m_FromWhere == UIFlag.UI_Room || m_FromWhere == UIFlag.UI_LiveRoom) && CSceneBehaviour.Current != null)
			{
				RoomScene component = CSceneBehaviour.Current.gameObject.GetComponent<RoomScene>();
				if (component != null)
				{
					RoomData.HasInEquip = true;
					GameMsg_C2S_InEquip msg = new GameMsg_C2S_InEquip
					{
						m_nRoomType = (byte)RoomData.RoomType
					};
					MainLogic.SendMsg(msg);
				}
			}
			else if (m_FromWhere == UIFlag.UI_AmusementRoom && AmusementUI_Control.amusementcontrol != null)
			{
				AmusementUI_Control.amusementcontrol.RequestStopPose();
			}
		}
		m_playerMain = NewPlayer.MainPlayer;
		// The current move type is saved before the system default replaces it, so OnHideWnd can
		// restore it.
		m_LastPlayerMoveType = m_playerMain.PlayerMoveType;
		m_playerMain.PlayerMoveType = StaticData.SysMgr.m_DefPlayerMoveType;
		m_playerMain.ChangeClothToTransform(change: false);
		_InitMallControl();
		// The EnterMall request goes out only while MainLogic.FirstEnterMall is set, and the flag
		// is cleared right after; the awaited response type is handled by OnEnterMallRemaind.
		if (MainLogic.FirstEnterMall)
		{
			GameMsg_C2S_EnterMall msg2 = new GameMsg_C2S_EnterMall();
			MainLogic.SendMsg(msg2);
			MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_MALL_EnterMallRes);
		}
		MainLogic.FirstEnterMall = false;
		// During the filter guide step, the two world anchors around the filter button are
		// projected to screen points to frame the guide bubble.
		if (MainLogic.ProcGuideStep == ProcGuide.Mall_ToUseFilter)
		{
			Vector3 screenTL = m_MainCamera.WorldToScreenPoint(m_UseFilterTL.position);
			Vector3 screenBR = m_MainCamera.WorldToScreenPoint(m_UseFilterBR.position);
			string tipsContent = SystemTips.GetTipsContent("ProcGuide_ToUseFilter");
			ProcGuideControl.ShowGuide(screenTL, screenBR, BubblePos.BL, tipsContent);
		}
		// Cleared on every show so the next hide or exit reverts the fitting again.
		m_bHasRevert = false;
		// InitSharePhoto sets the inherited m_bReadyShow only after the share photo controller
		// finishes initialising.
		StartCoroutine(InitSharePhoto());
		InitPhotoCaptureControl();
		AddEventListerer();
		base.OnShowWnd(wndData);
	}

	private void AddEventListerer()
	{
		Messenger<ShareUIFlag>.AddListener("ShareSuc", OnShareHandler);
	}

	private void RemoveEventListener()
	{
		Messenger<ShareUIFlag>.RemoveListener("ShareSuc", OnShareHandler);
	}

	/// <summary>
	/// Reacts only to mall shares. Two independent states are checked: the general share state
	/// sends a plain social-share message, and the mall share state sends an activity share listing
	/// the fitted clothes.
	/// </summary>
	private void OnShareHandler(ShareUIFlag uiFlag)
	{
		if (uiFlag == ShareUIFlag.Mall)
		{
			bool shareState = ShareData.GetShareState(ShareUIFlag.None);
			if (shareState)
			{
				GameMsg_C2S_SocialShare msg = new GameMsg_C2S_SocialShare();
				MainLogic.SendMsg(msg);
			}
			bool shareState2 = ShareData.GetShareState(ShareUIFlag.Mall);
			if (shareState2)
			{
				ActivityMallShareData activityData = new ActivityMallShareData();
				PlayerItem roleItem = NewPlayer.MainPlayer.RoleItem;
				if (roleItem != null)
				{
					foreach (KeyValuePair<ItemCloth_Type, ushort> currentFittingCloth in m_MallFitting.CurrentFittingCloths)
					{
						CEquipItem currentEquip = roleItem.GetCurrentEquip(currentFittingCloth.Key);
						// A zero value marks an empty fitting slot and is skipped. A fitted item
						// is listed when its slot has no equip or holds a different item type:
						// fitting 120 over an equipped 120 is left out, while fitting 120 over 95
						// is listed.
						if (currentFittingCloth.Value != 0 && (currentEquip == null || currentEquip.m_ItemInfo.m_nType != currentFittingCloth.Value))
						{
							activityData.m_ListFittingCloth.Add(currentFittingCloth.Value);
						}
					}
				}
				MainLogic.SendMsg(new GameMsg_C2S_ActivitySocialShare
				{
					m_nUIFlag = 1,
					m_SocialData = activityData
				});
			}
		}
	}

	/// <summary>
	/// Detaches any existing capture first, so calls from OnShowWnd and from the share reply do not
	/// stack. With the mall share state on and share info present, it attaches the camera-based
	/// capture with gender-specific text and the start and end callbacks; otherwise it attaches the
	/// plain capture.
	/// </summary>
	private void InitPhotoCaptureControl()
	{
		PhotoCaptureControl.DettachPhotoCapture();
		bool shareState = ShareData.GetShareState(ShareUIFlag.Mall);
		if (shareState)
		{
			CMallShareActivity mallShareInfo = AllActivityData.m_MallShareActivitiInfo.m_MallShareInfo;
			if (mallShareInfo != null)
			{
				string shareUserText = mallShareInfo.m_strShareTextFemale;
				if (NewPlayer.MainPlayer.RoleAttr.IsBoy)
				{
					shareUserText = mallShareInfo.m_strShareTextMale;
				}
				PhotoCaptureControl.AttachPhotoCaptureCamera(m_ShareDock, m_SharePhotoCtrl.GetSharePhotoCamera(), m_SharePhotoCtrl.GetRoleCamTopLeftDock(), m_SharePhotoCtrl.GetRoleCamBottomRightDock(), OnStartPhotoCapture, OnEndPhotoCapture, shareUserText, mallShareInfo.m_strActionName);
			}
		}
		else
		{
			PhotoCaptureControl.AttachPhotoCapture(m_ShareDock, initClipBrds: true, null, null);
		}
	}

	/// <summary>
	/// Advances the controller's enumerator one step per frame, ignoring its yielded values, then
	/// marks the window ready to show.
	/// </summary>
	private IEnumerator InitSharePhoto()
	{
		IEnumerator itor = m_SharePhotoCtrl.InitSharePhoto();
		while (itor.MoveNext())
		{
			yield return null;
		}
		m_bReadyShow = true;
	}

	/// <summary>
	/// The revert runs on MainGame.maingame so its lifetime does not depend on this window's
	/// GameObject. It is skipped if an exit path already set m_bHasRevert. The UI role cameras of
	/// both models are destroyed, the share texture is released and the share listener is removed,
	/// pairing with OnShowWnd.
	/// </summary>
	public override void OnHideWnd()
	{
		RoomData.HasInEquip = false;
		ClearFilterState();
		if (!m_bHasRevert && m_playerMain != null)
		{
			MainGame.maingame.StartCoroutine(ProcBefroeHideWind());
		}
		if (m_playerMain != null)
		{
			m_playerMain.PlayerMoveType = m_LastPlayerMoveType;
			m_playerMain.DestroyUIRoleCamera();
		}
		if (m_playerOtherSex != null)
		{
			m_playerOtherSex.DestroyUIRoleCamera();
		}
		m_SharePhotoCtrl.ReleaseBGTexture();
		PhotoCaptureControl.DettachPhotoCapture();
		RemoveEventListener();
		// Any nonzero guide step means a guide overlay may be up, so it is hidden with the window.
		if (MainLogic.ProcGuideStep != 0)
		{
			ProcGuideControl.HideGuide();
		}
		base.OnHideWnd();
	}

	/// <summary>
	/// Builds a UI role camera framed between the m_PlayerTL and m_PlayerBR anchors, makes the
	/// scrutinize control follow the player, and starts fitting on it. A null player is only
	/// logged.
	/// </summary>
	private void _SetShowPlayer(NewPlayer playerShow)
	{
		if (null != playerShow)
		{
			playerShow.CreateUIRoleCamera(m_PlayerTL.position, m_PlayerBR.position, m_MainCamera);
			m_PlayerControl.TargetPlayer = playerShow;
			Fitting.BeginFitting(playerShow);
		}
		else
		{
			Debug.LogError("_SetShowPlayer() error: player is null.");
		}
	}

	/// <summary>
	/// Order matters: selection and cart are cleared and badge slots reset before balances are read
	/// from the role attributes. The gender is then derived from IsBoy, and ChangeRoleByGender ends
	/// by loading the goods list.
	/// </summary>
	private void _InitMallControl()
	{
		ClearData();
		MallCartData.Clear();
		_InitData_Badge();
		SetRechargeBtn();
		SetCoinMValue(m_playerMain.RoleAttr.Pt.ToString());
		SetCoinGValue(m_playerMain.RoleAttr.Money.ToString());
		SetCoinMbindValue(m_playerMain.RoleAttr.PtBind.ToString());
		m_sexyTypeSelf = ((!m_playerMain.RoleAttr.IsBoy) ? Sex_Type.Female : Sex_Type.Male);
		ChangeRoleByGender(m_sexyTypeSelf);
	}

	public void ClearData()
	{
		m_clickedGoods = null;
	}

	/// <summary>
	/// Puts both checkbox groups back on "all" and nulls the last type filter, so the next refresh
	/// with a non-null type array always redraws.
	/// </summary>
	private void ClearFilterState()
	{
		m_chkGoodsTypeAll.CheckedGradually = true;
		m_chkGoodsTypeCoinAll.CheckedGradually = true;
		mLastGoodsType = null;
		mLastGoodsCoinType = GoodsCoinCategory.None;
		mCurGoodsType = null;
		mLastGoodsCoinType = GoodsCoinCategory.None;
	}

	private void _InitData_Badge()
	{
		// Resets every badge slot's UI; the ushort counter is enough for the inspector-sized
		// array.
		for (ushort num = 0; num < m_arrMallBadgeGrid.Length; num = (ushort)(num + 1))
		{
			m_arrMallBadgeGrid[num].InitBadgeGrid();
		}
	}

	/// <summary>
	/// A null message is ignored. The direct cast relies on the processor being registered only for
	/// this message class; the two handlers below follow the same pattern.
	/// </summary>
	private void OnRefreshPt(GameMsgBase msg)
	{
		GameMsg_S2C_RefreshPt gameMsg_S2C_RefreshPt = (GameMsg_S2C_RefreshPt)msg;
		if (gameMsg_S2C_RefreshPt != null)
		{
			SetCoinMValue(gameMsg_S2C_RefreshPt.nPt.ToString());
		}
	}

	private void OnRefreshMoney(GameMsgBase msg)
	{
		GameMsg_S2C_RefreshMoney gameMsg_S2C_RefreshMoney = (GameMsg_S2C_RefreshMoney)msg;
		if (gameMsg_S2C_RefreshMoney != null)
		{
			SetCoinGValue(gameMsg_S2C_RefreshMoney.nMoney.ToString());
		}
	}

	private void OnRefreshPtBind(GameMsgBase msg)
	{
		GameMsg_S2C_RefreshPtBind gameMsg_S2C_RefreshPtBind = (GameMsg_S2C_RefreshPtBind)msg;
		if (gameMsg_S2C_RefreshPtBind != null)
		{
			SetCoinMbindValue(gameMsg_S2C_RefreshPtBind.nPtBind.ToString());
		}
	}

	/// <summary>
	/// Shows an OK tip about the currency when the server sets m_bNotify and the iOS hide flag is
	/// off.
	/// </summary>
	private void OnEnterMallRemaind(GameMsgBase msg)
	{
		GameMsg_S2C_EnterMallRes gameMsg_S2C_EnterMallRes = (GameMsg_S2C_EnterMallRes)msg;
		if (gameMsg_S2C_EnterMallRes.m_bNotify && !StaticData.SysMgr.m_bHideForIos)
		{
			string tipsContent = SystemTips.GetTipsContent("Goods_MoneyWillBeClear");
			if (!StaticData.SysMgr.m_bHideForIos)
			{
				TipsBoxControl.ShowOKTipsBox(tipsContent, null);
			}
		}
	}

	private void SetCoinMValue(string coin)
	{
		m_lblMValue.text = coin;
	}

	private void SetCoinGValue(string coin)
	{
		m_lblGValue.text = coin;
	}

	private void SetCoinMbindValue(string coin)
	{
		m_lblMbindValue.text = coin;
	}

	/// <summary>
	/// Returns without effect until goods data is loaded. Start's request and the gender switch
	/// both end here, so the grid is filled by whichever call comes after the data arrives. It
	/// always resets to the "all" type and coin filter.
	/// </summary>
	private void _LoadMallGoods()
	{
		if (!MallGoodsData.IsGoodsLoaded)
		{
			return;
		}
		LoadingControl.ShowLoading(show: true);
		ClearFilterState();
		_UpdateGoodsType(SystemTips.GetTipsContent("Goods_All"), "quanbu");
		_RefreshMallGoods(GoodsCategory.All.GoodsTypes, GoodsCoinCategory.ALL);
		LoadingControl.ShowLoading(show: false);
	}

	private void OnGetGoodsResult(GameMsgBase msg)
	{
		_LoadMallGoods();
	}

	/// <summary>
	/// Only a result of 0 with nBuyFromType 1 clears the selection and redraws the grid; other
	/// results leave the window unchanged.
	/// </summary>
	private void OnBuyResult(GameMsgBase msg)
	{
		GameMsg_S2C_MallMallBuyResult gameMsg_S2C_MallMallBuyResult = (GameMsg_S2C_MallMallBuyResult)msg;
		if (gameMsg_S2C_MallMallBuyResult.nResult == 0 && gameMsg_S2C_MallMallBuyResult.nBuyFromType == 1)
		{
			ClearData();
			m_MallGoodsGrid.RefreshList();
		}
	}

	/// <summary>
	/// An empty dictionary opens nothing; otherwise the cart window receives the goods, cart type
	/// and this control.
	/// </summary>
	private void _ShowUI_MallCart(Dictionary<ushort, MallGood> dicMallGoods, CartControl.CartType nCartType)
	{
		if (dicMallGoods.Count > 0)
		{
			MallCartParam mallCartParam = new MallCartParam();
			mallCartParam.CartGoods = dicMallGoods;
			mallCartParam.CartType = nCartType;
			mallCartParam.UIMallCtl = this;
			UIMgr.ShowUISync(UIFlag.UI_MallCart, mallCartParam);
		}
	}

	/// <summary>
	/// Collects the fitted items that still need buying and are present in MallGoodsData; unknown
	/// item types are dropped. The guide step advances and the cart opens only when at least one
	/// item remains.
	/// </summary>
	private void OnClick_SaveImage()
	{
		Dictionary<ushort, MallGood> dictionary = new Dictionary<ushort, MallGood>();
		List<ushort> needBuyList = Fitting.GetNeedBuyList();
		foreach (ushort item in needBuyList)
		{
			MallGood mallGoods = MallGoodsData.GetMallGoods(item);
			if (mallGoods != null)
			{
				dictionary[item] = mallGoods;
			}
		}
		if (dictionary.Count != 0)
		{
			if (MainLogic.ProcGuideStep == ProcGuide.Mall_ToSaveRole)
			{
				MainLogic.ProcGuideStep = ProcGuide.Cart_ToPayGoods;
				MainLogic.ReportProcGuideStep();
			}
			_ShowUI_MallCart(dictionary, CartControl.CartType.SaveCurrent);
		}
	}

	private void OnClickMallHelpBtn()
	{
		m_HelpUI.gameObject.SetActive(value: true);
		m_HelpUI.SetHelp(MallGoodsData.m_strMallHelpTitle, MallGoodsData.m_strMallHelpContent);
	}

	/// <summary>
	/// m_bHasRevert is set before the first yield so a hide during the coroutine will not start a
	/// second revert. The field is nulled before DestroyPlayer runs, so other code sees no
	/// opposite-gender model while it is being destroyed.
	/// </summary>
	private IEnumerator ProcBefroeHideWind()
	{
		m_bHasRevert = true;
		LoadingControl.ShowLoading(show: true);
		IEnumerator itor = Fitting.Revert(m_playerMain, false);
		while (itor.MoveNext())
		{
			yield return null;
		}
		Fitting.EndFitting(m_playerMain);
		if (m_playerOtherSex != null)
		{
			Fitting.EndFitting(m_playerOtherSex);
			NewPlayer tempMale = m_playerOtherSex;
			m_playerOtherSex = null;
			itor = tempMale.DestroyPlayer();
			while (itor.MoveNext())
			{
				yield return null;
			}
		}
		LoadingControl.ShowLoading(show: false);
	}

	/// <summary>
	/// A non-empty cart takes precedence over unsaved fitting; either case asks for confirmation
	/// before ProcExitMall, otherwise the mall exits at once.
	/// </summary>
	private void OnClick_Return()
	{
		if (MallCartData.Data.Count > 0)
		{
			TipsBoxControl.ShowYesNoTipsBox(SystemTips.GetTipsContent("Goods_ExitMall_RemindCart"), ProcExitMall);
			return;
		}
		List<ushort> needBuyList = Fitting.GetNeedBuyList();
		if (needBuyList.Count > 0)
		{
			TipsBoxControl.ShowYesNoTipsBox(SystemTips.GetTipsContent("Goods_ExitMall_RemindFitting"), ProcExitMall);
		}
		else
		{
			ProcExitMall();
		}
	}

	/// <summary>
	/// The revert coroutine starts and routing continues in the same frame without waiting for it.
	/// In a world scene, World and Activity origins leave the building, a Lobby origin switches
	/// building, and other origins do nothing more. In a room scene, a quit room is destroyed and
	/// the player sent back to the lobby. Otherwise the origin window is reopened, after an
	/// OutEquip message for room and live-room origins. Without a current scene nothing follows the
	/// revert.
	/// </summary>
	private void ProcExitMall()
	{
		MainGame.maingame.StartCoroutine(ProcBefroeHideWind());
		if (CSceneBehaviour.Current != null)
		{
			WorldScene component = CSceneBehaviour.Current.gameObject.GetComponent<WorldScene>();
			if (component != null)
			{
				if (m_FromWhere == UIFlag.UI_World || m_FromWhere == UIFlag.UI_Activity)
				{
					component.LeaveBuilding(UIID);
				}
				else if (m_FromWhere == UIFlag.UI_Lobby)
				{
					SwitchInfo switchInfo = new SwitchInfo(UIID, m_FromWhere);
					component.SwitchBuilding(switchInfo);
				}
				return;
			}
			RoomScene component2 = CSceneBehaviour.Current.gameObject.GetComponent<RoomScene>();
			if (component2 != null)
			{
				if (RoomData.HasQuit)
				{
					BackToWorldData backToWorldData = new BackToWorldData();
					backToWorldData.m_strTips = RoomData.QuitTips();
					RoomData.DestroyRoom();
					MainGame.maingame.StartCoroutine(MainLogic.BackToWorld(UIFlag.UI_Lobby, backToWorldData));
				}
				else
				{
					if (m_FromWhere == UIFlag.UI_Room || m_FromWhere == UIFlag.UI_LiveRoom)
					{
						GameMsg_C2S_OutEquip msg = new GameMsg_C2S_OutEquip
						{
							m_nRoomType = (byte)RoomData.RoomType
						};
						MainLogic.SendMsg(msg);
					}
					UIMgr.ShowUISync(m_FromWhere, null, UIID);
				}
			}
			else
			{
				UIMgr.ShowUISync(m_FromWhere, null, UIID);
			}
		}
	}

	/// <summary>
	/// Advances the filter guide step if it is active, then sends "OnClick" to the submenu state
	/// machine; _HideSubMenu closes it with "in".
	/// </summary>
	private void OnClick_UseFilter()
	{
		if (MainLogic.ProcGuideStep == ProcGuide.Mall_ToUseFilter)
		{
			MainLogic.ProcGuideStep = ProcGuide.Mall_ToFilterCoat;
			MainLogic.ReportProcGuideStep();
		}
		m_FSMSubMenu.SendEvent("OnClick");
	}

	private void OnClick_UICart()
	{
		_ShowUI_MallCart(MallCartData.Data, CartControl.CartType.Default);
	}

	/// <summary>
	/// With goods in the cart the player must confirm first, because leaving for the item bag runs
	/// the full revert.
	/// </summary>
	private void OnClick_ItemBag()
	{
		if (MallCartData.Data.Count > 0)
		{
			TipsBoxControl.ShowYesNoTipsBox(SystemTips.GetTipsContent("Goods_ExitMall_RemindCart"), SwitchUIToItemBag);
		}
		else
		{
			SwitchUIToItemBag();
		}
	}

	private void SwitchUIToItemBag()
	{
		MainGame.maingame.StartCoroutine(EnterItemBag());
	}

	/// <summary>
	/// The revert runs inline, so the item bag opens only after the fitting is reverted and the
	/// opposite-gender model destroyed; because that sets m_bHasRevert, the following hide does not
	/// revert again.
	/// </summary>
	private IEnumerator EnterItemBag()
	{
		LoadingControl.ShowLoading(show: true);
		IEnumerator itor = ProcBefroeHideWind();
		while (itor.MoveNext())
		{
			yield return null;
		}
		itor = UIMgr.ShowUIAsync(UIFlag.UI_ItemBag, UIFlag.UI_Mall, UIID);
		while (itor.MoveNext())
		{
			yield return null;
		}
		LoadingControl.ShowLoading(show: false);
	}

	private void OnClick_SearchGoods()
	{
		m_UISearchGoods.gameObject.SetActive(value: true);
	}

	/// <summary>
	/// Whitespace-only input is ignored; otherwise the untrimmed text goes to the grid search.
	/// </summary>
	public void ProcSearchGoodsName(string strText)
	{
		if (!string.IsNullOrEmpty(strText.Trim()))
		{
			m_MallGoodsGrid.RefreshGoods_ByGoodsName(strText);
		}
	}

	/// <summary>
	/// If recharge is closed, shows a tip. If first-recharge is enabled and the player has not made
	/// one yet, opens the first-recharge window. Every other case requests recharge directly.
	/// </summary>
	private void OnClick_Charge()
	{
		if (!StaticData.SysMgr.m_RechargeOpen)
		{
			TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("Recharge_RechargeNotOpen"));
		}
		else if (StaticData.SysMgr.m_FirstRechargeOpen)
		{
			if (NewPlayer.MainPlayer.RoleAttr.HasFirstReCharge)
			{
				MainLogic.RequestRecharge();
			}
			else
			{
				UIMgr.ShowUISync(UIFlag.UI_FirstRecharge);
			}
		}
		else
		{
			MainLogic.RequestRecharge();
		}
	}

	/// <summary>
	/// m_OpenCharge decides whether the button's parent is shown. The first-recharge label, with
	/// the coin icon hidden, is used until the role has made its first recharge.
	/// </summary>
	private void SetRechargeBtn()
	{
		if (StaticData.SysMgr.m_OpenCharge)
		{
			m_RechargeBtnWord.transform.parent.gameObject.SetActive(value: true);
			if (StaticData.SysMgr.m_FirstRechargeOpen && !NewPlayer.MainPlayer.RoleAttr.HasFirstReCharge)
			{
				m_RechargeBtnWord.text = SystemTips.GetTipsContent("Goods_FirstRecharge");
				m_RechageBtnCoin.SetActive(value: false);
			}
			else
			{
				m_RechargeBtnWord.text = SystemTips.GetTipsContent("Goods_Recharge");
				m_RechageBtnCoin.SetActive(value: true);
			}
		}
		else
		{
			m_RechargeBtnWord.transform.parent.gameObject.SetActive(value: false);
		}
	}

	/// <summary>
	/// Switches the label to the regular recharge text once the first-charge gift notice arrives.
	/// </summary>
	private void OnGetFirstReChargeGift(GameMsgBase msg)
	{
		m_RechargeBtnWord.text = SystemTips.GetTipsContent("Goods_Recharge");
	}

	private void OnClick_RevertImage()
	{
		MainGame.maingame.StartCoroutine(ProcWhileRestore());
	}

	/// <summary>
	/// Reverts the fitting of whichever model is shown, then clears the selection, redraws the grid
	/// and resets the badge slots to match.
	/// </summary>
	private IEnumerator ProcWhileRestore()
	{
		LoadingControl.ShowLoading(show: true);
		IEnumerator itor = Fitting.RevertCurrentPlayer(false);
		while (itor.MoveNext())
		{
			yield return null;
		}
		ClearData();
		m_MallGoodsGrid.RefreshList();
		_InitData_Badge();
		LoadingControl.ShowLoading(show: false);
	}

	/// <summary>
	/// Clicking a filled badge slot takes that badge off; clicks on empty slots do nothing.
	/// </summary>
	private void OnClick_Badge(GameObject badgeObj)
	{
		MallBadgeGrid component = badgeObj.GetComponent<MallBadgeGrid>();
		if (null != component && component.BadgeItem != null)
		{
			MainGame.maingame.StartCoroutine(ProcUndress(component.BadgeItem));
		}
	}

	private void OnClick_ChangeRoles()
	{
		if (MallGenderFilter.GenderFilter == Sex_Type.Male)
		{
			ChangeRoleByGender(Sex_Type.Female);
		}
		else
		{
			ChangeRoleByGender(Sex_Type.Male);
		}
	}

	private void ChangeRoleByGender(Sex_Type sexType)
	{
		StartCoroutine(ChangeRoleModel(sexType));
	}

	/// <summary>
	/// The filter is set first so CurrentPlayer reflects the new gender. The opposite-gender model
	/// is built once, with the player's skin colour, moved to x = -10000 and awaited until its body
	/// exists. For example, a female player switching to male gets a brief named "Boy" with
	/// m_bIsBoy true.
	/// </summary>
	private IEnumerator ChangeRoleModel(Sex_Type sexType)
	{
		MallGenderFilter.GenderFilter = sexType;
		if (sexType != m_sexyTypeSelf && m_playerOtherSex == null)
		{
			LoadingControl.ShowLoading(show: true);
			BriefAttr brief = new BriefAttr();
			if (m_sexyTypeSelf != Sex_Type.Male)
			{
				brief.m_strRoleName = "Boy";
				brief.m_bIsBoy = true;
			}
			else
			{
				brief.m_strRoleName = "Girl";
				brief.m_bIsBoy = false;
			}
			brief.m_nSkinColor = NewPlayer.MainPlayer.RoleAttr.SkinColor;
			m_playerOtherSex = NewPlayer.CreateOtherPlayer(brief, false, false, null, null);
			Vector3 pos = m_playerOtherSex.transform.position;
			m_playerOtherSex.transform.position = new Vector3(-10000f, pos.y, pos.z);
			while (!m_playerOtherSex.BodyCreated)
			{
				yield return null;
			}
			LoadingControl.ShowLoading(show: false);
		}
		m_iconGender.spriteName = ((sexType == Sex_Type.Male) ? "nv_2" : "nan_2");
		// Only one UI role camera is kept: the other model's camera is destroyed before the shown
		// player gets its own. Switching to the opposite-gender model replays every fitted slot on
		// it through ChangeMoveAnimation.
		if (sexType == m_sexyTypeSelf)
		{
			if (null != m_playerOtherSex)
			{
				m_playerOtherSex.DestroyUIRoleCamera();
			}
			_SetShowPlayer(m_playerMain);
		}
		else
		{
			m_playerMain.DestroyUIRoleCamera();
			_SetShowPlayer(m_playerOtherSex);
			if (m_playerOtherSex.RoleStyle != null)
			{
				foreach (ItemCloth_Type key in m_MallFitting.CurrentFittingCloths.Keys)
				{
					m_playerOtherSex.RoleStyle.ChangeMoveAnimation(m_MallFitting.CurrentFittingCloths[key], key);
				}
			}
		}
		// Clears the selection and reloads the goods list with the "all" filter after each switch.
		ClearData();
		_LoadMallGoods();
	}

	/// <summary>
	/// The guide moves to the save step even if the dress request is then ignored because another
	/// dress is still running.
	/// </summary>
	public void DressGoodsUnit(MallGoodsItem goodsUnit)
	{
		if (null == goodsUnit)
		{
			Debug.LogError("Unbelievable! The clicked goods unit is null.");
			return;
		}
		if (MainLogic.ProcGuideStep == ProcGuide.Mall_ToBuyCoat)
		{
			MainLogic.ProcGuideStep = ProcGuide.Mall_ToSaveRole;
			MainLogic.ReportProcGuideStep();
			Vector3 screenTL = m_MainCamera.WorldToScreenPoint(m_SaveRoleTL.position);
			Vector3 screenBR = m_MainCamera.WorldToScreenPoint(m_SaveRoleBR.position);
			string tipsContent = SystemTips.GetTipsContent("ProcGuide_ToSaveRole");
			ProcGuideControl.ShowGuide(screenTL, screenBR, BubblePos.TL, tipsContent);
		}
		if (!m_bProcDressing)
		{
			MainGame.maingame.StartCoroutine(ProcDress(goodsUnit.ItemInfo));
		}
	}

	private void OnDownPackageCallBk()
	{
		GlobalFunc.ShowDownloadPackage();
	}

	/// <summary>
	/// The flag is checked here as well because TryOnHotCommend calls ProcDress directly. For a
	/// cloth that is not new under the new package type, a download prompt is shown but the try-on
	/// still proceeds. Items that are neither cloth nor badge only trigger the grid refresh.
	/// </summary>
	private IEnumerator ProcDress(CItemInfo itemInfo)
	{
		if (itemInfo != null && !m_bProcDressing)
		{
			m_bProcDressing = true;
			m_clickedGoods = itemInfo;
			if (itemInfo.IsCloth())
			{
				if (GlobalValue.s_PackageType == Package_Type.New && !m_clickedGoods.m_bIsNew)
				{
					string packageSize = GlobalValue.PackageSize;
					TipsBoxControl.ShowYesNoTipsBox(SystemTips.GetTipsContent("UpdateResource_DownTips", string.Empty, packageSize), OnDownPackageCallBk);
				}
				IEnumerator itor = ProcDress_Cloth(itemInfo);
				while (itor.MoveNext())
				{
					yield return null;
				}
			}
			else if (itemInfo.IsBadge())
			{
				IEnumerator itor = ProcDress_Badge(itemInfo);
				while (itor.MoveNext())
				{
					yield return null;
				}
			}
			m_MallGoodsGrid.RefreshList();
			m_bProcDressing = false;
		}
	}

	/// <summary>
	/// The cloth position from GetClothPos is cast to the slot type, and the icon and ExcludeItems
	/// are passed along to the fitting.
	/// </summary>
	private IEnumerator ProcDress_Cloth(CItemInfo itemInfo)
	{
		if (itemInfo != null)
		{
			ushort usItemType = itemInfo.m_nType;
			ItemCloth_Type nClothType = (ItemCloth_Type)itemInfo.GetClothPos();
			IEnumerator itor = Fitting.TryOnCloth(usItemType, nClothType, itemInfo.m_strIcon, itemInfo.ExcludeItems);
			while (itor.MoveNext())
			{
				yield return null;
			}
		}
	}

	/// <summary>
	/// The idle slot index from the fitting is used directly as an index into m_arrMallBadgeGrid,
	/// so it must fall within the array. The slot's UI is filled before the fitting puts the badge
	/// on.
	/// </summary>
	private IEnumerator ProcDress_Badge(CItemInfo itemInfo)
	{
		if (itemInfo != null)
		{
			int nBadgePos = Fitting.GetIdleBadgePos();
			m_arrMallBadgeGrid[nBadgePos].BadgePos = nBadgePos;
			IEnumerator itor = m_arrMallBadgeGrid[nBadgePos].SetBadgeItem(itemInfo);
			while (itor.MoveNext())
			{
				yield return null;
			}
			itor = Fitting.TryOnBadge(itemInfo.m_nType);
			while (itor.MoveNext())
			{
				yield return null;
			}
		}
	}

	public void UndressGoodsUnit(MallGoodsItem goodsUnit)
	{
		if (null != goodsUnit)
		{
			MainGame.maingame.StartCoroutine(ProcUndress(goodsUnit.ItemInfo));
		}
	}

	/// <summary>
	/// The selection is cleared even when itemInfo is null. The cloth position is computed before
	/// the type is checked, but only cloth items use it.
	/// </summary>
	private IEnumerator ProcUndress(CItemInfo itemInfo)
	{
		m_clickedGoods = null;
		if (itemInfo != null)
		{
			ushort usItemType = itemInfo.m_nType;
			ItemCloth_Type nClothType = (ItemCloth_Type)itemInfo.GetClothPos();
			if (itemInfo.IsCloth())
			{
				IEnumerator itor = Fitting.TryOffCloth(usItemType, nClothType);
				while (itor.MoveNext())
				{
					yield return null;
				}
			}
			else if (itemInfo.IsBadge())
			{
				IEnumerator itor = ProcUndress_Badge(usItemType);
				while (itor.MoveNext())
				{
					yield return null;
				}
			}
			m_MallGoodsGrid.RefreshList();
		}
	}

	private IEnumerator ProcUndress_Badge(ushort usItemType)
	{
		// Clears the badge slot holding usItemType (slot 0 if none matches). Badges fitted into
		// other slots are not touched here.
		int nBadgePos = 0;
		for (int i = 0; i < m_arrMallBadgeGrid.Length; i++)
		{
			if (m_arrMallBadgeGrid[i].BadgeItem != null && m_arrMallBadgeGrid[i].BadgeItem.m_nType == usItemType)
			{
				nBadgePos = i;
				break;
			}
		}
		m_arrMallBadgeGrid[nBadgePos].InitBadgeGrid();
		IEnumerator itor = Fitting.TryOffBadge(nBadgePos);
		while (itor.MoveNext())
		{
			yield return null;
		}
	}

	/// <summary>
	/// Adds an item type to the cart at most once, since repeated clicks on the same goods are
	/// ignored; Update shows the new count on the next frame.
	/// </summary>
	public void BuyMallGoods(MallGoodsItem goodsUnit)
	{
		m_clickedGoods = null;
		if (null != goodsUnit)
		{
			ushort itemType = goodsUnit.ItemInfo.m_nType;
			if (!MallCartData.ContainsKey(itemType))
			{
				MallCartData.Add(itemType);
			}
		}
	}

	/// <summary>
	/// Opens the desire window with the goods data of the clicked unit.
	/// </summary>
	public void DesireMallGoods(MallGoodsItem goodsUnit)
	{
		m_clickedGoods = null;
		if (null != goodsUnit)
		{
			UIMgr.ShowUISync(UIFlag.UI_Desire, goodsUnit.GoodsData);
		}
	}

	/// <summary>
	/// Each category handler sets the header text and icon, then refreshes with the chosen types
	/// and the current coin filter.
	/// </summary>
	private void OnActivateAll()
	{
		_UpdateGoodsType(SystemTips.GetTipsContent("Goods_All"), "quanbu");
		_RefreshMallGoods(GoodsCategory.All.GoodsTypes, mCurGoodsCoinType);
	}

	private void OnActivateBadge()
	{
		_UpdateGoodsType(SystemTips.GetTipsContent("Goods_Badge"), "huizhang");
		GoodsType[] arrGoodsType = new GoodsType[1]
		{
			GoodsType.BADGE
		};
		_RefreshMallGoods(arrGoodsType, mCurGoodsCoinType);
	}

	private void OnActivateClothes()
	{
		_UpdateGoodsType(SystemTips.GetTipsContent("Goods_Cloths"), "fuzhuang");
		_RefreshMallGoods(GoodsCategory.Cloths.GoodsTypes, mCurGoodsCoinType);
	}

	/// <summary>
	/// Choosing the coat category during the coat-filter guide step advances the guide to the buy
	/// step before refreshing.
	/// </summary>
	private void OnActivateCoat()
	{
		if (MainLogic.ProcGuideStep == ProcGuide.Mall_ToFilterCoat)
		{
			MainLogic.ProcGuideStep = ProcGuide.Mall_ToBuyCoat;
			MainLogic.ReportProcGuideStep();
		}
		_UpdateGoodsType(SystemTips.GetTipsContent("Goods_Coat"), "shangyi");
		GoodsType[] arrGoodsType = new GoodsType[1]
		{
			GoodsType.JACKET
		};
		_RefreshMallGoods(arrGoodsType, mCurGoodsCoinType);
	}

	private void OnActivateCoupon()
	{
		_UpdateGoodsType(SystemTips.GetTipsContent("Goods_Coupon"), "shouquan_1");
		GoodsType[] arrGoodsType = new GoodsType[1]
		{
			GoodsType.RECOMMEND
		};
		_RefreshMallGoods(arrGoodsType, mCurGoodsCoinType);
	}

	private void OnActivateHair()
	{
		_UpdateGoodsType(SystemTips.GetTipsContent("Goods_Hair"), "faxing");
		GoodsType[] arrGoodsType = new GoodsType[1]
		{
			GoodsType.HAIRSTYLE
		};
		_RefreshMallGoods(arrGoodsType, mCurGoodsCoinType);
	}

	private void OnActivateHot()
	{
		_UpdateGoodsType(SystemTips.GetTipsContent("Goods_Hot"), "remai");
		// A one-element array holding GoodsType's default value.
		GoodsType[] arrGoodsType = new GoodsType[1];
		_RefreshMallGoods(arrGoodsType, mCurGoodsCoinType);
	}

	private void OnActivateJewel()
	{
		_UpdateGoodsType(SystemTips.GetTipsContent("Goods_Decs"), "shipin");
		_RefreshMallGoods(GoodsCategory.Decs.GoodsTypes, mCurGoodsCoinType);
	}

	private void OnActivateNew()
	{
		_UpdateGoodsType(SystemTips.GetTipsContent("Goods_New"), "xinpin");
		GoodsType[] arrGoodsType = new GoodsType[1]
		{
			GoodsType.NEW
		};
		_RefreshMallGoods(arrGoodsType, mCurGoodsCoinType);
	}

	private void OnActivateOther()
	{
		_UpdateGoodsType(SystemTips.GetTipsContent("Goods_Other"), "qita");
		GoodsType[] arrGoodsType = new GoodsType[1]
		{
			GoodsType.OTHER
		};
		_RefreshMallGoods(arrGoodsType, mCurGoodsCoinType);
	}

	private void OnActivateProp()
	{
		_UpdateGoodsType(SystemTips.GetTipsContent("Goods_Props"), "daojv");
		_RefreshMallGoods(GoodsCategory.Props.GoodsTypes, mCurGoodsCoinType);
	}

	private void OnActivateRebate()
	{
		_UpdateGoodsType(SystemTips.GetTipsContent("Goods_Rebate"), "zhekou");
		GoodsType[] arrGoodsType = new GoodsType[1]
		{
			GoodsType.REBATE
		};
		_RefreshMallGoods(arrGoodsType, mCurGoodsCoinType);
	}

	private void OnActivateShoes()
	{
		_UpdateGoodsType(SystemTips.GetTipsContent("Goods_Shoes"), "xiezi");
		GoodsType[] arrGoodsType = new GoodsType[1]
		{
			GoodsType.SHOES
		};
		_RefreshMallGoods(arrGoodsType, mCurGoodsCoinType);
	}

	private void OnActivateTrouser()
	{
		_UpdateGoodsType(SystemTips.GetTipsContent("Goods_Trouser"), "xiayi");
		GoodsType[] arrGoodsType = new GoodsType[1]
		{
			GoodsType.TROUSERS
		};
		_RefreshMallGoods(arrGoodsType, mCurGoodsCoinType);
	}

	private void OnActivateWing()
	{
		_UpdateGoodsType(SystemTips.GetTipsContent("Goods_Wing"), "chibang");
		GoodsType[] arrGoodsType = new GoodsType[1]
		{
			GoodsType.HANDWING
		};
		_RefreshMallGoods(arrGoodsType, mCurGoodsCoinType);
	}

	private void OnActivatePrecious()
	{
		// An empty sprite name hides the category icon and switches the button to its alternate
		// background in _UpdateGoodsType.
		_UpdateGoodsType(SystemTips.GetTipsContent("Goods_Precious"), string.Empty);
		_RefreshMallGoods(GoodsCategory.Precious.GoodsTypes, mCurGoodsCoinType);
	}

	/// <summary>
	/// The coin handlers only store the choice; the grid changes when a category is picked or
	/// OnClick_MenuBK reapplies the filter.
	/// </summary>
	private void OnActivateCoinAll()
	{
		mCurGoodsCoinType = GoodsCoinCategory.ALL;
	}

	private void OnActivateCoinMB()
	{
		mCurGoodsCoinType = GoodsCoinCategory.MB;
	}

	private void OnActivateCoinGold()
	{
		mCurGoodsCoinType = GoodsCoinCategory.GlodCoin;
	}

	/// <summary>
	/// The submenu is always hidden. The redraw is skipped when both the type set and the coin type
	/// equal the last applied ones; on a change the sort state resets to default and the sort
	/// button is redrawn.
	/// </summary>
	private void _RefreshMallGoods(GoodsType[] arrGoodsType, GoodsCoinCategory coinType)
	{
		_HideSubMenu();
		if (!EqualGoodsType(mLastGoodsType, arrGoodsType) || !mLastGoodsCoinType.Equals(coinType))
		{
			mLastGoodsType = arrGoodsType;
			mLastGoodsCoinType = coinType;
			mCurGoodsType = arrGoodsType;
			mCurGoodsCoinType = coinType;
			SortStateFitler.ResetDefault();
			_RefreshBtn_SortPrice();
			// In the buy-coat guide step, the goods list is fetched for all coin types and the
			// configured guide good is moved to the front, for example [A, B, G, C] becomes [G, A,
			// B, C], before that list is shown in place of the normal refresh.
			if (MainLogic.ProcGuideStep == ProcGuide.Mall_ToBuyCoat)
			{
				Vector3 screenTL = m_MainCamera.WorldToScreenPoint(m_BuyCoatTL.position);
				Vector3 screenBR = m_MainCamera.WorldToScreenPoint(m_BuyCoatBR.position);
				string tipsContent = SystemTips.GetTipsContent("ProcGuide_ToBuyCoat");
				ProcGuideControl.ShowGuide(screenTL, screenBR, BubblePos.BL, tipsContent);
				int procGuideGood = SystemSetting.GetProcGuideGood(NewPlayer.MainPlayer.RoleAttr.IsBoy);
				if (procGuideGood > 0)
				{
					List<MallGood> goodsListByTypeArray = MallGoodsData.GetGoodsListByTypeArray(arrGoodsType, GoodsCoinCategory.ALL);
					for (int i = 0; i < goodsListByTypeArray.Count; i++)
					{
						MallGood mallGood = goodsListByTypeArray[i];
						if (mallGood != null && mallGood.m_nType == procGuideGood)
						{
							goodsListByTypeArray.RemoveAt(i);
							goodsListByTypeArray.Insert(0, mallGood);
							break;
						}
					}
					_HideSubMenu();
					m_MallGoodsGrid.Refresh_ByGoodsList(goodsListByTypeArray);
					return;
				}
			}
			m_MallGoodsGrid.RefreshGoods_ByTypeArray(arrGoodsType, coinType);
		}
	}

	/// <summary>
	/// Null equals only null. Otherwise the arrays need equal length, and each element of the first
	/// must appear in the second, in any order: [JACKET, SHOES] equals [SHOES, JACKET]. Because
	/// only one direction is checked, [JACKET, JACKET] also counts as equal to [JACKET, SHOES].
	/// </summary>
	private bool EqualGoodsType(GoodsType[] oneType, GoodsType[] otherType)
	{
		if (oneType == null)
		{
			return otherType == null;
		}
		if (otherType == null)
		{
			return false;
		}
		if (oneType.Length != otherType.Length)
		{
			return false;
		}
		List<GoodsType> list = new List<GoodsType>(otherType);
		GoodsType[] array = oneType;
		foreach (GoodsType item in array)
		{
			if (!list.Contains(item))
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// An empty sprite name hides the icon and gives the button the "feimai" background; any other
	/// name shows the icon and uses "shangcheng_zicaidan". The hover, normal and pressed states all
	/// get the same sprite.
	/// </summary>
	private void _UpdateGoodsType(string strText, string strSprite)
	{
		m_lblGoodsType.text = strText;
		bool flag = false;
		if (strSprite.CompareTo(string.Empty) == 0)
		{
			flag = true;
		}
		if (flag)
		{
			m_spriteGoodsType.gameObject.SetActive(value: false);
		}
		else
		{
			m_spriteGoodsType.gameObject.SetActive(value: true);
			m_spriteGoodsType.spriteName = strSprite;
		}
		string normalSprite = "shangcheng_zicaidan";
		if (strSprite.CompareTo(string.Empty) == 0)
		{
			normalSprite = "feimai";
		}
		m_btnGoodsType.hoverSprite = normalSprite;
		m_btnGoodsType.normalSprite = normalSprite;
		m_btnGoodsType.pressedSprite = normalSprite;
		m_spriteGoodsTypeBK.spriteName = normalSprite;
	}

	/// <summary>
	/// Reapplies the current type and coin filter, so a coin change made in the submenu takes
	/// effect and the submenu closes.
	/// </summary>
	private void OnClick_MenuBK()
	{
		_RefreshMallGoods(mCurGoodsType, mCurGoodsCoinType);
	}

	/// <summary>
	/// Sends "in" only while the menu is active, so an already closed menu gets no event.
	/// </summary>
	private void _HideSubMenu()
	{
		if (m_goMenuUI.activeSelf)
		{
			m_FSMSubMenu.SendEvent("in");
		}
	}

	/// <summary>
	/// Steps the sort state forward and wraps to the default once it reaches SortType_End, then
	/// redraws the button and re-sorts the grid.
	/// </summary>
	private void OnClick_SortPrice()
	{
		SortStateFitler.SortState++;
		if (SortStateFitler.SortState >= SortType.SortType_End)
		{
			SortStateFitler.ResetDefault();
		}
		_RefreshBtn_SortPrice();
		m_MallGoodsGrid.RefreshGoods_BySortState();
	}

	/// <summary>
	/// Unlisted states keep the default sprite, and the arrow appears only for the two price
	/// directions.
	/// </summary>
	private void _RefreshBtn_SortPrice()
	{
		string text = "paixu_moren";
		string text2 = string.Empty;
		switch (SortStateFitler.SortState)
		{
		case SortType.SortType_Begin:
			text = "paixu_moren";
			break;
		case SortType.SortType_Price_UP:
			text = "paixu_jiage";
			text2 = "paixu_up";
			break;
		case SortType.SortType_Price_Down:
			text = "paixu_jiage";
			text2 = "paixu_down";
			break;
		}
		if (text == string.Empty)
		{
			m_spriteSortType.gameObject.SetActive(value: false);
		}
		else
		{
			m_spriteSortType.gameObject.SetActive(value: true);
			m_spriteSortType.spriteName = text;
		}
		if (text2 == string.Empty)
		{
			m_arrowSortPrice.gameObject.SetActive(value: false);
		}
		else
		{
			m_arrowSortPrice.gameObject.SetActive(value: true);
			m_arrowSortPrice.spriteName = text2;
		}
	}

	private void OnClick_HotCommend()
	{
		CHotCommend hotCommendData = Fitting.GetHotCommendData();
		MainGame.maingame.StartCoroutine(TryOnHotCommend(hotCommendData));
	}

	/// <summary>
	/// Does nothing for a null recommendation or invalid fitting. It first restores the fitting,
	/// then dresses each listed good in order and skips any good missing from the mall data; a good
	/// whose turn comes while another dress is running is skipped by ProcDress's flag.
	/// </summary>
	private IEnumerator TryOnHotCommend(CHotCommend hotCommend)
	{
		if (hotCommend != null && Fitting.IsValid())
		{
			LoadingControl.ShowLoading(show: true);
			IEnumerator itorRevert = ProcWhileRestore();
			while (itorRevert.MoveNext())
			{
				yield return null;
			}
			foreach (ushort item in hotCommend.ListGoods)
			{
				MallGood mallGoods = MallGoodsData.GetMallGoods(item);
				if (mallGoods != null)
				{
					IEnumerator itor = ProcDress(mallGoods.m_ItemInfo);
					while (itor.MoveNext())
					{
						yield return null;
					}
				}
			}
			LoadingControl.ShowLoading(show: false);
		}
	}

	/// <summary>
	/// The share photo controller and loading overlay are shown for the length of a capture; the
	/// end callback hides both.
	/// </summary>
	private void OnStartPhotoCapture()
	{
		if (m_SharePhotoCtrl != null)
		{
			m_SharePhotoCtrl.gameObject.SetActive(value: true);
			LoadingControl.ShowLoading(show: true);
		}
	}

	private void OnEndPhotoCapture()
	{
		if (m_SharePhotoCtrl != null)
		{
			m_SharePhotoCtrl.gameObject.SetActive(value: false);
			LoadingControl.ShowLoading(show: false);
		}
	}

	/// <summary>
	/// Rebuilds the photo capture attachment from the current share state when the server reply
	/// arrives.
	/// </summary>
	private void OnCanSocialShareFirst(GameMsgBase msg)
	{
		InitPhotoCaptureControl();
	}
}

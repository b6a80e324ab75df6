/*
 * Keeps one persistent photo panel that callers dock under a UI node, then takes a screenshot
 * either through CaptureData (NORMAL) or through per-attach RoleCompoundData (ROLECompound). The
 * static methods forward to the instance stored in Awake and cleared in OnDestroy, so they need
 * that instance to exist. When a capture starts, the logo and blocking layer are shown and, if
 * hiding was requested, the panel leaves its dock. When it ends, that is undone, the caller's
 * finish callback runs and the community sharing UI opens with the capture data. The share reward
 * row is refreshed on each attach and on either of two network messages.
 */
using UnityEngine;


public class PhotoCaptureControl : NetMonoBehaviour
{
    public delegate void FinishPhotoCallback();
    public delegate void StartPhotoCallback();
    public delegate void ButtonClickCallback(object    obj);

    public enum CaptureType : int
    {
        NORMAL = 0,
        ROLECompound = 1,
    }

    [SerializeField]
    private Transform   m_PhotoCapturePanel;

    [SerializeField]
    private UISprite    m_GameLogo;

    [SerializeField]
    private GameObject   m_Blocking;

    [SerializeField]
    private UIImageButton m_PhotoIcon;
	
	[SerializeField]
	private GameObject m_ShareContent;
	
	[SerializeField]
	private UILabel  m_LabelMbind;
	
    /// <summary>
    /// Set only by Attach; OnStartPhotoCallback and FinishPhoto read it to move the panel off
    /// m_AttachDock and back.
    /// </summary>
    private bool        m_NeedHideUI    = false;
    private Transform   m_AttachDock    = null;

    private StartPhotoCallback m_StartCB    = null;
    private FinishPhotoCallback m_FinishCB  = null;
    /// <summary>
    /// One-shot: OnClickPhotoBtn calls it with m_ButtonCBParam once and then clears both, so each
    /// further click needs a new six-argument attach.
    /// </summary>
    private ButtonClickCallback m_ButtonCB = null;
    private object m_ButtonCBParam = null;

    /// <summary>
    /// Rebuilt by every AttachCaptureCamera; Attach leaves it in place but switches the type to
    /// NORMAL, so it goes unused.
    /// </summary>
    private RoleCompoundData    m_RoleCompoundData  = null;
    private CaptureType         m_CaptureType   = CaptureType.NORMAL;

    private static PhotoCaptureControl s_PhotoCapture   = null;

    void Awake()
    {
        s_PhotoCapture  = this;

        // Kept across scene loads so the docked panel and its callbacks outlive scene changes.
        DontDestroyOnLoad( this.gameObject );

        m_GameLogo.gameObject.SetActive( false );
        m_Blocking.gameObject.SetActive( false );
		
		GlobalFunc.SetFont(this.gameObject);
    }

    // Use this for initialization
    void Start()
    {
        if (GlobalValue.s_Platform == Platform_Type.KUGOU)
        {
            m_GameLogo.atlas = CommonUI.AtlasTexture4;
            m_GameLogo.spriteName = "logo_jietu_1";
            GlobalFunc.SpriteScale(CommonUI.AtlasTexture4, "logo_jietu_1");
		}
		
		// Both messages lead to the same refresh of the share reward row.
		NetObserver.AddNetMsgProcessor( GameMsgType.OP_QQ_qzone_Weixin_First_Res, OnSocialShare );
		NetObserver.AddNetMsgProcessor( GameMsgType.OP_GroupMailShareNotify, OnSocialShare );
    }

    /// <summary>
    ///  获得返回mb信息时调用
    /// </summary>
    /// <param name="msg"></param>
    void OnSocialShare( GameMsgBase msg )
    {
        ShowMBind();
    }

    /// <summary>
    ///  显示分享奖励
    /// </summary>
    void ShowMBind()
    {
		// The row shows only when the share switch is on and ShareData reports a share state for
		// no specific UI; the label is the bind reward with a plus, e.g. 20 becomes "+20".
		bool enable = StaticData.SysMgr.GetFunctionState( FunctionSwitch.Share )
		    && ShareData.GetShareState(ShareUIFlag.None);
			
        m_ShareContent.SetActive( enable );
		m_LabelMbind.text = "+" + StaticData.SysMgr.m_nSocialShareRewardBindMCoin.ToString();
    }

    void OnDestroy()
    {
        s_PhotoCapture   = null;
    }

    /// <summary>
    /// The second argument is stored as the hide-UI flag; any pending button callback is left as it
    /// is.
    /// </summary>
    public static void AttachPhotoCapture( Transform parentNode , bool initClipBrds = false , StartPhotoCallback startCB = null , FinishPhotoCallback finishCB = null )
    {
        s_PhotoCapture.Attach( parentNode , initClipBrds , startCB , finishCB );
    }

    /// <summary>
    /// Sets the one-shot button callback before docking; the rest matches the four-argument attach.
    /// </summary>
    public static void AttachPhotoCapture( Transform parentNode , bool hideUI , StartPhotoCallback startCB , FinishPhotoCallback finishCB ,
                                           ButtonClickCallback buttonCB , object buttonCBParam )
    {
        s_PhotoCapture.m_ButtonCB   = buttonCB;
        s_PhotoCapture.m_ButtonCBParam  = buttonCBParam;

        AttachPhotoCapture( parentNode , hideUI , startCB , finishCB );
    }

    public static void DettachPhotoCapture()
    {
        s_PhotoCapture.Dettach();
    }

    public static void AttachPhotoCaptureCamera( Transform parentNode , Camera showCamera , Vector3 roleCamTopLeft , Vector3 roleCamBottomRight ,
                                                 StartPhotoCallback startCB , FinishPhotoCallback finishCB , string shareContent , string aniName = "" )
    {
        s_PhotoCapture.AttachCaptureCamera( parentNode , showCamera , roleCamTopLeft , roleCamBottomRight , startCB , finishCB , shareContent , aniName );
    }

    public static void AutoPhoto()
    {
        s_PhotoCapture.OnAutoPhoto( UIFlag.None );
    }

    public static void AutoPhoto( UIFlag nextToUI )
    {
        s_PhotoCapture.OnAutoPhoto( nextToUI );
    }

    public static void SetPhotoIcon( string spriteName )
    {
        s_PhotoCapture._SetPhotoIcon( spriteName );
    }

    /// <summary>
    /// Replaces both photo callbacks, so a later attach discards those of an earlier one.
    /// </summary>
    private void Attach( Transform trans , bool hideUI , StartPhotoCallback startCB , FinishPhotoCallback finishCB )
    {
        m_CaptureType   = CaptureType.NORMAL;
        m_PhotoCapturePanel.parent  = trans;
        m_PhotoCapturePanel.localPosition   = Vector3.zero;

        m_NeedHideUI    = hideUI;
        m_AttachDock    = trans;

        m_StartCB       = startCB;
        m_FinishCB      = finishCB;
		
		ShowMBind();
    }

    /// <summary>
    /// Clears dock, hide flag and photo callbacks; the button callback and role data stay.
    /// </summary>
    private void Dettach()
    {
        m_PhotoCapturePanel.parent  = this.transform;
        m_PhotoCapturePanel.localPosition   = Vector3.zero;

        m_NeedHideUI    = false;
        m_AttachDock    = null;

        m_StartCB       = null;
        m_FinishCB      = null;
    }

    /// <summary>
    /// The hide flag and dock are left as the last Attach set them.
    /// </summary>
    private void AttachCaptureCamera( Transform trans , Camera showCamera , Vector3 roleCamTopLeft , Vector3 roleCamBottomRight ,
                                      StartPhotoCallback startCB , FinishPhotoCallback finishCB , string shareContent ,
                                      string aniName )
    {
        m_CaptureType   = CaptureType.ROLECompound;
        m_PhotoCapturePanel.parent  = trans;
        m_PhotoCapturePanel.localPosition   = Vector3.zero;

        m_RoleCompoundData  = new RoleCompoundData();
        m_RoleCompoundData.Init( showCamera , roleCamTopLeft , roleCamBottomRight , shareContent , aniName );

        m_StartCB       = startCB;
        m_FinishCB      = finishCB;
		
		ShowMBind();
    }

    /// <summary>
    /// Starts the capture for the current mode, then fires the one-shot button callback and
    /// broadcasts the share-photo quest event; in ROLECompound mode with no role data only those
    /// last two steps run.
    /// </summary>
    private void OnClickPhotoBtn()
    {
        if( m_CaptureType == CaptureType.NORMAL )
        {
            CaptureData.CaptureImage( OnStartPhotoCallback , OnEndPhotoCallback , UIFlag.None );
        }
        else
        {
            if( m_RoleCompoundData != null )
            {
                m_RoleCompoundData.CaptureImage( OnStartPhotoCallback , OnEndPhotoCallback );
            }
        }

        if( m_ButtonCB != null )
        {
            m_ButtonCB( m_ButtonCBParam );
            m_ButtonCB  = null;
            m_ButtonCBParam = null;
        }

		Messenger<ushort>.Broadcast("QuestFunction", (ushort)CompleteUseFunction.UF_SharePhoto, MessengerMode.DONT_REQUIRE_LISTENER);
    }

    /// <summary>
    /// Captures through CaptureData whatever the attach mode, passing the UI to open next.
    /// </summary>
    void OnAutoPhoto( UIFlag nextToUI )
    {
        CaptureData.CaptureImage( OnStartPhotoCallback , OnEndPhotoCallback , nextToUI );
    }

    /// <summary>
    /// FinishPhoto runs first, so the panel is restored and the finish callback done before the
    /// sharing UI opens.
    /// </summary>
    void OnEndPhotoCallback( CaptureDataBase data )
    {
        FinishPhoto();
        UIMgr.ShowUISync(UIFlag.UI_CommunitySharing, data);
    }

    void OnStartPhotoCallback( CaptureDataBase data )
    {
        m_GameLogo.gameObject.SetActive( true );
        m_Blocking.gameObject.SetActive( true );

        // The panel goes back under this object for the capture's duration; FinishPhoto redocks it
        // at m_AttachDock.
        if( m_NeedHideUI )
        {
            m_PhotoCapturePanel.parent  = this.transform;
            m_PhotoCapturePanel.localPosition   = Vector3.zero;
        }

        if( m_StartCB != null )
        {
            m_StartCB();
        }
    }

    private void FinishPhoto()
    {
        m_GameLogo.gameObject.SetActive( false );
        m_Blocking.gameObject.SetActive( false );

        if( m_NeedHideUI )
        {
            m_PhotoCapturePanel.parent  = m_AttachDock;
            m_PhotoCapturePanel.localPosition   = Vector3.zero;
        }

        if( m_FinishCB != null )
        {
            m_FinishCB();
        }
    }

    /// <summary>
    /// The same sprite for normal, hover and pressed keeps the icon constant; MakePixelPerfect
    /// sizes the widget to the sprite and the collider is then fitted to that size.
    /// </summary>
    private void _SetPhotoIcon( string spriteName )
    {
        m_PhotoIcon.normalSprite    = spriteName;
        m_PhotoIcon.hoverSprite     = spriteName;
        m_PhotoIcon.pressedSprite   = spriteName;
        m_PhotoIcon.target.spriteName   = spriteName;
        m_PhotoIcon.target.MakePixelPerfect();

        NGUITools.AddWidgetCollider( m_PhotoIcon.gameObject );
    }
}

/*
 * Drives the character-creation screen: nickname and signature input, a birthday set through an
 * Android activity call, the star sign derived from it, and a choice of sex and skin previewed on
 * 3D models. Showing the window resets the labels, ticks the default checkboxes and starts a
 * coroutine. That coroutine waits until both a sex callback and a skin callback have run, then
 * builds one male and one female model, with only the selected one visible. Later sex or skin
 * changes move the UI camera between the models and reapply skin, and hiding the window destroys
 * both models. The create button sends every choice to the server, and a failure reply is shown as
 * a tip.
 */
using System.Collections;
using UnityEngine;

public class CreateRoleControl : UIWnd {
    /// <summary>
    /// The values are cast to byte for both the model skin and the create-role message. None only
    /// marks a model that has had no skin recorded yet.
    /// </summary>
    enum SkinType {
        None    = 0,
        White   = 1,    // 白种
        Yellow,         // 黄种
        Dark,           // 黑种
    }

    [SerializeField] private UIInput m_InputNickName = null;
    [SerializeField] private UIInput m_InputSignature = null;
    [SerializeField] private UILabel m_LabelYear = null;
    [SerializeField] private UILabel m_LabelMonth = null;
    [SerializeField] private UILabel m_LabelDay = null;
    [SerializeField] private UILabel m_LabelWordCount = null;
    [SerializeField] private UILabel m_LabelCons = null;  // 星座
    [SerializeField] private UISprite m_IconCons = null;  // 星座图标

    [SerializeField] private UICheckboxExtern m_DefautSex = null; // 性别选项
    [SerializeField] private UICheckboxExtern m_DefautSkin = null; // 肤色选项

    [SerializeField] private Transform m_ShowRectTL = null;
    [SerializeField] private Transform m_ShowRectBR = null;
    [SerializeField] private Camera  m_ShowCamera = null;

    [SerializeField] private PlayerScrutinizeControl m_ScrutinizeControl = null;

    private NewPlayer m_Male = null;
    private NewPlayer m_Female = null;
    /// <summary>
    /// Gates ChangeRoleSex and ChangeRoleSkin until PreparePlayerModel has built the models;
    /// DestroyPlayerModel clears it again.
    /// </summary>
    private bool m_ModelReady = false;

    private Sex_Type m_SexType = Sex_Type.Male;
    /// <summary>
    /// Set by the checkbox callbacks; PreparePlayerModel does not build models until both are true.
    /// </summary>
    private bool m_SexReady = false;
    private bool m_SkinReady = false;

    /// <summary>
    /// The skin last applied to each model. ChangeRoleSkin compares against these so an unchanged
    /// skin is not reapplied.
    /// </summary>
    private SkinType m_MaleSkin = SkinType.None;
    private SkinType m_FemaleSkin = SkinType.None;
    private SkinType m_SkinType = SkinType.White;

    void Start()
    {
        NetObserver.AddNetMsgProcessor(
            (ushort)GameMsgType.MSG_S2C_CreateRoleFail, OnCreateRoleFail );
    }

    // Update is called once per frame
    void Update () {
        // 输入改变改变剩余字符数
        if( m_InputSignature.selected && null != m_InputSignature.text )
        {           
            // The character count is halved before display, so 30 counted characters shows as
            // "15/50".
            m_LabelWordCount.text = (m_InputSignature.curCharCount/2).ToString()
                + "/" + 50.ToString();
        }
    }

    public override void OnShowWnd( WndData wndData )
    {
        InitLabels();

        // 默认性别
        m_DefautSex.CheckedInstantly = true;
        m_DefautSkin.CheckedInstantly = true;

        // The coroutine runs on MainGame.maingame rather than on this component, so its lifetime
        // follows that object.
        MainGame.maingame.StartCoroutine( PreparePlayerModel() );
    }

    public override void OnHideWnd() {
        // The models are torn down before the base hide runs.
        DestroyPlayerModel();

        base.OnHideWnd();
    }

    // 初始化生日、星座Label
    void InitLabels()
    {
        m_LabelYear.text = 1990.ToString();
        m_LabelMonth.text = 1.ToString();
        m_LabelDay.text = 1.ToString();

        SetConstellation();

        m_LabelWordCount.text = "0/" + 50.ToString();
    }

    // 选中男性
    void OnCheckBoy( bool bCheck ) {
        if( bCheck ) {
            m_SexType = Sex_Type.Male;
            m_SexReady = true;
            ChangeRoleSex();
        }
    }

    // 选中女性
    void OnCheckGirl( bool bCheck ) {
        if( bCheck ) {
            m_SexType = Sex_Type.Female;
            m_SexReady = true;
            ChangeRoleSex();
        }
    }

    void ChangeRoleSex()
    {
        if( m_ModelReady )
        {
            // Both models exist at once. The selected one gets the UI camera and becomes the
            // scrutinize target, and the other is hidden and loses its camera.
            var bMale = (m_SexType==Sex_Type.Male);

            if( null != m_Male ) {
                if( bMale ) {
                    m_Male.IsToShow = true;
                    m_Male.CreateUIRoleCamera( m_ShowRectTL.position,
                        m_ShowRectBR.position, m_ShowCamera );
                    m_ScrutinizeControl.TargetPlayer = m_Male;
                } else {
                    m_Male.IsToShow = false;
                    m_Male.DestroyUIRoleCamera();
                }
            }

            if( null != m_Female ) {
                if( !bMale ) {
                    m_Female.IsToShow = true;
                    m_Female.CreateUIRoleCamera( m_ShowRectTL.position,
                        m_ShowRectBR.position, m_ShowCamera );
                    m_ScrutinizeControl.TargetPlayer = m_Female;

                } else {
                    m_Female.IsToShow = false;
                    m_Female.DestroyUIRoleCamera();
                }
            }

            // Each model keeps its own recorded skin, so after a sex switch the current skin
            // choice is applied to the newly shown model if that model differs.
            ChangeRoleSkin( m_SkinType );
        }
    }

    // 白种
    void OnCheckSkinColor_1( bool bCheck ) {
        if( bCheck ) {
            m_SkinType = SkinType.White;
            m_SkinReady = true;
            ChangeRoleSkin( m_SkinType );
        }
    }

    // 黄种
    void OnCheckSkinColor_2( bool bCheck ) {
        if( bCheck ) {
            m_SkinType = SkinType.Yellow;
            m_SkinReady = true;
            ChangeRoleSkin( m_SkinType );
        }
    }

    // 黑种
    void OnCheckSkinColor_3( bool bCheck ) {
        if( bCheck ) {
            m_SkinType = SkinType.Dark;
            m_SkinReady = true;
            ChangeRoleSkin( m_SkinType );
        }
    }

    void ChangeRoleSkin( SkinType skin ) {
        // Only the model of the current sex is updated, and only when its recorded skin differs
        // from m_SkinType.
        if( m_ModelReady ) {
            if( m_SexType == Sex_Type.Male ) {
                if( null != m_Male && m_MaleSkin != m_SkinType ) {
                    m_MaleSkin = m_SkinType;
                    m_Male.ChangeSkinByAttr( (byte)m_MaleSkin );
                }
            } else
            {
                if( null != m_Female && m_FemaleSkin != m_SkinType ) {
                    m_FemaleSkin = m_SkinType;
                    m_Female.ChangeSkinByAttr( (byte)m_FemaleSkin );
                }
            }
        }
    }

    IEnumerator PreparePlayerModel()
    {
        // Yields one frame per loop until both a sex choice and a skin choice have arrived.
        while( !m_SkinReady || !m_SexReady )
            yield return null;

        bool bMale = ( m_SexType==Sex_Type.Male );
            
        // The null checks stop a second run from creating duplicate models while the earlier ones
        // still exist.
        if( null == m_Male ) {
            m_MaleSkin = m_SkinType;
            m_Male = CreateRoleModel( "Boy", true, (byte)m_MaleSkin, bMale );
        }

        if( null == m_Female ) {
            m_FemaleSkin = m_SkinType;
            m_Female = CreateRoleModel( "Girl", false, (byte)m_FemaleSkin, !bMale );
        }

        m_ModelReady = true;
        m_bReadyShow = true;
    }

    NewPlayer CreateRoleModel( string modelName, bool isBoy, byte skin, bool visible )
    {
        BriefAttr brief_attr = new BriefAttr();
        brief_attr.m_strRoleName = modelName;
        brief_attr.m_bIsBoy = isBoy;
        brief_attr.m_nSkinColor = skin;
        var newPlayer = NewPlayer.CreateOtherPlayer( brief_attr, visible, false, null, null );

        // Only the model created visible gets a UI camera and becomes the scrutinize target.
        if( null != newPlayer && visible ) {
            newPlayer.CreateUIRoleCamera( m_ShowRectTL.position,
                m_ShowRectBR.position, m_ShowCamera );
            m_ScrutinizeControl.TargetPlayer = newPlayer;
        }

        return newPlayer;
    }

    void DestroyPlayerModel()
    {
        m_ScrutinizeControl.TargetPlayer = null;

        if( null != m_Male ) {
            // The field is cleared before the destroy coroutine starts, so nothing else in this
            // class can reach the dying model.
            NewPlayer player = m_Male;
            m_Male = null;
            MainGame.maingame.StartCoroutine( player.DestroyPlayer() );
        }

        if( null != m_Female ) {
            NewPlayer player = m_Female;
            m_Female = null;
            MainGame.maingame.StartCoroutine( player.DestroyPlayer() );
        }

        m_ModelReady = false;
    }

    //打开生日选择UI
    void OnClickBirthdayBtn()
    {
        // AndroidJavaClass only works on Android. The using blocks release the Java references
        // after calling showBirthdaySet on the current activity.
        using ( AndroidJavaClass jc = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" ) )
        {
            using ( AndroidJavaObject javaObject = jc.GetStatic<AndroidJavaObject>( "currentActivity" ) )
            {
                javaObject.Call( "showBirthdaySet" );
            }
        }
    }
    void GetAndroidMsgDay( string str )
    {
        m_LabelDay.text = str;
    }

    void GetAndroidMsgMonth( string str )
    {
        m_LabelMonth.text = str;
    }

    /// <summary>
    /// Only the year setter recomputes the star sign, which is read from the month and day labels.
    /// </summary>
    void GetAndroidMsgYear( string str )
    {
        m_LabelYear.text = str;
        SetConstellation();
    }

    // 设置星座
    void SetConstellation()
    {
        // Convert.ToInt32 throws FormatException if either label holds non-numeric text.
        var nMonth = System.Convert.ToInt32( m_LabelMonth.text );
        var nDay = System.Convert.ToInt32( m_LabelDay.text );
        var nConstellationDate = 0.0f;

        // 1月的话转换到13月方便处理
        if( nMonth==1 && nDay<20 ) {
            nConstellationDate = float.Parse( string.Format("13.{0:D2}", nDay) );
        } else {
            nConstellationDate = float.Parse( string.Format("{0}.{1:D2}", nMonth, nDay) );  //计算索引
        }
                    
        // Each pair of neighbouring entries bounds one sign. For example, 25 March gives 3.25,
        // which lies in [3.21, 4.20) at index 2; that sets sprite "xingzuo_4" and label key
        // "All_Constell_3".
        float[] arr = {1.20f,2.19f,3.21f,4.20f,5.21f,6.22f,7.23f,8.23f,9.23f,10.24f,11.23f,12.22f,13.20f};
        string[] arrName = { "All_Constell_1", "All_Constell_2", "All_Constell_3", "All_Constell_4", "All_Constell_5",
        "All_Constell_6", "All_Constell_7", "All_Constell_8", "All_Constell_9", "All_Constell_10",
            "All_Constell_11", "All_Constell_12" };

        // 生日对应的星座
        for( int i=0;i<(arr.Length-1);i++ ) {
            if( nConstellationDate >= arr[i] && nConstellationDate < arr[i+1] ) {
                m_IconCons.spriteName = "xingzuo_" + (i+2).ToString();
                m_LabelCons.text = SystemTips.GetTipsContent( arrName[i] );
            }
        }
    }

    void OnClickCreateBtn()
    {
        // An empty nickname shows a tip. If any birthday label is empty, nothing is sent and no
        // tip appears.
        if( 0 < m_InputNickName.text.Length )
        {
            // 确定生日
            if( 0 < m_LabelYear.text.Length 
                && 0 < m_LabelMonth.text.Length 
                && 0 < m_LabelDay.text.Length )
            {
                MainLogic.SendMsg( new GameMsg_C2S_CreateRole {
                    m_strName   = m_InputNickName.text,
                    m_strSignature = m_InputSignature.text,
                    m_nSex      = m_SexType,
                    m_nSkin     = (byte)m_SkinType,
                    m_strYear   = m_LabelYear.text,
                    m_strMon    = m_LabelMonth.text,
                    m_strDay    = m_LabelDay.text
                });
                MsgWaitControl.StartWaiting( new GameMsgType[] {
                    GameMsgType.MSG_S2C_CreateRoleSuc,
                    GameMsgType.MSG_S2C_CreateRoleFail
                } );

                MainLogic.UnCreateRoleFlag = true;
            }
        } else
        {
            var szText = SystemTips.GetTipsContent( "CreateRole_EmptyNick" );
            TipsBoxControl.ShowOKTipsBox( szText, null );
        }
    }

    void OnCreateRoleFail( GameMsgBase msg ) {
        var errorMsg = (GameMsg_S2C_CreateRoleFail)msg;
        // The error string from the server is used as the tips key.
        TipsBoxControl.ShowOKTipsBox( SystemTips.GetTipsContent(errorMsg.m_strError), null );
    }
}

/*
 * Shows a confirmation panel for ending the player's couple relationship. When the window opens it
 * reads the married flag from CoupleData and shows either the separate-couple panel or the divorce
 * panel. The confirm button sends the matching request and waits for its success or fail reply;
 * Start registers handlers for all four replies. On success the local couple data is cleared and a
 * tip box is shown whose OK closes the window. On failure the server's error text is shown, and a
 * missing-ring divorce failure offers to open the mall cart.
 */
using System.Collections.Generic;
using UnityEngine;

public class CoupleUI_SeparateControl : UIWnd {
    [SerializeField] private GameObject m_Separate; //解除情侣
    [SerializeField] private GameObject m_Divorce;  //离婚
    [SerializeField] private UILabel   m_RoleName_s;
    [SerializeField] private UILabel   m_RoleName_d;

    /// <summary>
    /// A snapshot of the partner, taken each time the window is shown; the confirm button and the
    /// success tips read these rather than CoupleData.
    /// </summary>
    private uint  m_RoleId = 0;
    private string  m_RoleName = string.Empty;
    private bool m_HasMarried = false;

    // Use this for initialization
    public override void OnShowWnd( WndData wndData ) {
        m_RoleId    = CoupleData.m_MyCoupleInfo.m_CoupleRoleId;
        m_RoleName  = CoupleData.m_MyCoupleInfo.m_CoupleName;
        m_HasMarried = CoupleData.m_MyCoupleInfo.m_HasMarried;

        // The panel is chosen once per show, so the request sent by OnClickConfirmBtn always
        // matches the panel the player saw.
        if( m_HasMarried ) {
            m_Separate.SetActive( false );
            m_Divorce.SetActive( true );
            m_RoleName_d.text   = m_RoleName;
        } else {
            m_Separate.SetActive( true );
            m_Divorce.SetActive( false );
            m_RoleName_s.text   = m_RoleName;
        }

        base.OnShowWnd( wndData );
    }

    private void Start() {
        NetObserver.AddNetMsgProcessor( (ushort)GameMsgType.MSG_S2C_RequestSeparateSuc,     OnRequestSeparateSuc );
        NetObserver.AddNetMsgProcessor( (ushort)GameMsgType.MSG_S2C_RequestSeparateFail,    OnRequestSeparateFail );
        NetObserver.AddNetMsgProcessor( (ushort)GameMsgType.MSG_S2C_RequestDivorceSuc,      OnRequestDivorceSuc );
        NetObserver.AddNetMsgProcessor( (ushort)GameMsgType.MSG_S2C_RequestDivorceFail,     OnRequestDivorceFail );
    }

    /// 点击查看资料按钮
    void OnClickViewBtn() {
        // A role id of 0 means there is no partner. The player's own id is also skipped, so a
        // request to view the player's own card is never sent.
        if( m_RoleId > 0 && m_RoleId != NewPlayer.MainPlayer.RoleAttr.RoleID ) {
            MainLogic.RequestViewInfocard( m_RoleId );
        }
    }

    /// 点击解除情侣确认按钮
    void OnClickConfirmBtn() {
        // Branches on the flag captured in OnShowWnd, not on current CoupleData.
        if( m_HasMarried ) {
            MainLogic.SendMsg( new GameMsg_C2S_RequestDivorce {                
                m_TargetId = m_RoleId,
            });
            MsgWaitControl.StartWaiting( new GameMsgType[] {
                GameMsgType.MSG_S2C_RequestDivorceSuc,
                GameMsgType.MSG_S2C_RequestDivorceFail
            });
        } else {
            MainLogic.SendMsg( new GameMsg_C2S_RequestSeparate {                
                m_TargetId = m_RoleId,
            });
            MsgWaitControl.StartWaiting( new GameMsgType[] {
                GameMsgType.MSG_S2C_RequestSeparateSuc,
                GameMsgType.MSG_S2C_RequestSeparateFail
            });
        }
    }

    /// 点击取消按钮
    void OnClickCancelBtn() {
        UIMgr.HideUI( UIID );
    }
        
    //解除情侣成功
    void OnRequestSeparateSuc( GameMsgBase msg ) {
        CoupleData.BeSeparate();
        // The first parameter slot is left empty, and the partner's name goes into the second.
        string str = SystemTips.GetTipsContent( "Couple_SeparateSuc", new string[] { string.Empty, m_RoleName } );
        // Passing OnClickCancelBtn as the OK callback hides this window once the player
        // acknowledges the tip.
        TipsBoxControl.ShowOKTipsBox( str, OnClickCancelBtn );
    }
    //解除情侣失败
    void OnRequestSeparateFail( GameMsgBase msg ) {
        GameMsg_S2C_RequestSeparateFail data = (GameMsg_S2C_RequestSeparateFail)msg;
        string str = SystemTips.GetTipsContent( data.m_Error );
        TipsBoxControl.ShowOKTipsBox( str, null );
    }

    //离婚成功
    void OnRequestDivorceSuc( GameMsgBase msg ) {
        CoupleData.BeSeparate();
        string str = SystemTips.GetTipsContent( "Couple_DivorceSuc", new string[] { string.Empty, m_RoleName } );
        TipsBoxControl.ShowOKTipsBox( str, OnClickCancelBtn );
    }
    //离婚失败
    void OnRequestDivorceFail( GameMsgBase msg ) {
        GameMsg_S2C_RequestDivorceFail data = (GameMsg_S2C_RequestDivorceFail)msg;
        string str = SystemTips.GetTipsContent( data.m_Error );

        //结婚戒指不足，提示购买
        if( data.m_ErrorType == (int)GameMsg_S2C_RequestDivorceFail.ErrorType.NeedBuyRing ) {
            // The player is offered a buy button only for this error type. The boxed ushort after
            // the callback must stay a ushort, because OnGotoMallCart unboxes it as one.
            TipsBoxControl.ShowYesNoTipsBox( str, SystemTips.GetTipsContent("All_Buy"), OnGotoMallCart, (ushort)31019, null, null );
        } else {
            TipsBoxControl.ShowOKTipsBox( str, null );
        }
    }

    void OnGotoMallCart( object idObj ) {
        // Unboxing to ushort throws InvalidCastException if the object holds any other type, such
        // as a boxed int.
        ushort itemId = (ushort)idObj;

        // The cart type goes through int and back to the same enum value, so the Antique cart is
        // opened with the single item.
        int cartType = (int)CartControl.CartType.Antique;
        var itemList = new List<ushort>();
        itemList.Add( itemId );

        CartControl.CallMallCart( (CartControl.CartType)cartType, itemList );
    }
}

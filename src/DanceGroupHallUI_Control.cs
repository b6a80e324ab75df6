/*
 * Runs the dance-group hall window: a paged group list from the server, lookup by typed id,
 * applying and cancelling applications, creating a group, and switching between the Create and My
 * Group buttons. m_GroupId holds the group last picked from the list, found by search or sent by
 * the server, and the show-info, apply and cancel requests all act on it. Start registers the
 * server reply handlers. They update the cache in DanceGroupHallData and the
 * remaining-applications count, which is capped at 5 in this code, while RefreshInfo redraws the
 * label and buttons. Leaving clears the cached list and the list's init flag.
 */
using System;
using UnityEngine;

public class DanceGroupHallUI_Control : UIWnd {
    [SerializeField] private DanceGroupHallUI_DanceGroupList m_DanceGroupList;
    [SerializeField] private DanceGroupHallUI_Create            m_CreateUI;
    [SerializeField] private DanceGroupHallUI_OptionList        m_OptionList;
    [SerializeField] private UILabel                            m_ApplyCountRemind;

    [SerializeField] private UIInput                            m_DanceGroupId;

    [SerializeField] private UIImageButton                      m_CreateBtn;
    [SerializeField] private UIImageButton                      m_MyGroupBtn;

    /// <summary>
    /// The target of RequestShowInfo, RequestJoinIn and RequestCancelJoinIn; 0 after InitHallInfo
    /// until a group is picked.
    /// </summary>
    private uint                                                m_GroupId = 0;
    /// <summary>
    /// Set by OnStartInput. Update watches for the input losing focus, then clears it and validates
    /// the text once.
    /// </summary>
    private bool                                                m_InputGroupId = false;
    // Use this for initialization
    public override void OnShowWnd( WndData wndData ) {
        m_CreateUI.gameObject.SetActive( false );
        m_OptionList.HideObject();

        InitHallInfo();
        base.OnShowWnd( wndData );
    }

    //public for batton
    public void RequestGetGroupList( int begin ) {
        // The caller's index is zero-based and the server's is one-based: begin 0 asks for entries
        // starting at 1, 50 at a time.
        MainLogic.SendMsg( new GameMsg_C2S_GetDanceGroupInfoList {
            m_nBeginIndex = (uint)( begin+1 ),
            m_nCount = 50, 
        } );
        MsgWaitControl.StartWaiting( GameMsgType.MSG_S2C_SendDanceGroupInfoList );
    }

    public void RequestShowInfo() {
        // Only cached groups can be shown; an unknown id does nothing.
        var danceGroupInfo = DanceGroupHallData.GetDanceGroupInfoById( m_GroupId );
        if( danceGroupInfo != null ) {
            UIMgr.ShowUISync( UIFlag.UI_DanceGroupInfo, danceGroupInfo );
        }
    }

    public void RequestJoinIn() {
        MainLogic.SendMsg( new GameMsg_C2S_RequestEnterDanceGroup() {
            m_nGroupID = m_GroupId,
        } );
        // The quest event is broadcast as soon as the request is sent, before the result is known.
        // DONT_REQUIRE_LISTENER lets it go out with no subscriber.
        Messenger<ushort>.Broadcast( "QuestFunction", (ushort)GameFunctionType.GFT_JoinDanceGroup, MessengerMode.DONT_REQUIRE_LISTENER );
        MsgWaitControl.StartWaiting( GameMsgType.MSG_S2C_RequestEnterDanceGroupResult );
    }

    public void RequestCancelJoinIn() {
        MainLogic.SendMsg( new GameMsg_C2S_CancelRequestEnterDanceGroup() {
            m_nGroupID = m_GroupId,
        } );
        MsgWaitControl.StartWaiting( GameMsgType.MSG_S2C_CancelRequestEnterDanceGroupResult );
    }

    public void RequestCreateDanceGroup(string danceGroupName, string danceGroupIntro, ushort logo ) {
        MainLogic.SendMsg( new GameMsg_C2S_CreateDanceGroup() {
            m_strGroupName = danceGroupName,
            m_nGroupLogo = logo,
            m_GroupIntro = danceGroupIntro,
        } );
        Messenger<ushort>.Broadcast( "QuestFunction", (ushort)GameFunctionType.GFT_JoinDanceGroup, MessengerMode.DONT_REQUIRE_LISTENER );
        MsgWaitControl.StartWaiting( GameMsgType.MSG_S2C_CreateDanceGroupResult );
    }
    void Start()
    {
        NetObserver.AddNetMsgProcessor( (ushort)GameMsgType.MSG_S2C_SendDanceGroupInfoList, OnGetDanceGroupList );
        NetObserver.AddNetMsgProcessor( (ushort)GameMsgType.MSG_S2C_SendDanceGroupInfoResult, OnGetGroupInfoRes );
        NetObserver.AddNetMsgProcessor( (ushort)GameMsgType.MSG_S2C_RequestEnterDanceGroupResult, OnGetApplyResult );
        NetObserver.AddNetMsgProcessor( (ushort)GameMsgType.MSG_S2C_CancelRequestEnterDanceGroupResult, OnGetCancelApplyResult );
        NetObserver.AddNetMsgProcessor( (ushort)GameMsgType.MSG_S2C_CreateDanceGroupResult, OnGetCreateDanceGroupRes );
        NetObserver.AddNetMsgProcessor( (ushort)GameMsgType.MSG_S2C_SendSimpleDanceGroupInfo, GetSimpleGroupInfo);
        NetObserver.AddNetMsgProcessor( (ushort)GameMsgType.MSG_S2C_EnterDanceGroupResult, EnterDanceGroup);
        NetObserver.AddNetMsgProcessor( (ushort)GameMsgType.MSG_S2C_ExitDanceGroupResult, QuitDanceGroup);
        NetObserver.AddNetMsgProcessor( (ushort)GameMsgType.MSG_S2C_BeRemovedFromDanceGroup, DanceGroupRemoved);
        NetObserver.AddNetMsgProcessor( (ushort)GameMsgType.MSG_S2C_DanceGroupBeDissolved, DanceGroupRemoved);
        NetObserver.AddNetMsgProcessor( (ushort)GameMsgType.MSG_S2C_SendDanceGroupInfo, GetMyDanceGroup );
        NetObserver.AddNetMsgProcessor( (ushort)GameMsgType.MSG_S2C_DanceGroupBeRefuseRefresh, BeRefuseFreshGroupInfo );
    }

    // Update is called once per frame
    void Update () {
        // Polls each frame because editing has no end callback here; the flag reset ensures
        // OnFinishInput runs once per edit.
        if( m_InputGroupId && !m_DanceGroupId.selected ) {
            m_InputGroupId = false;
            OnFinishInput();
        }
    }

    private void InitHallInfo()
    {
        m_GroupId = 0;
        m_DanceGroupId.text = string.Empty;
        RefreshInfo();
        RequestGetGroupList(0);
    }

    void OnClickDanceGroupItem( GameObject go ) {
        if( go != null ) {
            var groupItem = go.GetComponent< DanceGroupHallUI_DanceGroupItem >();
            if( groupItem != null ) {
                m_GroupId = groupItem.m_DanceGroupInfo.m_nGroupID;
                m_OptionList.ShowOptionList( groupItem.transform, OptionListType.DanceGroupHallOption, 
                    groupItem.m_DanceGroupInfo );
            }
        }
    }

    private void OnStartInput() {
        m_InputGroupId = true;
    }
    private void OnFinishInput() {
        uint groupId = 0;
        // uint.TryParse rejects letters, negatives and values above uint.MaxValue, so "abc" or
        // "-3" empties the box while "42" is kept.
        bool isSuccess = uint.TryParse( m_DanceGroupId.text, out groupId );
        // 输入的不是数字
        if( !isSuccess ) {
            m_DanceGroupId.text = string.Empty;
        }
    }

    private void OnClickFindBtn() {
        if( !string.IsNullOrEmpty( m_DanceGroupId.text ) ) {
            uint groupId = 0;
            try {
                // If conversion throws, only a warning is logged and groupId stays 0, so the local
                // lookup and the server request both run with id 0.
                groupId = Convert.ToUInt32( m_DanceGroupId.text );
            } 
            catch( FormatException formatException ) {
                Debug.LogWarning("Pleas input number! " + formatException.ToString());
            }
            catch( Exception exception ) {
                Debug.LogWarning( exception.ToString() );
            }
            // 在本地查找
            var danceGroupInfo = DanceGroupHallData.GetDanceGroupInfoById( groupId );
            //若无，请求服务
            if( danceGroupInfo != null ) {
                m_GroupId = danceGroupInfo.m_nGroupID;
                UIMgr.ShowUISync( UIFlag.UI_DanceGroupInfo, danceGroupInfo );
            } else {
                // Unlike the other requests, this one starts no MsgWaitControl wait.
                MainLogic.SendMsg( new GameMsg_C2S_GetDanceGroupInfo() {
                    m_nGroupID = groupId,
                });
            }
        }
    }
    private void OnClickCreateBtn() {
        m_CreateUI.gameObject.SetActive( true );
        m_CreateUI.InitCreate();
    }
    private void OnClickMyGroupBtn() {
        UIMgr.ShowUISync( UIFlag.UI_MyDanceGroup, null );
    }

    private void OnClickBackBtn()
    {
        // Resetting the init flag and the cache makes the next visit rebuild the list from the
        // first page.
        m_DanceGroupList.mHasInit = false;
        DanceGroupHallData.ClearDanceGroupHallCache();

        var world = CSceneBehaviour.Current;
        if( null != world ) {
            var worldScene = world.gameObject.GetComponent<WorldScene>();
            if( null != worldScene ) {
                // Leaving is delegated to the WorldScene on the current scene object, if there is
                // one.
                worldScene.LeaveBuilding( UIID );
            }
        }
    }

    //from server
    private void OnGetDanceGroupList( GameMsgBase msg ) {
        GameMsg_S2C_SendDanceGroupInfoList danceGroupList = (GameMsg_S2C_SendDanceGroupInfoList)msg;
        DanceGroupHallData.AddDanceGroupInfoList( danceGroupList );
        RefreshInfo();
        // The first page builds the list and later pages are appended to it.
        if( m_DanceGroupList.mHasInit ) {
            m_DanceGroupList.AddDanceGroupList();
        } else {
            m_DanceGroupList.InitDanceGroupList();
        }
    }
    private void OnGetGroupInfoRes( GameMsgBase msg ) {
        GameMsg_S2C_GetDanceGroupInfoResult groupInfoRes = (GameMsg_S2C_GetDanceGroupInfoResult)msg;
        if( groupInfoRes.m_nResult != (int)GameMsg_S2C_GetDanceGroupInfoResult.GetDanceGroupInfoResult.Success ) {
            // 提示无工会
            var szMsg = SystemTips.GetTipsContent( "DanceGroup_FindNone" );
            TipsBoxControl.ShowOKTipsBox( szMsg, null );
        }
    }
    private void OnGetApplyResult( GameMsgBase msg ) {
        GameMsg_S2C_RequestEnterDanceGroupResult applyResult = (GameMsg_S2C_RequestEnterDanceGroupResult)msg;
        if( applyResult.m_nResult == (int)GameMsg_S2C_RequestEnterDanceGroupResult.RequestEnterDanceGroupResult.Success ) {
            //修改本地数据
            var danceGroupInfo = DanceGroupHallData.GetDanceGroupInfoById( m_GroupId );
            if( danceGroupInfo != null ) {
                danceGroupInfo.m_bHaveRequest = true;
            }
            m_DanceGroupList.RefreshDanceGroupList();
            // The count stops at 5, and the label shows what is left: after a third success the
            // second slot reads "2". The first slot stays null.
            if( DanceGroupHallData.m_ApplyCount < 5 ) {
                DanceGroupHallData.m_ApplyCount++;
                string[] params_value = new string[2];
                params_value[ 1 ] = ( 5 - DanceGroupHallData.m_ApplyCount ).ToString();
                m_ApplyCountRemind.text = SystemTips.GetTipsContent( "DanceGroup_ApplyCountRemind", params_value );
            }
        } else {
            // 申请失败
            string szMsg = SystemTips.GetTipsContent( "DanceGroup_ApplyError_"+ applyResult.m_nResult.ToString() );
            TipsBoxControl.ShowOKTipsBox( szMsg, null );
        }
    }
    private void OnGetCancelApplyResult( GameMsgBase msg ) {
        GameMsg_S2C_CancelRequestEnterDanceGroupResult cancelApplyResult = (GameMsg_S2C_CancelRequestEnterDanceGroupResult)msg;
        if( cancelApplyResult.m_nResult == (int)GameMsg_S2C_CancelRequestEnterDanceGroupResult.CancelRequestEnterDanceGroupResult.Success ) {
            //修改本地数据
            var danceGroupInfo = DanceGroupHallData.GetDanceGroupInfoById( m_GroupId );
            if( danceGroupInfo != null ) {
                danceGroupInfo.m_bHaveRequest = false;
            }
            m_DanceGroupList.RefreshDanceGroupList();
            // m_RequestIndex is decremented every time, while m_ApplyCount stops at 0.
            DanceGroupHallData.m_RequestIndex--;
            if( DanceGroupHallData.m_ApplyCount > 0 ) {
                DanceGroupHallData.m_ApplyCount--;
                string[] params_value = new string[2];
                params_value[ 1 ] = ( 5 - DanceGroupHallData.m_ApplyCount).ToString();
                m_ApplyCountRemind.text = SystemTips.GetTipsContent( "DanceGroup_ApplyCountRemind", params_value );
            }
        } else {
            // 取消申请失败
            string szMsg = SystemTips.GetTipsContent( "DanceGroup_CancelApplyError_" + cancelApplyResult.m_nResult.ToString() );
            TipsBoxControl.ShowOKTipsBox( szMsg, null );
        }
    }
    private void OnGetCreateDanceGroupRes( GameMsgBase msg ) {
        GameMsg_S2C_CreateDanceGroupResult createResult = (GameMsg_S2C_CreateDanceGroupResult)msg;

        // The key is built before the branch, so the success tip and the failure tip share the
        // same pattern.
        var szMsg = SystemTips.GetTipsContent( "DanceGroup_CreateDanceGroupRes_"+createResult.m_nResult.ToString() );

        if( createResult.m_nResult == (int)GameMsg_S2C_CreateDanceGroupResult.CreateDanceGroupResult.Success ) {
            // 创建成功，进入工会界面
            m_CreateUI.gameObject.SetActive(false);
            // EnterDanceGroup ignores its message, so null is passed to clear pending applications
            // and refresh the buttons.
            EnterDanceGroup(null);

            // The OK button of the success tip opens the My Group window.
            TipsBoxControl.ShowOKTipsBox( szMsg, ShowMyDanceGroup );

            Messenger<ushort>.Broadcast( "QuestAddDanceGroup", 0, MessengerMode.DONT_REQUIRE_LISTENER );
        } else {
            // 创建失败,提示相应信息
            TipsBoxControl.ShowOKTipsBox( szMsg, null );
        }
    }

    // Message-Respond
    private void GetSimpleGroupInfo( GameMsgBase msg ) {
        GameMsg_S2C_SendSimpleDanceGroupInfo simpleDancegroupInfo = (GameMsg_S2C_SendSimpleDanceGroupInfo)msg;
        // Caching the group and setting m_GroupId lets the info window's apply and show-info
        // requests act on it.
        DanceGroupHallData.AddNewInfo( simpleDancegroupInfo.m_GroupInfo );
        m_GroupId = simpleDancegroupInfo.m_GroupInfo.m_nGroupID;
        UIMgr.ShowUISync( UIFlag.UI_DanceGroupInfo, simpleDancegroupInfo.m_GroupInfo );
    }
    private void EnterDanceGroup( GameMsgBase msg ) {
        // Joining a group clears every pending application in the list and resets the count to 0.
        m_DanceGroupList.CancelAllApply();
        DanceGroupHallData.m_ApplyCount = 0;
        RefreshInfo();
    }
    private void QuitDanceGroup( GameMsgBase msg ) {
        GameMsg_S2C_ExitDanceGroupResult quitDanceGroupResult = (GameMsg_S2C_ExitDanceGroupResult)msg;
        if( quitDanceGroupResult.m_nResult == (int)GameMsg_S2C_ExitDanceGroupResult.ExitDanceGroupResult.Success ) {
            RefreshInfo();
        }
    }
    // 被管理员移除工会，或工会解散回来刷新一下
    private void DanceGroupRemoved( GameMsgBase msg ) {
        RefreshInfo();
    }

    private void ShowMyDanceGroup() {
        UIMgr.ShowUISync( UIFlag.UI_MyDanceGroup, null );
    }
    // 刷新界面
    private void RefreshInfo() {
        // 申请数
        string[] params_value = new string[2];
        // A player already in a group is shown 0 remaining applications; otherwise the label shows
        // 5 minus m_ApplyCount, so 2 applications shows 3.
        if( MyDanceGroupData.m_HasDanceGroup ) {
            params_value[1] = "0";
        } else {
            params_value[1] = ( 5 - DanceGroupHallData.m_ApplyCount ).ToString();
        }
        m_ApplyCountRemind.text = SystemTips.GetTipsContent( "DanceGroup_ApplyCountRemind", params_value );

        // 我的工会
        if( MyDanceGroupData.m_HasDanceGroup ) {
            m_CreateBtn.gameObject.SetActive( false );
            m_MyGroupBtn.gameObject.SetActive( true );
        } else {
            m_CreateBtn.gameObject.SetActive( true );
            m_MyGroupBtn.gameObject.SetActive( false );
        }
    }

    // 获取我的工会
    private void GetMyDanceGroup( GameMsgBase msg ) {
        RefreshInfo();
    }

    // 申请的工会拒绝了自己， 刷新界面，显示申请数量
    private void BeRefuseFreshGroupInfo( GameMsgBase msg ) {
        // The "as" cast skips a message of another type silently, whereas the direct casts in the
        // other handlers would throw InvalidCastException.
        var refreshMsg = msg as GameMsg_S2C_DanceGroupBeRefuseRefresh;
        if( refreshMsg != null ) {
            var dataInfo = DanceGroupHallData.GetDanceGroupInfoById( refreshMsg.m_GroupInfo.m_nGroupID );
            // 是否有该公会信息
            if( dataInfo != null ) {
                dataInfo.m_bHaveRequest = false;
            }
            m_DanceGroupList.RefreshDanceGroupList();
            // The same bookkeeping as a successful cancel: the request index always drops, and the
            // apply count drops only while above 0.
            DanceGroupHallData.m_RequestIndex--;
            if( DanceGroupHallData.m_ApplyCount > 0 ) {
                DanceGroupHallData.m_ApplyCount--;
                var countParams = new string[2];
                countParams[ 1 ] = ( 5 - DanceGroupHallData.m_ApplyCount ).ToString();
                m_ApplyCountRemind.text = SystemTips.GetTipsContent( "DanceGroup_ApplyCountRemind", countParams );
            }
        }
    }
}

/*
 * Shows an incoming amusement-device request from another player and sends the local player's
 * accept or refuse answer. OnShowWnd copies the request parameter into fields and fills the name,
 * sex and notice labels; the button handlers later use only the stored role ID and item index.
 * Confirming walks the main player to the device first when it is in the scene: the walk's
 * callback accepts, and a joystick move refuses. ResponseRequest is the one place that builds and
 * sends the reply message and removes the joystick hook.
 */
using UnityEngine;

public class AmusementUI_GetRequest : UIWnd
{
    /// <summary>
    /// 邀请界面中的角色名字
    /// </summary>
    [SerializeField]
    private UILabel m_RoleName;
    /// <summary>
    /// 邀请界面中的角色性别
    /// </summary>
    [SerializeField]
    private UILabel m_RoleSex;
    /// <summary>
    /// 邀请界面中的提示信息
    /// </summary>
    [SerializeField]
    private UILabel m_Info;
    
    /// <summary>
    /// 接受到的请求参数
    /// </summary>
    private AmusementActionParam_GetRequest m_Paran;
    /// <summary>
    /// 请求玩家的ID
    /// </summary>
    private uint m_RoleID;
    /// <summary>
    /// 请求设备的序列号
    /// </summary>
    private byte m_ItemIndex;

    //--------------------------------------------------------------------
    //--------------------------------------------------------------------
    public override void OnShowWnd(WndData wndData)
    {
        // Without extra data, the labels and stored IDs keep whatever the previous showing set.
        // ExData must be an AmusementActionParam_GetRequest, or the cast throws.
        if (wndData != null && wndData.ExData != null)
        {
            m_Paran = (AmusementActionParam_GetRequest)wndData.ExData;
            InitGetRequest();
        }
        base.OnShowWnd(wndData);
    }

    //--------------------------------------------------------------------
    private void InitGetRequest()
    {
        m_ItemIndex = m_Paran.m_ItemIndex;
        m_RoleID = m_Paran.m_RoleID;
        m_RoleName.text = m_Paran.m_RoleName;
        SetVIPColor(m_Paran.m_bIsVIP,m_Paran.m_nVIPLevel);
        m_RoleSex.text = SystemTips.GetTipsContent("Amusement_Sex_" + m_Paran.m_RoleSex.ToString());
        string tipsname = m_Paran.m_Notice;
        SceneItem item = CSceneBehaviour.Current.GetSceneObjByIndex(m_Paran.m_ItemIndex);
        if (item != null)
        {
            // A time egg device ignores the notice and builds the key from two parts. The first is
            // the open-egg text when the scene already has an egg, or the create-egg text
            // otherwise. The second is Love when the requester is the player's own couple, or
            // Friend otherwise. For example, an existing egg and a couple requester give
            // TimeEgg_InviteeOpenEggLove.
            if (item.DeviceID == (byte)AmusementSceneItemType.AmusementSceneItemType_TimeEgg)
            {
                string eggName = "TimeEgg_InviteeCrateEgg";
                string typeName = "Friend";
                TimeEggInfo eggInfo = TimeEggData.GetTimeEggByID(AmusementData.m_SceneId);
                if (eggInfo != null)
                {
                    eggName = "TimeEgg_InviteeOpenEgg";
                }
                if (CoupleData.m_HasCouple && (CoupleData.m_MyCoupleInfo != null) && m_RoleID == CoupleData.m_MyCoupleInfo.m_CoupleRoleId)
                {
                    typeName = "Love";
                }
                tipsname = eggName + typeName;
            }
            else
            {
                // Other devices append their device ID to the notice, so notice N and device 3
                // give key N3.
                tipsname += item.DeviceID.ToString();
            }
        }
        m_Info.text = SystemTips.GetTipsContent(tipsname);
    }
    //--------------------------------------------------------------------
    private void SetVIPColor(bool bIsVIP, ushort nVIPLevel)
    {
        ushort VIPLevel = 0;
        if (bIsVIP && nVIPLevel > 0)
        {
            VIPLevel = nVIPLevel;
        }
        m_RoleName.color = VIPData.GetVIPNameColor(VIPLevel, new Color(0f, 0f, 0f, 1f));
    }
    //--------------------------------------------------------------------
    private void OnClickInfoBtn()
    {
        MainLogic.RequestViewInfocard(m_RoleID);
    }
    //--------------------------------------------------------------------
    private void OnClickConfirmBtn()
    {
        SceneItem item = CSceneBehaviour.Current.GetSceneObjByIndex(m_ItemIndex);
        if (item != null)
        {
            if (AmusementData.m_MePoseID != 0 && AmusementUI_Control.amusementcontrol != null)
            {
                AmusementUI_Control.amusementcontrol.RequestStopPose();
            }
            // Because RefuseRequest is registered first, a joystick move during the auto-walk
            // turns the answer into a refusal. AcceptRequest is passed to AutoMove as its
            // callback.
            JoystickControl.Singletion.AddMoveCallBack(RefuseRequest);
            NewPlayer.MainPlayer.MovementMotor.StopAutoMove();
            NewPlayer.MainPlayer.MovementMotor.AutoMove(item.Center.position, item.Distance, AcceptRequest);
        }
        else
        {
            AcceptRequest();
        }
        // The window closes straight away in both branches, so the answer itself may only go out
        // later, when the walk ends.
        UIMgr.HideUI(UIID);
    }
    //--------------------------------------------------------------------
    private void OnClickCancelBtn()
    {
        RefuseRequest();
        UIMgr.HideUI(UIID);
    }
    //--------------------------------------------------------------------
    private void AcceptRequest()
    {
        ResponseRequest(true);
    }
    //--------------------------------------------------------------------
    private void RefuseRequest()
    {
        ResponseRequest(false);
    }
    //--------------------------------------------------------------------
    private void ResponseRequest(bool accept)
    {
        // Removing the joystick hook here stops a later stick move from sending a second answer
        // after this one has gone out.
        JoystickControl.Singletion.CancelMoveCallBack(RefuseRequest);
        AmusementActionParam_Response param = new AmusementActionParam_Response();
        param.m_Accept = accept;
        param.m_RoleID = m_RoleID;
        param.m_ItemIndex = m_ItemIndex;
        MainLogic.SendMsg(new GameMsg_C2S_DoAmusementAction() { m_ActionType = param.ActionType, m_Param = param });
    }
}

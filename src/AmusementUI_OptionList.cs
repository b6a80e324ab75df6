/*
 * Pops up a menu of actions next to a chosen player and runs the action picked. ShowOptionList
 * stores the player and chooses which buttons to show from host rights and the two players' sexes.
 * It then sizes the background to match and moves the menu vertically beside the target, kept
 * within two screen-space bounds. Each button handler acts on the stored player, either directly
 * or through AmusementUI_Control, and then hides the menu.
 */
using UnityEngine;

public class AmusementUI_OptionList : MonoBehaviour
{
    [SerializeField]
    private AmusementUI_Control m_Control;

    [SerializeField]
    private UIGrid grid;
    [SerializeField]
    private UIImageButton m_ViewCardBtn;
    [SerializeField]
    private UIImageButton m_AddFriendBtn;
    [SerializeField]
    private UIImageButton m_AddCoupleBtn;
    [SerializeField]
    private UIImageButton m_AddBlackBtn;
    [SerializeField]
    private UIImageButton m_ChatBtn;
    [SerializeField]
    private UIImageButton m_SetHostBtn;
    [SerializeField]
    private UIImageButton m_KickBtn;
    [SerializeField]
    private Transform m_TopLeftTran;
    [SerializeField]
    private Transform m_BottonRightTran;
    [SerializeField]
    private Transform m_BackgroundTran;
    [SerializeField]
    private Transform m_OptionParentTran;
    [SerializeField]
    private Camera m_Camera;
    [SerializeField]
    private UISprite m_Arrow;


    /// <summary>
    /// Set by ShowOptionList and read by every click handler, so no handler may run before a menu
    /// has been shown.
    /// </summary>
    AmusementPlayer m_PlayerInfo = null;

    //--------------------------------------------------------
    public void ShowOptionList(Transform targetTran, AmusementPlayer player)
    {
        m_PlayerInfo = player;
        SetOptions();
        // Positioning must come after SetOptions, because it reads the background height that Show
        // sets from the option count.
        SetOptionPosition(targetTran);
    }
    //--------------------------------------------------------
    public void HideObject()
    {
        gameObject.SetActive(false);
    }
    //--------------------------------------------------------
    private void SetOptions()
    {
        //判断性别是否相同,不同状态下会有添加情侣选项
        bool sameSex = false;
        // The flag named sameSex is set when the two sexes differ, and only then is the couple
        // button offered.
        if (AmusementData.m_MeInfo.m_RoleSex != m_PlayerInfo.m_RoleSex)
        {
            sameSex = true;
        }
        //先判断是否是管理员
        if (AmusementData.m_IsHost)
        {
            // A host also gets the set-host and kick buttons, giving 7 or 6 buttons against 5 or 4
            // for other players.
            if (sameSex)
            {
                Show(new AmusementOption[]{AmusementOption.ViewCard,AmusementOption.AddFriend,AmusementOption.AddCouple,
                    AmusementOption.AddBlack,AmusementOption.Chat,AmusementOption.SetHost,AmusementOption.Kick});
            }
            else
            {
                Show(new AmusementOption[]{AmusementOption.ViewCard,AmusementOption.AddFriend,
                    AmusementOption.AddBlack,AmusementOption.Chat,AmusementOption.SetHost,AmusementOption.Kick});
            }
        }
        else
        {
            if (sameSex)
            {
                Show(new AmusementOption[]{AmusementOption.ViewCard, AmusementOption.AddFriend, 
                    AmusementOption.AddCouple, AmusementOption.AddBlack, AmusementOption.Chat });
            }
            else
            {
                Show(new AmusementOption[]{AmusementOption.ViewCard, AmusementOption.AddFriend, 
                    AmusementOption.AddBlack, AmusementOption.Chat });
            }
        }
    }
    //--------------------------------------------------------
    private void Show(AmusementOption[] options)
    {
        // Every button is hidden first so none is left over from the last player. The grid is then
        // asked to reposition for the new set.
        HideAllBtn();
        foreach (AmusementOption op in options)
        {

            GetObject(op).SetActive(true);
        }
        grid.repositionNow = true;
        gameObject.SetActive(true);
        Vector3 localScale = m_BackgroundTran.localScale;
        // The background is 54 units tall per button, so 7 buttons make 378 and 4 make 216.
        localScale.y = options.Length * 54;
        m_BackgroundTran.localScale = localScale;
    }
    //--------------------------------------------------------
    private void HideAllBtn()
    {
        m_ViewCardBtn.gameObject.SetActive(false);
        m_AddFriendBtn.gameObject.SetActive(false);
        m_AddCoupleBtn.gameObject.SetActive(false);
        m_AddBlackBtn.gameObject.SetActive(false);
        m_ChatBtn.gameObject.SetActive(false);
        m_SetHostBtn.gameObject.SetActive(false);
        m_KickBtn.gameObject.SetActive(false);
    }
    //--------------------------------------------------------
    private GameObject GetObject(AmusementOption option)
    {
        GameObject obj = null;
        switch (option)
        {
            case AmusementOption.ViewCard:
                obj = m_ViewCardBtn.gameObject;
                break;
            case AmusementOption.AddFriend:
                obj = m_AddFriendBtn.gameObject;
                break;
            case AmusementOption.AddCouple:
                obj = m_AddCoupleBtn.gameObject;
                break;
            case AmusementOption.AddBlack:
                obj = m_AddBlackBtn.gameObject;
                break;
            case AmusementOption.Chat:
                obj = m_ChatBtn.gameObject;
                break;
            case AmusementOption.SetHost:
                obj = m_SetHostBtn.gameObject;
                break;
            case AmusementOption.Kick:
                obj = m_KickBtn.gameObject;
                break;
        }
        return obj;
    }
    //--------------------------------------------------------
    private void SetOptionPosition(Transform targetTran)
    {
        Vector3 scale = m_BackgroundTran.localScale;
        Vector3 topLeftScreen = m_Camera.WorldToScreenPoint(m_TopLeftTran.position);
        Vector3 bottonRightScreen = m_Camera.WorldToScreenPoint(m_BottonRightTran.position);
        //目标对象头像上点
        Vector3 headLocalPoint = targetTran.localPosition;
        // The menu's height is added above the target in its parent's space, and both points go
        // through the camera. As a result, backgroundMovePos.y ends up as the menu height in
        // screen pixels.
        headLocalPoint.y += scale.y;
        Vector3 headWorldPoint = targetTran.parent.TransformPoint(headLocalPoint);
        headWorldPoint.z = 0f;
        //目标对象世界坐标
        Vector3 targetPoint = targetTran.position;
        targetPoint.z = 0f;
        Vector3 targetScreenPoint = m_Camera.WorldToScreenPoint(targetPoint);
        //计算列表移动位移
        Vector3 backgroundMovePos = m_Camera.WorldToScreenPoint(headWorldPoint) - targetScreenPoint;

        // The arrow keeps its x and z and moves to the target's height before any clamping, so it
        // still points at the target when the menu is shifted.
        Vector3 arrowLocalPosition = m_Arrow.transform.position;
        arrowLocalPosition.y = m_Camera.ScreenToWorldPoint(targetScreenPoint).y;
        m_Arrow.transform.position = arrowLocalPosition;

        // The menu is centred on the target's height unless half its height would cross the top or
        // bottom bound, in which case it is pushed back inside. For example, a target at y 700
        // with a 300-pixel menu and a top bound of 800 gives 850, so the centre drops to 650.
        if (targetScreenPoint.y + (backgroundMovePos.y / 2) > topLeftScreen.y)//bg太高
        {
            targetScreenPoint.y = topLeftScreen.y - (backgroundMovePos.y / 2);
        }
        else if (targetScreenPoint.y - (backgroundMovePos.y / 2) < bottonRightScreen.y)//bg太低
        {
            targetScreenPoint.y = bottonRightScreen.y + (backgroundMovePos.y / 2);
        }
        Vector3 targetWorldPoint = m_Camera.ScreenToWorldPoint(targetScreenPoint);
        //设置列表位置
        Vector3 newOptionPos = m_OptionParentTran.position;
        // Only the y coordinate of the option parent changes; x and z stay where they are.
        newOptionPos.y = targetWorldPoint.y;
        m_OptionParentTran.position = newOptionPos;
    }
    //--------------------------------------------------------
    private void OnClickViewCardBtn()
    {
        MainLogic.RequestViewInfocard(m_PlayerInfo.m_RoleId);
        HideObject();
    }
    //--------------------------------------------------------
    private void OnClickAddFriendBtn()
    {
        // The friend request carries the sex as well, while the blacklist request below carries
        // only the ID and name.
        MainLogic.RequestAddFriend(new FriendInfo() { m_nRoleID = m_PlayerInfo.m_RoleId, m_strRoleName = m_PlayerInfo.m_RoleName, m_nSex = m_PlayerInfo.m_RoleSex });
        HideObject();
    }
    //--------------------------------------------------------
    private void OnClickAddCoupleBtn()
    {
        CoupleApplyData coupleInfo = new CoupleApplyData();
        coupleInfo.m_RoleId = m_PlayerInfo.m_RoleId;
        coupleInfo.m_RoleName = m_PlayerInfo.m_RoleName;
        // The couple application opens its own window with the player's ID and name.
        UIMgr.ShowUISync(UIFlag.UI_Couple_Apply, coupleInfo);
        HideObject();
    }
    //--------------------------------------------------------
    private void OnClickAddBlackBtn()
    {
        MainLogic.RequestForbidFriend(new FriendInfo() { m_nRoleID = m_PlayerInfo.m_RoleId, m_strRoleName = m_PlayerInfo.m_RoleName });
        HideObject();
    }
    //--------------------------------------------------------
    private void OnClickChatBtn()
    {
        ChatWndParam param = new ChatWndParam();
        param.m_RoleId = m_PlayerInfo.m_RoleId;
        param.m_Name = m_PlayerInfo.m_RoleName;
        // Chat opens on the private channel, addressed to this player.
        param.m_Channel = ChatChannel.Private;
        UIMgr.ShowUISync(UIFlag.UI_Chat, param);
        HideObject();
    }
    //--------------------------------------------------------
    private void OnClickSetHostBtn()
    {
        // Host changes and kicks are sent through AmusementUI_Control rather than directly.
        m_Control.RequestSetHost(m_PlayerInfo.m_RoleId);
        HideObject();
    }
    //--------------------------------------------------------
    private void OnClickKickBtn()
    {
        m_Control.RequestKickPlayer(m_PlayerInfo.m_RoleId);
        HideObject();
    }
}

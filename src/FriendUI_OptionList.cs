/*
 * Pop-up menu of actions for one selected player. A clicked list item first sets m_CurSelFriend
 * and m_CurSelFriendType, then calls SetOptions with its own transform. SetOptions picks a button
 * set for that type, shows only those buttons, resizes the background to fit them and moves the
 * menu vertically beside the item, kept inside two screen markers. The click handlers act on the
 * stored selection and hide the menu. They then send requests through MainLogic, open the chat
 * window or the notes panel, or refresh the friend list.
 */
using UnityEngine;

public class FriendUI_OptionList : MonoBehaviour {
    [SerializeField]
    private UIGrid grid;
    [SerializeField]
    public GameObject OptionScan;
    [SerializeField]
    public GameObject OptionAdd;
    [SerializeField]
    public GameObject OptionForbid;
    [SerializeField]
    public GameObject OptionPrivate;
    [SerializeField]
    public GameObject OptionDelete;
    [SerializeField]
    public GameObject OptionReworkNotes;

    [SerializeField]
    UIFlag whereComeFrom;
    [SerializeField]
    private GameObject friendItemListObj;
    [SerializeField]
    private GameObject rootGameObject;

    [SerializeField]
    private Transform m_TopLeftTran;
    [SerializeField]
    private Transform m_BottonRightTran;
    [SerializeField]
    private Transform m_BackgroundTran;
    [SerializeField]
    private Transform m_OptionParentTran;
    [SerializeField]
    private Camera m_FriendListCamera;

    [SerializeField]
    FriendUI_Notes friendUI_reworkNotes;

    /// <summary>
    /// The clicked list item sets this before SetOptions runs. Every action handler except
    /// OnBlockClickEvent reads it, and each of them logs and returns early when it is null.
    /// </summary>
    [HideInInspector]
    public FriendInfo m_CurSelFriend;

    //当前选择项的类型
    [HideInInspector]
    public FriendType m_CurSelFriendType;

    /// <summary>
    /// The buttons are shown first. The background is then sized to the number of requested types,
    /// not the number of buttons that exist, and the menu is moved next to targetTran.
    /// </summary>
    public void Show(OptionType[] optionTypes, Transform targetTran)
    {
        this.Show(optionTypes);
        UpdateBackground(optionTypes.Length, targetTran);
    }
    /// <summary>
    /// The background height is 32 plus 52 per button, applied through localScale.y, so five
    /// buttons give 32 + 260 = 292 units.
    /// </summary>
    private void UpdateBackground(int count, Transform targetTran)
    {
        Vector3 backgroundScale = m_BackgroundTran.localScale;
        backgroundScale.y = 32 + count * 52;
        m_BackgroundTran.localScale = backgroundScale;
        // 左上角的屏幕坐标值
        Vector3 tmpScreenMax = m_FriendListCamera.WorldToScreenPoint(m_TopLeftTran.position);
        // 右下角的屏幕坐标值
        Vector3 tmpScreenMin = m_FriendListCamera.WorldToScreenPoint(m_BottonRightTran.position);
        // 目标物体坐标换算成屏幕坐标
        Vector3 clickPos = targetTran.localPosition;
        // The target is offset by the background height and both points are projected to screen
        // space. The difference gives the band's height in pixels, stored below as
        // clickPosPixel.y.
        clickPos.y += backgroundScale.y;
        Vector3 clickPosWorld = targetTran.parent.TransformPoint(clickPos);
        clickPosWorld.z = 0;
        Vector3 clickPosPixelStep1 = targetTran.position;
        clickPosPixelStep1.z = 0;
        Vector3 clickPosScreen = m_FriendListCamera.WorldToScreenPoint(clickPosPixelStep1);
        //计算目标物体的高度+背景条的高度
        Vector3 clickPosPixel = m_FriendListCamera.WorldToScreenPoint(clickPosWorld) - clickPosScreen;
        //条幅高度的一半+目标物体的坐标大于上边界的屏幕坐标值
        if (clickPosScreen.y + clickPosPixel.y / 2 > tmpScreenMax.y)
        {
            // If a band centred on the target would reach above the top marker, its centre is
            // moved down until its top edge meets the marker. For example, a 200-pixel band at y
            // 700 with the top marker at 750 has its top at 800, so it moves to 750 - 100 = 650.
            clickPosScreen.y = tmpScreenMax.y - clickPosPixel.y / 2;
        }//如果屏幕坐标值小于下边界
        else if (clickPosScreen.y - clickPosPixel.y / 2 < tmpScreenMin.y)
        {
            // The same clamp is applied at the bottom marker. Only one side is ever corrected, so
            // a band taller than the gap between the markers stays aligned to the top.
            clickPosScreen.y = tmpScreenMin.y + clickPosPixel.y / 2;
        }
        //将屏幕坐标值转为世界坐标值
        Vector3 resetPosWorld = m_FriendListCamera.ScreenToWorldPoint(clickPosScreen);

        // Only the y of the option parent changes; its x and z keep their current values.
        Vector3 newPos = m_OptionParentTran.position;
        newPos.y = resetPosWorld.y;
        m_OptionParentTran.position = newPos;
    }

    //刷新显示当前选中的项
    public void Show(OptionType[] optionTypes)
    {
        // Everything is hidden first so buttons from a previous selection type do not stay
        // visible. Types with no assigned object are skipped.
        this.HideAll();
        foreach (OptionType optionType in optionTypes)
        {
            GameObject o = this.GetObject(optionType);
            if (o != null)
            {
                o.SetActive(true);
            }
        }
        // Asks the grid to rearrange its children for the new set of active buttons.
        grid.repositionNow = true;
        this.gameObject.SetActive(true);
    }

    public void HideObject()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Maps an option type to its button. A type without a case returns null, which Show ignores.
    /// </summary>
    private GameObject GetObject(OptionType optionType)
    {
        GameObject o = null;

        switch (optionType)
        {
            case OptionType.Add:
                o = OptionAdd;
                break;

            case OptionType.Scan:
                o = OptionScan;
                break;

            case OptionType.Forbid:
                o = OptionForbid;
                break;

            case OptionType.Private:
                o = OptionPrivate;
                break;

            case OptionType.Delete:
                o = OptionDelete;
                break;
            case OptionType.ReworkNotes:
                o = OptionReworkNotes;
                break;
        }

        return o;
    }

    private void HideAll()
    {
        if (OptionAdd != null)
        {
            OptionAdd.SetActive(false);
        }
        if (OptionForbid != null)
        {
            OptionForbid.SetActive(false);
        }
        if (OptionPrivate != null)
        {
            OptionPrivate.SetActive(false);
        }
        if (OptionScan != null)
        {
            OptionScan.SetActive(false);
        }
        if (OptionDelete != null)
        {
            OptionDelete.SetActive(false);
        }
        if (OptionReworkNotes != null)
        {
            OptionReworkNotes.SetActive(false);
        }
    }

    //查看详细
    private void OnScanClickEvent()
    {
        if (m_CurSelFriend == null)
        {
            Debug.LogError("Current selected SelectedItem is null.");
            return;
        }
        this.HideObject();
        MainLogic.RequestViewInfocard(m_CurSelFriend.m_nRoleID);
    }

    //添加好友
    private void OnAddClickEvent()
    {
        if (m_CurSelFriend == null)
        {
            Debug.LogError("Current selected SelectedItem is null.");
            return;
        }
        this.HideObject();
        MainLogic.RequestAddFriend(m_CurSelFriend);
    }

    //删除好友
    private void OnDeleteClickEvent()
    {
        if (m_CurSelFriend == null)
        {
            Debug.LogError("Current selected SelectedItem is null.");
            return;
        }
        this.HideObject();
        // A friend removal is handed to a yes/no prompt, and the message is sent from
        // DelFriendCallback. Blacklist entries are removed immediately. Any other type sends
        // nothing.
        switch (m_CurSelFriendType)
        {
            case FriendType.FriendList:
                GameMsg_C2S_RemoveFriend removeMsg = new GameMsg_C2S_RemoveFriend();
                removeMsg.m_nRoleId = m_CurSelFriend.m_nRoleID;
                TipsBoxControl.ShowYesNoTipsBox(SystemTips.GetTipsContent("Fri_DelFriend1"), DelFriendCallback, removeMsg);
                break;
            case FriendType.BlackList:
                MainLogic.SendMsg(new GameMsg_C2S_RemoveBlackList() { m_nRoleId = m_CurSelFriend.m_nRoleID });
                break;
        }
        // The list refresh is requested right after the prompt is shown or the message is sent,
        // without waiting for a reply.
        friendItemListObj.SendMessage("InitList", m_CurSelFriendType, SendMessageOptions.DontRequireReceiver);
    }

    private void DelFriendCallback(object obj)
    {
        // The object is the removeMsg handed to the prompt in OnDeleteClickEvent, hence the cast.
        GameMsg_C2S_RemoveFriend msg = (GameMsg_C2S_RemoveFriend)obj;
        MainLogic.SendMsg(msg);
    }

    //屏蔽好友
    private void OnForbidClickEvent()
    {
        if (m_CurSelFriend == null)
        {
            Debug.LogError("Current selected SelectedItem is null.");
            return;
        }
        this.HideObject();
        MainLogic.RequestForbidFriend(m_CurSelFriend);
    }

    //私聊
    private void OnPrivateClickEvent()
    {
        if (m_CurSelFriend == null)
        {
            Debug.LogError("Current selected SelectedItem is null.");
            return;
        }
        this.HideObject();
        // When the menu belongs to the chat window, the private-chat target is pushed into that
        // window's input by message. From anywhere else, the chat window is opened with the same
        // parameters.
        switch (whereComeFrom)
        {
            case UIFlag.UI_Chat:
                ChatWndParam chatWndParam = new ChatWndParam();
                chatWndParam.m_Name = FriendData.GetFriendDisplayName(m_CurSelFriend);
                chatWndParam.m_RoleId = m_CurSelFriend.m_nRoleID;
                chatWndParam.m_Channel = ChatChannel.Private;
                rootGameObject.SendMessage("SetInputText", chatWndParam, SendMessageOptions.DontRequireReceiver);
                break;

            default:
                ChatWndParam chatWndParam1 = new ChatWndParam();
                chatWndParam1.m_RoleId = m_CurSelFriend.m_nRoleID;
                chatWndParam1.m_Name = FriendData.GetFriendDisplayName(m_CurSelFriend);
                chatWndParam1.m_Channel = ChatChannel.Private;

                UIMgr.ShowUISync(UIFlag.UI_Chat, chatWndParam1);
                break;
        }
    }

    //备注
    private void OnReworkNotesClickEvent()
    {
        if (m_CurSelFriend == null)
        {
            Debug.LogError("Current selected SelectedItem is null.");
            return;
        }
        this.HideObject();
        // The notes panel is filled with the stored note before it is shown. FriendUI_Notes later
        // compares its input against this same m_CurSelFriend.
        friendUI_reworkNotes.setInputDefaltText(m_CurSelFriend.m_strNotes);
        friendUI_reworkNotes.setActiveTrue();
    }

    /// <summary>
    /// Chooses the button set for the current type; for example, a blacklist entry gets only Add
    /// and Delete. A type without a case leaves the menu as it was.
    /// </summary>
    public void SetOptions(Transform targetTran)
    {
        switch (m_CurSelFriendType)
        {
            case FriendType.FriendList:
                this.Show(new OptionType[] { OptionType.Scan, OptionType.Private, OptionType.Forbid, OptionType.Delete, OptionType.ReworkNotes }, targetTran);
                break;

            case FriendType.PlayerMate:
                this.Show(new OptionType[] { OptionType.Scan, OptionType.Private, OptionType.Add }, targetTran);
                break;

            case FriendType.ChatFriend:
                this.Show(new OptionType[] { OptionType.Scan, OptionType.Private, OptionType.Add }, targetTran);
                break;

            case FriendType.BlackList:
                this.Show(new OptionType[] { OptionType.Add, OptionType.Delete }, targetTran);
                break;

            case FriendType.FindPlayer:
                this.Show(new OptionType[] { OptionType.Scan, OptionType.Add, OptionType.Forbid }, targetTran);
                break;
            case FriendType.NearPlayerList:
                this.Show(new OptionType[] { OptionType.Scan, OptionType.Private, OptionType.Add }, targetTran);
                break;
        }
    }

    private void OnBlockClickEvent()
    {
        // Closes the menu without acting on the selection.
        this.HideObject();
    }
}

/*
 * Sets which room buttons and labels are shown and usable for the local player in a live room.
 * SetBtnStatus chooses visibility by room role and status, and UpdateOperatorState then enables or
 * disables the operator controls depending on the main operator and the room status. The two
 * methods share the vote buttons and the cloth checkbox collider, so whichever runs last decides
 * them. UpdateStageInfo and UpdatePlayerState fill the song, mode, level and ready labels with
 * localized tip text, and the cloth checkbox forwards clicks to the room controller.
 */
using UnityEngine;

public class LiveRoomStatusBtn_Ctrl : MonoBehaviour {

    [SerializeField]
    private LiveRoomUI_Ctrl m_LiveRoomCtrl;                //LiveRoomUI总控
    [SerializeField]
    private UILabel m_SongName;                                       //屏幕Label:当前歌曲
    [SerializeField]
    private UILabel m_ModeName;                                       //屏幕Label:当前模式
    [SerializeField]
    private UILabel m_LevName;                                         //屏幕Label:当前等级
    [SerializeField]
    private UIImageButton mReadyBtn;
    [SerializeField]
    private UIImageButton mStartBtn;
    [SerializeField]
    private UIImageButton mModeSetBtn;
    [SerializeField]
    private UIImageButton mPlayerSetBtn;
    [SerializeField]
    private UIImageButton mCloseRoomBtn;
    [SerializeField]
    private GameObject mOpenVoteBtn;
    [SerializeField]
    private GameObject mCloseVoteBtn;
    [SerializeField]
    private UIImageButton mItemBtn;
    [SerializeField]
    private UIImageButton mMallBtn;
    [SerializeField]
    private UIImageButton mAudienceBtn;
    [SerializeField]
    private UILabel mLabelReady;
    [SerializeField]
    private UILabel mLabelSetPlayer;
    [SerializeField]
    private UICheckboxExtern m_DefaultClothCheckBox;

    [SerializeField]
    private GameObject m_GuestUIBtn;
    [SerializeField]
    private GameObject m_GuestUIGuestList;

    [SerializeField]
    private UIImageButton m_SearchBtn;

    void Start()
    {
    }

    public void SetBtnStatus(RoleRoomType roleType, LiveRoomStatus roomState)                                                //切换开始按键状态
    {
        // Stays false for every role but Operator, so a role outside the three branches keeps its
        // other buttons as they were but loses the operator controls.
        bool bShowOperator = false;
        if (roleType == RoleRoomType.Audience)
        {
            mReadyBtn.gameObject.SetActive(false);
            mAudienceBtn.gameObject.SetActive(true);
            mItemBtn.gameObject.SetActive(true);
            mMallBtn.gameObject.SetActive(true);
        }
        else if (roleType == RoleRoomType.Dancer)
        {
            // Relies on status order: Ending and any status declared after it hide the ready
            // button.
            if (roomState >= LiveRoomStatus.Ending)
            {
                mReadyBtn.gameObject.SetActive(false);
            }
            else
            {
                mReadyBtn.gameObject.SetActive(true);
            }
            mAudienceBtn.gameObject.SetActive(false);
            mItemBtn.gameObject.SetActive(true);
            mMallBtn.gameObject.SetActive(true);
        }
        else if(roleType == RoleRoomType.Operator)
        {
            mReadyBtn.gameObject.SetActive(false);
            mAudienceBtn.gameObject.SetActive(false);
            mItemBtn.gameObject.SetActive(false);
            mMallBtn.gameObject.SetActive(false);
            bShowOperator = true;
        }

        mStartBtn.gameObject.SetActive(bShowOperator);
        mPlayerSetBtn.gameObject.SetActive(bShowOperator);
        mCloseRoomBtn.gameObject.SetActive(bShowOperator);
        mOpenVoteBtn.gameObject.SetActive(bShowOperator);
        mCloseVoteBtn.gameObject.SetActive(bShowOperator);
        // The mode button stays visible for everyone, but only operators can press it.
        mModeSetBtn.isEnabled = bShowOperator;
        m_GuestUIBtn.SetActive(bShowOperator);
        m_GuestUIGuestList.SetActive(bShowOperator);
        // Turning off the collider leaves the checkbox visible but unclickable; its starting check
        // comes from RoomData.UseDefaultCloth.
        m_DefaultClothCheckBox.gameObject.collider.enabled = bShowOperator;
        m_DefaultClothCheckBox.startsChecked = RoomData.UseDefaultCloth;

        // The search button is hidden for every role.
        m_SearchBtn.gameObject.SetActive(false);
    }

    public void UpdateStageInfo(string name,SongMode mode, SongLevel level)
    {
        m_SongName.text = name;

        string strMode = string.Empty;
        if (mode == SongMode.None)
        {
            strMode = SystemTips.GetTipsContent("Room_ModeAll");
        }
        else
        {
            // Any mode other than None is looked up by its byte value as a model ID; an unknown ID
            // leaves the label empty.
            CModelInfo modelInfo = StaticData.ModelDataMgr.GetModelByID((byte)mode);
            if (modelInfo != null)
            {
                strMode = modelInfo.m_strModelName;
            }
        }
        m_ModeName.text = strMode;

        string strLevel = string.Empty;
        // Any level other than Easy or Normal shows the hard text.
        if (level == SongLevel.Easy)
        {
            strLevel = SystemTips.GetTipsContent("Room_LevelEasy");
        }
        else if (level == SongLevel.Normal)
        {
            strLevel = SystemTips.GetTipsContent("Room_LevelNormal");
        }
        else
        {
            strLevel = SystemTips.GetTipsContent("Room_LevelHard");
        }
        m_LevName.text = strLevel;
    }

    public void UpdatePlayerState(RoleRoomState state)
    {
        // The ready button label offers to cancel once the player is ready and to prepare
        // otherwise.
        if (state == RoleRoomState.Ready)
        {
            mLabelReady.text = SystemTips.GetTipsContent("Studio_Cancel");
        }
        else
        {
            mLabelReady.text = SystemTips.GetTipsContent("Studio_Prepare");
        }
    }

    public void UpdateOperatorState(bool isMainOperator, bool hasMainOperator, bool openVote, LiveRoomStatus roomState)
    {
        // Nothing is changed until the local player's room data exists.
        if (RoomData.Me == null)
        {
            return;
        }

        Color lightBlue = new Color(118f / 255f, 241f / 255f, 1f);

        // Controls are usable unless a main operator exists and the caller is not it, or the room
        // is Ending; for example, hasMainOperator true with isMainOperator false gives false.
        bool bCanOpt = true;
        if (hasMainOperator)
        {
            bCanOpt &= isMainOperator;
        }
        if (roomState == LiveRoomStatus.Ending)
        {
            bCanOpt = false;
        }
        mStartBtn.isEnabled = bCanOpt;
        mModeSetBtn.isEnabled = bCanOpt;
        mCloseRoomBtn.isEnabled = bCanOpt;
        mPlayerSetBtn.isEnabled = bCanOpt;
        m_DefaultClothCheckBox.gameObject.collider.enabled = bCanOpt;
        if (bCanOpt)
        {
            mLabelSetPlayer.color = lightBlue;
            // Exactly one vote button shows: open when openVote is true and close otherwise, while
            // unusable controls hide both.
            mOpenVoteBtn.gameObject.SetActive(openVote);
            mCloseVoteBtn.gameObject.SetActive(!openVote);
        }
        else
        {
            mLabelSetPlayer.color = Color.white;
            mOpenVoteBtn.gameObject.SetActive(false);
            mCloseVoteBtn.gameObject.SetActive(false);
        }

        // End also disables closing the room, though the other controls still follow bCanOpt.
        if (roomState == LiveRoomStatus.Ending || roomState == LiveRoomStatus.End)
        {
            mCloseRoomBtn.isEnabled = false;
        }
    }

    private void OnClickDefaultCloth()
    {
        if (m_LiveRoomCtrl != null)
        {
            // Sends the checkbox's current checked state to the room controller.
            m_LiveRoomCtrl.RequestSetDefaultCloth(m_DefaultClothCheckBox.isChecked);
        }
    }

    public void SetDefaultClothState(bool isCheck)
    {
        m_DefaultClothCheckBox.CheckedInstantly = isCheck;
    }
}

/*
 * Edits the note attached to the friend currently selected in the option list. The option list
 * fills the input with the old note and shows this panel. OK sends a change request only when the
 * text differs, stores the text locally and asks the friend control to rebuild the friend list.
 * Close and cancel just hide the panel.
 */
using UnityEngine;

public class FriendUI_Notes : MonoBehaviour {
    [SerializeField]
    UIInput FriendNotes;
    [SerializeField]
    FriendUI_OptionList friendUI_OptionList;
    [SerializeField]
    GameObject friendUI_Ctrl;

    #region event message
    public void setActiveTrue()
    {
        this.gameObject.SetActive(true);
    }
    public void setActiveFalse()
    {
        this.gameObject.SetActive(false);
    }

    public void setInputDefaltText(string text)
    {
        this.FriendNotes.text = text;
    }
    //关闭备注界面
    private void OnBtnCloseClickEvent()
    {
        this.gameObject.SetActive(false);
    }

    //点击确定按钮
    private void OnOKClickEvent()
    {
        GameMsg_C2S_ReworkFriendNotes ReworkNotes = new GameMsg_C2S_ReworkFriendNotes();
        try
        {
            // The check runs before the local copy is overwritten below. If the two steps were
            // swapped, the texts would always match and no request would ever be sent.
            if (FriendNotes.text != friendUI_OptionList.m_CurSelFriend.m_strNotes)
            {
                ReworkNotes.m_strNotes = FriendNotes.text;
                ReworkNotes.m_nSelectRoleID = friendUI_OptionList.m_CurSelFriend.m_nRoleID;
                MainLogic.SendMsg(ReworkNotes);
            }
            friendUI_OptionList.m_CurSelFriend.m_strNotes = FriendNotes.text;
            friendUI_Ctrl.SendMessage("InitList", FriendType.FriendList, SendMessageOptions.DontRequireReceiver);
            this.setActiveFalse();
        }
        catch (System.Exception e)
        {
            TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("Input Error"), null);
            Debug.LogError("Find player ID is Error! Becaus: " + e.ToString());
            return;
        }
    }

   //点击Cancel按钮
    private void OnBtnCancelClickEvent()
    {
        this.gameObject.SetActive(false);
    }

    #endregion

}

/********************************************************
    FileName: MyDanceGroupUI_Record.cs
    Description: 舞团事件记录界面
********************************************************/
using UnityEngine;

public class MyDanceGroupUI_Record : MonoBehaviour
{
    [SerializeField]
    private MyDanceGroupUI_Control m_control = null;

    [SerializeField]
    private MyDanceGroupUI_RecordList m_recrodList = null;

    [SerializeField]
    private MyDanceGroupUI_RecordPageItemList m_pageItemList = null;

	[SerializeField]
    private UIImageButton m_changBtn;

    [SerializeField]
    private UILabel m_changeBtnName;

    [SerializeField]
    private PlayMakerFSM m_FSM;

    /// <summary>
    /// Selected day: 1 is today, 2 is yesterday, 3 is the day before. OnClickPageItem sets it and
    /// InitRecord reads it.
    /// </summary>
    private ushort m_nShowIndex = 1;

    private void Start()
    {
    }

    /// <summary>
    /// 获取数据
    /// </summary>
    public void GetRecord()
    {
        // Rebuilds the day page buttons first, then asks the main control to request the records.
        this.m_pageItemList.InitList();
        this.m_control.RequestDanceGroupGetRecords();
    }

    /// <summary>
    /// 初始化舞团事件数据列表
    /// </summary>
    public void InitRecord(bool bAdd = false, DanceGroupRecordInfo info = null)
    {
        // Redraws the record list for the selected day. Any value other than 1, 2 or 3 draws
        // nothing.
        switch (this.m_nShowIndex)
        {
            case 1:
                this.m_recrodList.InitRecordList(MyDanceGroupData.m_firstDayRecords);
                break;
            case 2:
                this.m_recrodList.InitRecordList(MyDanceGroupData.m_secondDayRecords);
                break;
            case 3:
                this.m_recrodList.InitRecordList(MyDanceGroupData.m_thirdDayRecords);
                break;
        }
    }

    void OnClickDayRecord()
    {

    }

    /// <summary>
    /// Reached through the page item's UIButtonMessage, whose target SetButtonMessage sets to this
    /// GameObject. It updates the caption, the selected day and the list together.
    /// </summary>
    void OnClickPageItem(GameObject obj)
    {
        MyDanceGroupUI_RecordPageItem temp = obj.GetComponent<MyDanceGroupUI_RecordPageItem>();
        // If the clicked object has no page item, or the caption label is missing, nothing changes
        // except the FSM event below.
        if (temp != null && this.m_changeBtnName != null)
        {
            switch (temp.GetPageType())
            {
                case RecordPageType.RecordPageType_Tod:
                    this.m_changeBtnName.text = SystemTips.GetTipsContent("DanceGroup_Record_Today");
                    this.m_nShowIndex = 1;
                    this.m_recrodList.InitRecordList(MyDanceGroupData.m_firstDayRecords);
                    break;
                case RecordPageType.RecordPageType_Yes:
                    this.m_changeBtnName.text = SystemTips.GetTipsContent("DanceGroup_Record_Yestoday");
                    this.m_nShowIndex = 2;
                    this.m_recrodList.InitRecordList(MyDanceGroupData.m_secondDayRecords);
                    break;
                case RecordPageType.RecordPageType_BefYe:
                    this.m_changeBtnName.text = SystemTips.GetTipsContent("DacneGroup_Recrod_BeforeYestoday");
                    this.m_nShowIndex = 3;
                    this.m_recrodList.InitRecordList(MyDanceGroupData.m_thirdDayRecords);
                    break;
            }
        }

        // Fires the FSM event on every click, whether or not a page was recognised.
        this.m_FSM.Fsm.Event("OnClick");
    }
}

/*
 * One day selector button in the record screen. SetName stores the page type and sets the label
 * from the tips table. SetDragPanel and SetButtonMessage wire the button to the scroll panel and
 * to MyDanceGroupUI_Record, whose OnClickPageItem reads GetPageType.
 */
using UnityEngine;

public class MyDanceGroupUI_RecordPageItem : MonoBehaviour
{

    [SerializeField]
    private UILabel m_PageName = null;
    [SerializeField]
    private UIButtonMessage m_Button = null;
    [SerializeField]
    private UIDragPanelContents m_DragContent = null;

    private RecordPageType m_pageType;

    #region 设置页码页码名

    public void SetName(RecordPageType pageType)
    {
        this.m_pageType = pageType;
        // A page type outside the three cases is still stored, but the label keeps its old text.
        switch (pageType)
        {
            case RecordPageType.RecordPageType_Tod:
                this.m_PageName.text = SystemTips.GetTipsContent("DanceGroup_Record_Today");
                break;
            case RecordPageType.RecordPageType_Yes:
                this.m_PageName.text = SystemTips.GetTipsContent("DanceGroup_Record_Yestoday");
                break;
            case RecordPageType.RecordPageType_BefYe:
                this.m_PageName.text = SystemTips.GetTipsContent("DacneGroup_Recrod_BeforeYestoday");
                break;
        }
    }

    #endregion

    public RecordPageType GetPageType()
    {
        return this.m_pageType;
    }

    #region 设置拖动面板

    public void SetDragPanel(UIDraggablePanel panel)
    {
        this.m_DragContent.draggablePanel = panel;
    }

    #endregion

    #region 设置点击消息

    public void SetButtonMessage(MyDanceGroupUI_Record control)
    {
        // Clicks are sent to the record screen's GameObject, where OnClickPageItem handles them.
        this.m_Button.target = control.gameObject;
    }

    #endregion
}

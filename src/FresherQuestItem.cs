/*
 * Represents one day's entry in the newcomer quest list. It holds the QuestItem passed to Init,
 * shows a day title and at most one of two status markers, and reports selection back to the quest
 * window. SetRadioRoot groups its checkbox under a radio root and also supplies the controller
 * that OnClickEvent notifies when the box becomes checked.
 */
using UnityEngine;

public class FresherQuestItem : MonoBehaviour
{
    #region 实例变量
    [SerializeField]
    private UICheckboxExtern m_SelfCheckBox;

    [SerializeField]
    private UILabel m_LabelDay;

    [SerializeField]
    private GameObject m_StateFinish;

    [SerializeField]
    private GameObject m_StateCanFinish;
    #endregion
    #region 静态变量

    private FresherQuestItemList m_ItemList;
    private UIFresherQuest_Ctrl m_FresherQuestCtrl;
    #endregion
    #region 实例方法
    private QuestItem m_QuestInfo;
    public QuestItem GetQuestItem
    {
        get
        {
            return m_QuestInfo;
        }
    }
    public void Init(QuestItem info)
    {
        m_QuestInfo = info;
    }

    /// <summary>
    /// HaveAward shows the finished marker and UnAward the claimable marker. Any other state, or a
    /// quest beyond the current one (validTime false), hides both.
    /// </summary>
    public void SetState(QuestState state ,bool validTime)
    {
        if (validTime)
        {
            if (state == QuestState.HaveAward)
            {
                m_StateFinish.SetActive(true);
                m_StateCanFinish.SetActive(false);
            }
            else if (state == QuestState.UnAward)
            {
                m_StateCanFinish.SetActive(true);
                m_StateFinish.SetActive(false);
            }
            else
            {
                m_StateCanFinish.SetActive(false);
                m_StateFinish.SetActive(false);
            }
        }
        else
        {
            m_StateCanFinish.SetActive(false);
            m_StateFinish.SetActive(false);
        }
    }

    public void SetRadioRoot(Transform target, UIFresherQuest_Ctrl fresherQuestCtrl)
    {
        m_FresherQuestCtrl = fresherQuestCtrl;
        m_SelfCheckBox.radioButtonRoot = target;
    }

    public void SetTitle(string title)
    {
        m_LabelDay.text = title;
    }
    #endregion
    public UICheckboxExtern GetCheckBox()
    {
        return m_SelfCheckBox;
    }
    /// <summary>
    /// Only a check, not an uncheck, triggers selection, and nothing happens before SetRadioRoot
    /// has provided a controller.
    /// </summary>
    public void OnClickEvent(bool isCheck)
    {
        if(isCheck && null != m_FresherQuestCtrl)
        { 
            //改变选择状态
            m_FresherQuestCtrl.OnSelectItem(this);
        }
    }
}

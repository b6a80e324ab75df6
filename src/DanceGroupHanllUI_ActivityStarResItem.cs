/*
 * Sets up one star reward description entry. SetInfo stores the level and controller, picks one of
 * two layouts by level parity, and shows the entry only for levels the group has passed. A click
 * asks the controller for that level's tips.
 */
using UnityEngine;

public class DanceGroupHanllUI_ActivityStarResItem : MonoBehaviour {

    [SerializeField]
    UISprite m_StarIconSprite;    // 图标

    [SerializeField]
    UILabel  m_DesLabel;

    [SerializeField]
    UISprite  m_BgSprite;     // 背景图片

    [HideInInspector]
    public MyDanceGroupUI_Activity m_Control = null;

    [HideInInspector]
    public  ushort m_nStarLevel      = 0;      // 当前星级


    ///<summary>
    /// 点击事件 @
    ///</summary>
    void OnDesClick()
    {
        m_Control.ShowStarResTips(m_nStarLevel);
    }


    ///<summary>
    /// 设置奖励图标信息   @
    // nStarLevel:  第几颗星
    // MyDanceGroupUI_Activity:  控制器
    // DanceGroupActivityStarBaseInfo: 对应星级活跃值信息
    ///</summary>
    public void SetInfo(ushort nStarLevel, MyDanceGroupUI_Activity control, DanceGroupActivityStarBaseInfo info)
    {
        m_nStarLevel = nStarLevel;
        m_Control = control;

        // The subtraction is done in int. Levels 2 and 4 give 0 and use the first layout, while
        // levels 1 and 3 give -1 and 1 and use the mirrored one.
        if ((m_nStarLevel - 2) % 2 == 0)
        {
            m_StarIconSprite.transform.localPosition = new Vector3(-80, 0, -1);
            m_DesLabel.transform.localPosition = new Vector3(0, 0, -5);
            m_BgSprite.transform.localPosition = Vector3.zero;
        }
        else
		{
			m_StarIconSprite.transform.localPosition = new Vector3(48, 0, -1);
			m_DesLabel.transform.localPosition = new Vector3(-40, 0, -5);
			m_BgSprite.transform.localPosition = new Vector3(-40, 0, 0);
        }

        // An entry at or above the group's current level is hidden.
        if( MyDanceGroupData.m_activityInfo.m_nStarLevel > m_nStarLevel)             
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }

        m_DesLabel.text = info.m_strName;
    }
}

/*
 * Holds one page-indicator spot, exposing its checkbox and click button to the owning list, while
 * m_PicSpotIndex records which picture index the spot stands for.
 */
using UnityEngine;
public class ActivityUI_PictureSpotItem : MonoBehaviour 
{
    #region Variable
    [SerializeField]
    private UICheckboxExtern m_Checkbox;
    [SerializeField]
    private UIButtonMessage m_Button;

    public int m_PicSpotIndex = 0;
    #endregion //Variable

    #region Function
    public UIButtonMessage PicSpotButton
    {
        get
        {
            return m_Button;
        }
    }
    public UICheckboxExtern PicSpotRadio
    {
        get
        {
            return m_Checkbox;
        }
    }

    public void SetPicSpotIndex(int index)
    {
        m_PicSpotIndex = index;
    }
    #endregion //Function
}

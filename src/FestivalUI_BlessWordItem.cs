/*
 * One bless word entry. SetWordItem copies the index and text from a FestivalBlessWord, sends its
 * button's messages to the owning FestivalUI_BlessWord's object, and makes the grid transform its
 * checkbox's radio root.
 */
using UnityEngine;

public class FestivalUI_BlessWordItem : MonoBehaviour 
{
    [SerializeField]
    private UILabel m_BlessWord;
    [SerializeField]
    private UIButtonMessage m_Button;
    [SerializeField]
    private UICheckboxExtern m_CheckBox;

    /// <summary>
    /// Read by FestivalUI_BlessWord when this entry is preselected or clicked.
    /// </summary>
    public byte m_WordIndex;


    public UICheckboxExtern WordCheckBox
    {
        get { return m_CheckBox; }
    }

    public void SetWordItem(FestivalBlessWord info ,FestivalUI_BlessWord control, Transform trans)
    {
        m_WordIndex = info.m_WordIndex;
        m_BlessWord.text = info.m_WordContent;
        m_Button.target = control.gameObject;
        
        m_CheckBox.radioButtonRoot = trans;
    }

}

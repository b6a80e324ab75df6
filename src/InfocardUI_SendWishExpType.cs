using UnityEngine;

public class InfocardUI_SendWishExpType : MonoBehaviour
{
    [SerializeField]
    UILabel                     m_ExpType = null;

    byte                        m_Type = 0;

    public byte Type
    {
        get { return m_Type; }
        set { m_Type = value; }
    }

    public void SetLabel(string str)
    {
        m_ExpType.text = str;
    }

    /// <summary>
    /// A checked option shows white text; an unchecked one uses a fixed tint.
    /// </summary>
    public void SetChecked(bool bCheck)
    {
        if (bCheck)
        {
            m_ExpType.color = Color.white;
        }
        else
        {
            Color c = new Color(0x69/255f, 0xF9/255f, 1, 1);
            m_ExpType.color = c;
        }
    }
}

/*
 * Marks a reason option either as the free-text choice or as a preset whose text is read from its
 * label each time.
 */
using UnityEngine;

public class CoupleUI_AcceptRefuse_ReasonType : MonoBehaviour
{
    [SerializeField]
    private bool m_Other;
    [SerializeField]
    private UILabel m_Reason;

    public bool Other
    {
        get { return m_Other; }
    }
    public string Reason
    {
        get { return m_Reason.text; }
    }
}

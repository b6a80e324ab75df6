/*
 * Shows the combo counter once the count reaches a threshold. Setting ComboCount sends "effectin"
 * to the FSM on first display, "count" on later updates while shown, and "effectout" when the
 * count drops below the threshold.
 */
using UnityEngine;

public class RhythmCombo : MonoBehaviour
{
    [SerializeField]
    private PlayMakerFSM m_FSM;
    [SerializeField]
    private CSpriteNumber m_SpriteNumber;
    [SerializeField]
    private int m_DisplayerThreshold = 5;

    private int m_ComboCount;
    private string m_ConstText = "[00a7d8]C[5add45]O[ffe805]M[ffa243]B[ff575e]O [ff1cac]";
    /// <summary>
    /// Records whether "effectin" was sent, so each in or out event fires once per crossing of the
    /// threshold.
    /// </summary>
    private bool m_bdisplayer;

    public int ComboCount{
        set
        {
            m_ComboCount = value;
            SetComboNum(m_ComboCount);
        }
        get
        {
            return m_ComboCount;
        }
    }

    void SetComboNum(int nCombo)
    {
        if (nCombo < m_DisplayerThreshold)
        {
            if (m_bdisplayer)
            {
                m_FSM.SendEvent("effectout");
                m_bdisplayer = false;
            }

        }
        else
        {
            if (!m_bdisplayer)
            {
                m_FSM.SendEvent("effectin");
                m_bdisplayer = true;
            }
            else
            {
                m_FSM.SendEvent("count");
            }

            m_SpriteNumber.SetScore(nCombo);

            gameObject.SetActive(true);
        }
    }
}

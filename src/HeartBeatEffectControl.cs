using UnityEngine;

/// <summary>
/// The heart-beat phase effects: the selection effect, the show-time effect of the leading team
/// and the winner effect, each team's effect at its team number.
/// </summary>
public class HeartBeatEffectControl : MonoBehaviour
{
    [SerializeField]
    private GameObject m_SelectEffect;
    [SerializeField]
    private GameObject[] m_ShowTimeEffects;
    [SerializeField]
    private GameObject[] m_WinnerEffects;

    public void OnSelectTimeBegin()
    {
        m_SelectEffect.SetActive(true);
    }

    public void OnSelectTimeEnd()
    {
        m_SelectEffect.SetActive(false);
    }

    public void ShowShowTimeEffect(int team)
    {
        if (team < m_ShowTimeEffects.Length)
        {
            m_ShowTimeEffects[team].SetActive(true);
        }
    }

    public void OnShowTimeEnd()
    {
        foreach (GameObject effect in m_ShowTimeEffects)
        {
            effect.SetActive(false);
        }
    }

    /// <summary>
    /// NONE (0) shows the effect of nobody winning. The results window follows it.
    /// </summary>
    public void ShowWinnerEffect(int team)
    {
        if (team < m_WinnerEffects.Length)
        {
            m_WinnerEffects[team].SetActive(true);
        }
        UIMgr.ShowUISync(UIFlag.UI_Score);
    }
}

/*
 * Plain data holder describing what a reward window should show and whether to animate it.
 */
using System.Collections.Generic;
using UnityEngine;

public class RewardWndParam
{
    public RewardWndType m_type;
    public bool m_PlayAni;
    public string m_str = string.Empty;
    public List<RewardItemElem> m_rewards = new List<RewardItemElem>();
    public int m_money;
    public object m_ReservedData;
    public int m_mcoin;
}

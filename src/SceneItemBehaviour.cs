using System;
using UnityEngine;

/// <summary>
/// What a scene device does with its user: the behaviour and its window, where the player is
/// moved to, the clips played alone or as a couple (by relation type and action state) and the
/// love effects.
/// </summary>
public class SceneItemBehaviour : MonoBehaviour
{
    [Serializable]
    public class CoupleAnimation
    {
        public byte m_RelationType = 0;
        public byte m_State = 0;
        public string m_BoyAnimation = string.Empty;
        public string m_GirlAnimation = string.Empty;
    }

    [SerializeField] private BehaviourID m_BehaviourID = BehaviourID.None;
    [SerializeField] private BehaviourUIType m_BehaviourUIType = BehaviourUIType.None;
    [SerializeField] private Transform m_PlayerMoveTo = null;
    [SerializeField] private string m_BoyAnimation = string.Empty;
    [SerializeField] private string m_GirlAnimation = string.Empty;
    [SerializeField] private CoupleAnimation[] m_CoupleAnimation = new CoupleAnimation[0];
    [SerializeField] private ParticleSystem m_ExpressLoveEffect = null;
    [SerializeField] private ParticleSystem m_ShowLoveEffect = null;

    public BehaviourID BehaviourID
    {
        get { return m_BehaviourID; }
    }

    public BehaviourUIType BehaviourUIType
    {
        get { return m_BehaviourUIType; }
    }

    public Transform GetPlayerMoveToTrans()
    {
        return (m_PlayerMoveTo != null) ? m_PlayerMoveTo : transform;
    }

    public string GetBoyAnimation()
    {
        return m_BoyAnimation;
    }

    public string GetGirlAnimation()
    {
        return m_GirlAnimation;
    }

    /// <summary>
    /// Empty when the relation (in that action state) has no couple clip.
    /// </summary>
    public string GetBoyCoupleAnimation(byte relationType, byte state = 0)
    {
        CoupleAnimation couple = FindCouple(relationType, state);
        return (couple != null) ? couple.m_BoyAnimation : string.Empty;
    }

    public string GetGirlCoupleAnimation(byte relationType, byte state = 0)
    {
        CoupleAnimation couple = FindCouple(relationType, state);
        return (couple != null) ? couple.m_GirlAnimation : string.Empty;
    }

    private CoupleAnimation FindCouple(byte relationType, byte state)
    {
        foreach (CoupleAnimation couple in m_CoupleAnimation)
        {
            if (couple.m_RelationType == relationType && couple.m_State == state)
            {
                return couple;
            }
        }
        return null;
    }

    public ParticleSystem GetExpressLoveEffect()
    {
        return m_ExpressLoveEffect;
    }

    public ParticleSystem GetShowLoveEffect()
    {
        return m_ShowLoveEffect;
    }
}

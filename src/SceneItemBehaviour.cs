using UnityEngine;

/// <summary>
/// What a scene device does with its user: the behaviour and its window, where the player is
/// moved to, the clips played alone or as a couple (by relation type) and the love effects.
/// </summary>
public class SceneItemBehaviour : MonoBehaviour
{
    [SerializeField] private BehaviourID m_BehaviourID = BehaviourID.None;
    [SerializeField] private BehaviourUIType m_BehaviourUIType = BehaviourUIType.None;
    [SerializeField] private Transform m_PlayerMoveTo = null;
    [SerializeField] private string m_BoyAnimation = string.Empty;
    [SerializeField] private string m_GirlAnimation = string.Empty;
    [SerializeField] private string[] m_BoyCoupleAnimation = new string[0];
    [SerializeField] private string[] m_GirlCoupleAnimation = new string[0];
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
    /// Empty when the relation has no couple clip.
    /// </summary>
    public string GetBoyCoupleAnimation(byte relationType)
    {
        return (relationType < m_BoyCoupleAnimation.Length) ? m_BoyCoupleAnimation[relationType] : string.Empty;
    }

    public string GetGirlCoupleAnimation(byte relationType)
    {
        return (relationType < m_GirlCoupleAnimation.Length) ? m_GirlCoupleAnimation[relationType] : string.Empty;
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

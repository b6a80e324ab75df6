using UnityEngine;

/// <summary>
/// The show-time banner: shown and its animation played from the start.
/// </summary>
public class CShowTimeFx : MonoBehaviour
{
    [SerializeField]
    private Animation m_Ani;

    public void Play()
    {
        gameObject.SetActive(true);
        if (m_Ani != null)
        {
            m_Ani.Rewind();
            m_Ani.Play();
        }
    }
}

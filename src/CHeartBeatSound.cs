using UnityEngine;

/// <summary>
/// The sounds of the heart-beat match's traditional rounds: a note's hit.
/// </summary>
public class CHeartBeatSound : MonoBehaviour
{
    [SerializeField]
    private AudioClip m_HitClip;

    private AudioSource mHitAudio;

    void Start()
    {
        mHitAudio = gameObject.AddComponent<AudioSource>();
        mHitAudio.hideFlags = HideFlags.HideAndDontSave;
    }

    public void OnBallHit()
    {
        mHitAudio.PlayOneShot(m_HitClip);
    }
}

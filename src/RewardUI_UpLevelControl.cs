/*
 * Plays a level-up particle effect whenever the server sends MSG_REFRESH_LEVEL. It shows
 * m_HideObject, spawns one particle instance under m_ParticleParentTran, and after m_TimeScale
 * seconds destroys the instance and hides the object again. A new message during the effect
 * cancels the pending timer and restarts it with a fresh instance.
 */
#region 用到的命名空间
using UnityEngine;
using System.Collections;
#endregion

/// <summary>
/// 升级界面控制
/// </summary>
public class RewardUI_UpLevelControl : NetMonoBehaviour
{
    /// <summary>
    /// 隐藏的物体
    /// </summary>
    [SerializeField]
    private GameObject m_HideObject = null;
    /// <summary>
    /// A template that is cloned for each level-up. It is never played itself.
    /// </summary>
    [SerializeField]
    private GameObject m_ParticlePrefb = null;
    /// <summary>
    /// 粒子父物体
    /// </summary>
    [SerializeField]
    private Transform m_ParticleParentTran = null;
    /// <summary>
    /// The effect's lifetime in seconds, passed to WaitForSeconds, so it follows Time.timeScale.
    /// </summary>
    [SerializeField]
    private float m_TimeScale = 4;

    /// <summary>
    /// 当前播放的粒子
    /// </summary>
    private GameObject mCurParticleObject;

    void Awake()
    {
        // Surviving scene loads keeps the handler registered in Start active across scenes.
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_REFRESH_LEVEL, new NetMsgProcessor(OnRefreshLevel));
        m_ParticlePrefb.transform.localScale = Vector3.one;
        m_HideObject.SetActive(false);
    }

    private void OnRefreshLevel(GameMsgBase msg)
    {
        GameMsg_S2C_RefreshLevel recvMsg = (GameMsg_S2C_RefreshLevel)msg;
        NewPlayer newPlayer = NewPlayer.MainPlayer;
        if (newPlayer != null && newPlayer.RoleAttr != null)
        {
            // A mismatch is only logged, and the effect still plays.
            if (newPlayer.RoleAttr.Level < recvMsg.nLevel)
            {
                Debug.LogWarning("Level is not matched");
            }
            // Stopping by name only affects coroutines started by name, which is why the coroutine
            // below is also started with a string.
            StopCoroutine("OnRefreshLevelEffect");
            if (mCurParticleObject != null)
                Destroy(mCurParticleObject);

            m_HideObject.SetActive(true);
            // The clone is reparented and has its local transform reset, so it sits exactly at the
            // parent's origin.
            mCurParticleObject = Instantiate(m_ParticlePrefb, m_ParticlePrefb.transform.position, m_ParticlePrefb.transform.rotation) as GameObject;
            if (mCurParticleObject != null)
            {
                Transform newTrans = mCurParticleObject.transform;
                newTrans.parent = m_ParticleParentTran;
                newTrans.localPosition = Vector3.zero;
                newTrans.localRotation = Quaternion.identity;
                newTrans.localScale = Vector3.one;
                newTrans.particleSystem.Play();
                StartCoroutine("OnRefreshLevelEffect");
            }
        }
    }

    private IEnumerator OnRefreshLevelEffect()
    {
        // After the wait, the instance is destroyed only if it still exists, and the shown object
        // is hidden again.
        yield return new WaitForSeconds(m_TimeScale);
        if (mCurParticleObject != null)
        {
            Destroy(mCurParticleObject);
            mCurParticleObject = null;
        }
        m_HideObject.SetActive(false);
    }
}

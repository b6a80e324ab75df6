/*
 * Keeps one scene-persistent instance that exposes four UI atlases through static properties and,
 * on Start, publishes its player-title and chat-bubble objects to GlobalValue.
 */
using UnityEngine;

public class CommonUI : MonoBehaviour
{
    //用于显示他人聊天信息
    [SerializeField]
    private PlayerTitle m_PlayerTitle;
    [SerializeField]
    private ChatBubble m_ChatBubble;

    [SerializeField]
    private UIAtlas m_AtlasTexture1;

    [SerializeField]
    private UIAtlas m_AtlasTexture2;

    [SerializeField]
    private UIAtlas m_AtlasTexture3;

    [SerializeField]
    private UIAtlas m_AtlasTexture4;

    /// <summary>
    /// Each atlas getter returns null while no instance is alive instead of throwing.
    /// </summary>
    public static UIAtlas AtlasTexture1
    {
        get
        {
            if (mInstance != null)
            {
                return mInstance.m_AtlasTexture1;
            }
            return null;
        }
    }

    public static UIAtlas AtlasTexture2
    {
        get
        {
            if (mInstance != null)
            {
                return mInstance.m_AtlasTexture2;
            }
            return null;
        }
    }

    public static UIAtlas AtlasTexture3
    {
        get
        {
            if (mInstance != null)
            {
                return mInstance.m_AtlasTexture3;
            }
            return null;
        }
    }

    public static UIAtlas AtlasTexture4
    {
        get
        {
            if (mInstance != null)
            {
                return mInstance.m_AtlasTexture4;
            }
            return null;
        }
    }

    private static CommonUI mInstance = null;

    void Awake()
    {
        // The latest Awake replaces any earlier instance; the object survives scene loads, so the
        // atlases stay reachable across scenes.
        mInstance = this;
        DontDestroyOnLoad(this.gameObject);
    }

    void OnDestroy()
    {
        // Clearing the static reference makes the getters return null after destruction.
        mInstance = null;
    }

    void Start()
    {
        GlobalValue.s_PlayerTitle = m_PlayerTitle;
        GlobalValue.s_ChatBubble = m_ChatBubble;
    }
}

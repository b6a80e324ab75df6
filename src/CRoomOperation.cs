using UnityEngine;

/// <summary>
/// Sits on a studio scene and names the renderer whose texture is the scene's curtain.
/// </summary>
public class CRoomOperation : MonoBehaviour
{
    [SerializeField]
    private Renderer m_SceneRenderer = null;

    public Renderer SceneRenderer
    {
        get { return m_SceneRenderer; }
    }
}

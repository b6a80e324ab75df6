/*
 * After this camera renders, clears only the depth buffer and keeps the colour; the camera
 * persists across scene loads.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class CameraClearExtend :MonoBehaviour
{
    void Awake()
    {
        DontDestroyOnLoad (gameObject);
    }

    void OnPostRender()
    {
        GL.Clear (true, false, Color.black);
    }

}

/*
 * Loads the GameStart scene as soon as this component's Start runs.
 */
using UnityEngine;

public class LogoMoive : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        GoDownloadView_android();
    }
    void GoDownloadView_android()
    {
        Application.LoadLevel("GameStart");
    }
}

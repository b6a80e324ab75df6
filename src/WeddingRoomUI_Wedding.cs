/*
 * Wedding ceremony window kept as a static instance. It docks photo capture while shown and hides
 * all of its UI and player titles during a capture.
 */
using UnityEngine;

public class WeddingRoomUI_Wedding : UIWnd
{
    /// <summary>
    /// Set in OnAwake and cleared in OnDestroyEx, so Singlation is null outside the window's
    /// lifetime.
    /// </summary>
    static WeddingRoomUI_Wedding m_Instance;
    public static WeddingRoomUI_Wedding Singlation { get { return m_Instance; } }
    public GameObject AllUI { get { return m_AllUI; } }

    [SerializeField]
    private GameObject m_AllUI;
    [SerializeField]
    private Transform m_PhotoCaptureDock;

    public override void OnAwake()
    {
        base.OnAwake();
        m_Instance = this;
    }

    public override void OnDestroyEx()
    {
        base.OnDestroyEx();
        m_Instance = null;
    }


    public override void OnShowWnd(WndData wndData)
    {
        // The callbacks restore the UI after each photo.
        PhotoCaptureControl.AttachPhotoCapture(m_PhotoCaptureDock, true, OnStartPhoto, OnFinishPhoto);
        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        PhotoCaptureControl.DettachPhotoCapture();
        base.OnHideWnd();
    }

    void OnStartPhoto()
    {
        m_AllUI.SetActive(false);
        MyWeddingRoomData.ShowPlayerTitle(false);
    }

    void OnFinishPhoto()
    {
        m_AllUI.SetActive(true);
        MyWeddingRoomData.ShowPlayerTitle(true);
    }

    void OnClickBackBtn()
    {
        MainGame.maingame.StartCoroutine(MyWeddingRoomData.QuitRoom());
    }
}

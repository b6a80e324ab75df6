/*
 * Owns the paged room grid and its loading overlay. Setting Loading to false starts a 30-second
 * countdown that Update runs down to call RefreshCurrent, so the current page reloads periodically
 * after each load completes.
 */
using UnityEngine;

/// <summary>
/// 房间列表
/// </summary>
public class LobbyUI_DRoomList : MonoBehaviour
{
    #region EDITOR

    [SerializeField]
    UIOverlappedGrid m_RoomGrid;
    [SerializeField]
    UISprite m_LoadingAni;
    [SerializeField]
    BoxCollider m_LoadingBlock;

    #endregion

    bool m_bHasInit = false;
    bool m_bLoading = false;
    float m_RefreshTime = 0f;   //30秒刷新一次

    public bool HasInit
    {
        set { m_bHasInit = value; }
        get { return m_bHasInit; }
    }

    public bool Loading
    {
        set
        {
            m_bLoading = value;
            // Setting Loading to true leaves the countdown untouched; the spinner and the
            // input-blocking collider both follow the flag.
            if (!m_bLoading)
            {
                m_RefreshTime = 30f;
            }
            m_LoadingAni.gameObject.SetActive(m_bLoading);
            m_LoadingBlock.gameObject.SetActive(m_bLoading);
        }
    }

    void Update()
    {
        if (m_RefreshTime > 0f)
        {
            m_RefreshTime -= Time.deltaTime;
            if (m_RefreshTime <= 0f)
            {
                RefreshCurrent();
            }
        }
    }

    //完全重置列表,并转到特定页码
    public void ReinitList(int nPage)
    {
        m_bHasInit = true;
        m_RoomGrid.InitGrid(nPage);
    }

    //刷新列表
    public void ShowList()
    {
        m_RoomGrid.ShowGrid();
    }

    //刷新当前页面
    public void RefreshCurrent()
    {
        m_RoomGrid.RefreshCell();
    }
}

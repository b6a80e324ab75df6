/*
 * Drives one room entry in the lobby list. UpdateRoom fills the labels, lock, top and started
 * markers, mode text and per-slot player icons from a RoomBriefInfo. When the room's badge id
 * changes, UpdateRoom also restyles the entry, loading badge atlases on demand. The owning unit
 * pumps UpdateRoom step by step, redisplays entries with ShowRoom and wipes them with ClearRoom;
 * m_bValid gates both ShowRoom and clicks. Editor-time foreground and background sprites are
 * captured in Awake so a missing or failed badge can fall back to them, and atlases loaded here go
 * into a static list that every entry shares and ReleaseAtlas frees together.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 游戏房间列表项
/// </summary>
public class LobbyUI_DRoomItem : MonoBehaviour
{
    #region EDITOR

    [SerializeField]
    UILabel m_RoomID;
    [SerializeField]
    UILabel m_RoomName;
    [SerializeField]
    UISprite m_RoomLock;
    [SerializeField]
    UISprite m_RoomStatus;
    [SerializeField]
    UILabel m_RoomMode;
    [SerializeField]
    UISprite[] m_RoomPlayer;

    [SerializeField]
    UISprite m_TopSprite;  //置顶标志

    // Set Background
    [SerializeField]
    UIImageButton m_RoomBG;
    [SerializeField]
    UISprite m_ForeGround;
    [SerializeField]
    UISprite m_NumberBackground;
    [SerializeField]
    UISprite m_RoomNameBackground;
    [SerializeField]
    UISprite m_ModeBackground;
    [SerializeField]
    UISprite m_TxtBackground;

    #endregion

    /// <summary>
    /// True from an UpdateRoom call with a non-null room until ClearRoom; ShowRoom and OnRoomClick
    /// do nothing while it is false.
    /// </summary>
    bool m_bValid = false;
    bool m_bHasLock = false;
    uint m_nRoomID = 0;
    /// <summary>
    /// Badge id last applied. It starts at 0, so a room whose badge id is 0 never triggers a
    /// restyle on its first UpdateRoom and keeps the editor-time look.
    /// </summary>
    byte m_RoomColor = 0;

    UIAtlas m_OriFGAtlas;
    string m_OriFGSpriteName = string.Empty;
    UIAtlas m_OriBGAtlas;
    string m_OriBGSpriteName = string.Empty;

    LobbyUI_Ctrl m_LobbyCtrl;

    /// <summary>
    /// Static, so shared by every room entry: the names of atlases this class had to load itself.
    /// An atlas already returned by UIAtlasLoader.GetUIAtlas is never added, so ReleaseAtlas
    /// releases only what the entries loaded.
    /// </summary>
    static List<string> m_atlasNames = new List<string>();

	// Use this for initialization
    void Awake()
    {
        // Captured before any badge is applied so ChangeRoomItemFromRoomBadgeInfo can restore
        // these sprites when a badge has no atlas name, its atlas fails to load, or the badge id
        // is unknown.
        m_OriFGAtlas = m_ForeGround.atlas;
        m_OriFGSpriteName = m_ForeGround.spriteName;

        m_OriBGAtlas = m_RoomBG.target.atlas;
        m_OriBGSpriteName = m_RoomBG.target.spriteName;
    }

    // Use this for initialization
    void Start()
    {
        GlobalFunc.SetFont(gameObject);
     }

    public static void ReleaseAtlas()
    {
        // Releases every atlas that any entry loaded, then empties the list so a second call has
        // nothing left to release.
        foreach (var atlasName in m_atlasNames)
        {
            UIAtlasLoader.ReleaseUIAtlas(atlasName);
        }
        m_atlasNames.Clear();
    }

    //显示出房间项
    public void ShowRoom()
    {
        if (m_bValid)
        {
            m_RoomID.gameObject.SetActive(true);
            m_RoomName.gameObject.SetActive(true);
            // The lock follows the stored m_bHasLock, while the started marker is turned off here
            // whatever UpdateRoom set.
            m_RoomLock.gameObject.SetActive(m_bHasLock);
            m_RoomStatus.gameObject.SetActive(false);
            m_RoomMode.gameObject.SetActive(true);

            for (int i = 0; i < m_RoomPlayer.Length; i++)
            {
                m_RoomPlayer[i].gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Foreground, button background and text background are handled the same way. Each layer looks
    /// its atlas up first; only when it is absent is the atlas loaded by pumping LoadUIAtlasAsync
    /// with MoveNext, yielding one frame per step, then looked up again. An empty atlas name, a
    /// failed load or an unknown badge id falls back to the Awake sprites, or to the three separate
    /// text backgrounds.
    /// </summary>
    IEnumerator ChangeRoomItemFromRoomBadgeInfo(byte roomBadgeInfoID)
    {
        CRoomBadgeInfo pRoomBadgeInfo = StaticData.EffectInfoMgr.GetRoomBadgeInfoByID(roomBadgeInfoID);
        if (pRoomBadgeInfo != null)
        {
            #region Set ForeGround
            string strAtlasName = pRoomBadgeInfo.m_Foreground.m_AtalasName;
            if (!string.IsNullOrEmpty(strAtlasName))
            {
                UIAtlas foregroundAtlas = UIAtlasLoader.GetUIAtlas(strAtlasName);
                if (foregroundAtlas == null)
                {
                    var itor = UIAtlasLoader.LoadUIAtlasAsync(strAtlasName);
                    while (itor.MoveNext())
                        yield return null;
                    foregroundAtlas = UIAtlasLoader.GetUIAtlas(strAtlasName);
                    // The Contains check keeps each name once even when several entries load the
                    // same atlas, so ReleaseAtlas releases each name a single time.
                    if (m_atlasNames.Contains(strAtlasName) == false)
                    {
                        m_atlasNames.Add(strAtlasName);
                    }
                }
                if (foregroundAtlas != null)
                {
                    SetAtals(m_ForeGround, foregroundAtlas, pRoomBadgeInfo.m_Foreground.m_SpriteName);
                }
                else
                {
                    SetAtals(m_ForeGround, m_OriFGAtlas, m_OriFGSpriteName);
                    Debug.LogError("Load lobby room item atlas failed.Foreground atlas is null." + "RoomBadgeInfoID=" + roomBadgeInfoID);
                }
            }
            else
            {
                SetAtals(m_ForeGround, m_OriFGAtlas, m_OriFGSpriteName);
            }
            #endregion

            #region Set BackGround
            strAtlasName = pRoomBadgeInfo.m_Background.m_AtalasName;
            if (!string.IsNullOrEmpty(strAtlasName))
            {
                UIAtlas backgroundAtlas = UIAtlasLoader.GetUIAtlas(strAtlasName);
                if (backgroundAtlas == null)
                {
                    var itor = UIAtlasLoader.LoadUIAtlasAsync(strAtlasName);
                    while (itor.MoveNext())
                        yield return null;
                    backgroundAtlas = UIAtlasLoader.GetUIAtlas(strAtlasName);
                    if (m_atlasNames.Contains(strAtlasName) == false)
                    {
                        m_atlasNames.Add(strAtlasName);
                    }
                }
                if (backgroundAtlas != null)
                {
                    SetRoomItemBackground(backgroundAtlas, pRoomBadgeInfo.m_Background.m_SpriteName);
                }
                else
                {
                    SetRoomItemBackground(m_OriBGAtlas, m_OriBGSpriteName);
                    Debug.LogError("Load lobby room item atlas failed.Background atlas is null." + "RoomBadgeInfoID=" + roomBadgeInfoID);
                }
            }
            else
            {
                SetRoomItemBackground(m_OriBGAtlas, m_OriBGSpriteName);
            }
            #endregion

            #region Set BackGround Texture
            strAtlasName = pRoomBadgeInfo.m_TxtBackground.m_AtalasName;
            if (!string.IsNullOrEmpty(strAtlasName))
            {
                UIAtlas txtBackground = UIAtlasLoader.GetUIAtlas(strAtlasName);
                if (txtBackground == null)
                {
                    var itor = UIAtlasLoader.LoadUIAtlasAsync(strAtlasName);
                    while (itor.MoveNext())
                        yield return null;
                    txtBackground = UIAtlasLoader.GetUIAtlas(strAtlasName);
                    if (m_atlasNames.Contains(strAtlasName) == false)
                    {
                        m_atlasNames.Add(strAtlasName);
                    }
                }
                if (txtBackground != null)
                {
                    // A loaded text background replaces the separate name, number and mode
                    // backgrounds with the single m_TxtBackground sprite; every other path shows
                    // the three and hides the single one.
                    ShowSprites(false, m_RoomNameBackground.gameObject, m_NumberBackground.gameObject, m_ModeBackground.gameObject);
                    ShowSprites(true, m_TxtBackground.gameObject);
                    m_TxtBackground.atlas = txtBackground;
                    m_TxtBackground.spriteName = pRoomBadgeInfo.m_TxtBackground.m_SpriteName;
                }
                else
                {
                    ShowSprites(true, m_RoomNameBackground.gameObject, m_NumberBackground.gameObject, m_ModeBackground.gameObject);
                    ShowSprites(false, m_TxtBackground.gameObject);
                    Debug.LogError("Load lobby room item atlas failed.Background atlas is null." + "RoomBadgeInfoID=" + roomBadgeInfoID);
                }
            }
            else
            {
                ShowSprites(true, m_RoomNameBackground.gameObject, m_NumberBackground.gameObject, m_ModeBackground.gameObject);
                ShowSprites(false, m_TxtBackground.gameObject);
            }
            #endregion
        }
        else
        {
            // Unknown badge id: every layer returns to its editor-time look.
            SetAtals(m_ForeGround, m_OriFGAtlas, m_OriFGSpriteName);
            SetRoomItemBackground(m_OriBGAtlas, m_OriBGSpriteName);

            ShowSprites(true, m_RoomNameBackground.gameObject, m_NumberBackground.gameObject, m_ModeBackground.gameObject);
            ShowSprites(false, m_TxtBackground.gameObject);
        }
        yield return null;
    }

    void SetRoomItemBackground(UIAtlas atlas, string spritename)
    {
        SetAtals(m_RoomBG.target, atlas, spritename);

        // The image button swaps its target sprite to these names on hover and press, so all three
        // are set to the badge sprite to keep it showing through every button state.
        m_RoomBG.normalSprite = spritename;
        m_RoomBG.hoverSprite = spritename;
        m_RoomBG.pressedSprite = spritename;
    }

    void SetAtals(UISprite sprite, UIAtlas atl, string spriteName)
    {
        sprite.atlas = atl;
        sprite.spriteName = spriteName;
        // The scale is recomputed by GlobalFunc.SpriteScale for the newly assigned atlas and
        // sprite, so the widget is resized to match whichever sprite was just set.
        Vector3 scale = GlobalFunc.SpriteScale(sprite.atlas, sprite.spriteName);
        sprite.transform.localScale = scale;
    }

    void ShowSprites(bool display, params GameObject[] sprites)
    {
        foreach (var sprite in sprites)
        {
            sprite.SetActive(display);
        }
    }

    //刷新房间数据，显示出来
    public IEnumerator UpdateRoom(RoomBriefInfo roomInfo)
    {
        // A null roomInfo leaves the entry exactly as it was, including m_bValid.
        if (roomInfo != null)
        {
            m_bValid = true;
            m_bHasLock = roomInfo.m_bHasPwd;

            m_RoomLock.gameObject.SetActive(m_bHasLock);
            m_nRoomID = roomInfo.m_nRoomID;
            // D3 pads to at least three digits: room 7 shows "007" and room 1234 shows "1234".
            m_RoomID.text = roomInfo.m_nRoomID.ToString("D3");
            m_RoomName.text = roomInfo.m_strRoomName;
            m_RoomStatus.gameObject.SetActive(roomInfo.m_bHasStart);
            m_TopSprite.gameObject.SetActive(roomInfo.m_bTop);

            // Restyling runs only when the badge id differs from the last one applied. The id is
            // cached before the restyle finishes, so a repeated update with the same id skips the
            // restyle.
            if (m_RoomColor != roomInfo.m_nRoomColor)
            {
                m_RoomColor = roomInfo.m_nRoomColor;

                CRoomBadgeInfo pRoomBadgeInfo =
                    StaticData.EffectInfoMgr.GetRoomBadgeInfoByID(roomInfo.m_nRoomColor);

                // Pumped in place with MoveNext, so the caller waits until all badge atlases have
                // loaded before the mode text and player icons are set.
                var itor = ChangeRoomItemFromRoomBadgeInfo(roomInfo.m_nRoomColor);
                while (itor.MoveNext())
                    yield return null;
            }

            // Mode ids outside 1 to 5 leave the label with whatever text it held before.
            if (roomInfo.m_nModeID == 1)
            {
                m_RoomMode.text = SystemTips.GetTipsContent("All_TaikoMode");
            }
            else if (roomInfo.m_nModeID == 2)
            {
                m_RoomMode.text = SystemTips.GetTipsContent("All_TraditionMode");
            }
            else if (roomInfo.m_nModeID == 3) //osu
            {
                m_RoomMode.text = SystemTips.GetTipsContent("All_OsuMode");
            }
            else if (roomInfo.m_nModeID == 4) //Rhythm
            {
                m_RoomMode.text = SystemTips.GetTipsContent("All_RhythmMode");
            }
            else if (roomInfo.m_nModeID == 5) //Heart beat 
            {
                m_RoomMode.text = SystemTips.GetTipsContent("All_HeartBeatMode");
            }





            int nPlayerIndex = 0;

            // Occupants are packed from slot 0: an entry other than 1 or 2 is skipped without
            // advancing nPlayerIndex. Each filled slot gets its sprite, is moved to y = -8 and is
            // scaled to the atlas sprite's inner width and height.
            for (int i = 0; i < roomInfo.m_szPlayerSex.Length; i++)
            {
                //1是男 2是女
                if (roomInfo.m_szPlayerSex[i] == 1)
                {
                    m_RoomPlayer[nPlayerIndex].gameObject.SetActive(true);
                    m_RoomPlayer[nPlayerIndex].spriteName = "dating_nan";
                    Vector3 locaPos = m_RoomPlayer[nPlayerIndex].transform.localPosition;
                    m_RoomPlayer[nPlayerIndex].transform.localPosition = new Vector3(locaPos.x, -8f, locaPos.z);
                    UIAtlas.Sprite mSprite = m_RoomPlayer[nPlayerIndex].GetComponent<UISprite>().GetAtlasSprite();
                    m_RoomPlayer[nPlayerIndex].transform.localScale = new Vector3(mSprite.inner.width, mSprite.inner.height, 1);
                    nPlayerIndex++;
                }
                else if (roomInfo.m_szPlayerSex[i] == 2)
                {
                    m_RoomPlayer[nPlayerIndex].gameObject.SetActive(true);
                    m_RoomPlayer[nPlayerIndex].spriteName = "dating_nv";
                    Vector3 locaPos = m_RoomPlayer[nPlayerIndex].transform.localPosition;
                    m_RoomPlayer[nPlayerIndex].transform.localPosition = new Vector3(locaPos.x, -8f, locaPos.z);
                    UIAtlas.Sprite mSprite = m_RoomPlayer[nPlayerIndex].GetComponent<UISprite>().GetAtlasSprite();
                    m_RoomPlayer[nPlayerIndex].transform.localScale = new Vector3(mSprite.inner.width, mSprite.inner.height, 1);
                    nPlayerIndex++;
                }
            }
            
            // Remaining slots below m_nRoomCapacity get the "dating_huiren" sprite at y = -9.3,
            // and slots at or above capacity are hidden. Example: with sexes [1, 0, 2], capacity 4
            // and six slots, slots 0 and 1 hold the two players, slots 2 and 3 get the
            // "dating_huiren" sprite, and slots 4 and 5 are hidden.
            while (nPlayerIndex < m_RoomPlayer.Length)
            {
                if (nPlayerIndex < roomInfo.m_nRoomCapacity)
                {
                    m_RoomPlayer[nPlayerIndex].gameObject.SetActive(true);
                    m_RoomPlayer[nPlayerIndex].spriteName = "dating_huiren";
                    Vector3 locaPos = m_RoomPlayer[nPlayerIndex].transform.localPosition;
                    m_RoomPlayer[nPlayerIndex].transform.localPosition = new Vector3(locaPos.x, -9.3f, locaPos.z);
                    UIAtlas.Sprite mSprite = m_RoomPlayer[nPlayerIndex].GetComponent<UISprite>().GetAtlasSprite();
                    m_RoomPlayer[nPlayerIndex].transform.localScale = new Vector3(mSprite.inner.width, mSprite.inner.height, 1);
                }
                else
                {
                    m_RoomPlayer[nPlayerIndex].gameObject.SetActive(false);
                }
                nPlayerIndex++;
            }
        }
    }

    //清空房间数据，不显示
    public void ClearRoom()
    {
        // Only the flag and the two labels are reset; the lock, markers, badge and cached
        // m_RoomColor stay as they were, and the owning unit hides the object itself.
        m_bValid = false;
        m_RoomID.text = string.Empty;
        m_RoomName.text = string.Empty;
    }

    //设置控制器
    public void SetControl(LobbyUI_Ctrl control)
    {
        m_LobbyCtrl = control;
    }

    //点击进入房间
    void OnRoomClick()
    {
        if (m_bValid)
        {
            // m_LobbyCtrl must already have been set through SetControl, which the owning unit
            // does as it creates each entry.
            m_LobbyCtrl.RequestTryEnterRoom(m_nRoomID);
        }
    }

    public void SetBackgroundToRight()
    {
        // A 180° turn about Y mirrors the background horizontally; the owning unit applies it to
        // odd-indexed entries.
        m_RoomBG.target.transform.localRotation = Quaternion.Euler(Vector3.up * 180);
    }
}

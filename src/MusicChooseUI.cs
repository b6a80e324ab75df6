/*
 * Drives the music-selection screen's two scrolling lists, a scene strip and a song grid.
 * MusicChooseUI_SceneList creates one MusicChooseUI_SceneItem per scene from static data. It then
 * scrolls its panel so the chosen scene sits at a dock point. MusicChooseUI_SongGrid turns static
 * music data into a cached list of MusicShowInfo records, feeds them to a draggable grid and
 * scrolls the selected song into view. Each MusicChooseUI_SongItem cell gets the grid's attached
 * data in OnCellCreate and a record in OnCellShow. It loads its icon atlas in a coroutine and
 * tracks which atlas it holds so that atlas can be released.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// Entry in the scene strip. InitScene copies the scene ID and name so MusicChooseUI_SceneList can
/// find the entry by ID, and sets the icon sprite and label from the same CSceneInfo.
/// </summary>
public class MusicChooseUI_SceneItem : MonoBehaviour
{
    [SerializeField]
    private UISprite m_SceneIcon;
    [SerializeField]
    private UILabel m_SceneName;

    private int mSceneID = 0;
    private string mSceneName = string.Empty;

    public int SceneID
    {
        get { return mSceneID; }
    }

    public string SceneName
    {
        get { return mSceneName; }
    }

    public void InitScene(CSceneInfo sceneInfo)
    {
        mSceneID = sceneInfo.m_nSceneID;
        mSceneName = sceneInfo.m_strSceneName;

        m_SceneIcon.spriteName = sceneInfo.m_strChooseMusicIcon;
        m_SceneName.text = sceneInfo.m_strSceneName;
    }
}

/// <summary>
/// mStart records that Start has run. Before that, SelectScene only stores the wanted ID in
/// mStartSceneID and sets mIgnore so Start will not replace it with the first scene. mDockSceneID
/// holds the scene currently at m_Dock, which lets MoveToScene skip work when nothing changes.
/// </summary>
public class MusicChooseUI_SceneList : MonoBehaviour
{
    [SerializeField]
    private UIDraggablePanel m_ParentPanel;
    [SerializeField]
    private UISimpleGrid m_Grid;
    [SerializeField]
    private Transform m_Dock;
    [SerializeField]
    private GameObject m_ElemPreb;
    private bool mStart = false;
    private bool mIgnore = false;
    private int mStartSceneID = 0;
    private int mDockSceneID = 0;

    /// <summary>
    /// Clearing the docked ID makes the next MoveToScene call move the panel even for the scene
    /// already docked, as long as that scene's ID is not 0.
    /// </summary>
    public void RevertSceneList()
    {
        mDockSceneID = 0;
    }

    void Start()
    {
        mStart = true;

        if (m_ElemPreb != null && m_Grid != null)
        {
            bool first = true;

            XQHashtable scenes = StaticData.SceneDataMgr.GetAllScene();

            foreach (DictionaryEntry entry in scenes)
            {
                GameObject newObj = (GameObject)GameObject.Instantiate(m_ElemPreb, m_ElemPreb.transform.position, m_ElemPreb.transform.rotation);
                if (newObj != null)
                {
                    // DontSave keeps these runtime copies out of any saved scene.
                    newObj.hideFlags = HideFlags.DontSave;

                    MusicChooseUI_SceneItem si = newObj.GetComponent<MusicChooseUI_SceneItem>();
                    if (si != null)
                    {
                        m_Grid.AddItemToGrid(newObj);
                        
                        si.InitScene((CSceneInfo)entry.Value);
                        // The first scene created is taken as already docked, so moving to it does
                        // nothing. Unless SelectScene came first, it also becomes the start scene.
                        if (first)
                        {
                            first = false;
                            mDockSceneID = si.SceneID;
                            if (!mIgnore)
                            {
                                mStartSceneID = mDockSceneID;
                            }
                        }

                        GlobalFunc.SetFont(si.gameObject);
                    }
                    else
                    {
                        // A prefab copy without a MusicChooseUI_SceneItem is destroyed rather than
                        // left unused.
                        Destroy(newObj);
                    }
                }
            }

            // Example: SelectScene(5) before Start leaves mStartSceneID at 5. If the first scene
            // has ID 2, this call scrolls to scene 5. Without SelectScene it finds 2 equal to
            // mDockSceneID and does nothing.
            MoveToScene(mStartSceneID);
        }
    }

    /// <summary>
    /// Searches this object's direct children for the item with the ID. Both positions are
    /// converted into the parent panel's local space, so their difference is the shift that puts
    /// the item on the dock. RestrictWithinBounds then keeps the panel inside its bounds. An ID
    /// with no matching child leaves mDockSceneID unchanged.
    /// </summary>
    void MoveToScene(int sceneID)
    {
        if (mDockSceneID != sceneID)
        {
            foreach (Transform trans in this.transform)
            {
                MusicChooseUI_SceneItem si = trans.GetComponent<MusicChooseUI_SceneItem>();
                if (si != null && si.SceneID == sceneID)
                {
                    Vector3 scenePos = m_ParentPanel.transform.InverseTransformPoint(trans.position);
                    Vector3 dockPos = m_ParentPanel.transform.InverseTransformPoint(m_Dock.position);

                    Vector3 offsetPos = dockPos - scenePos;
                    m_ParentPanel.MoveRelative(offsetPos, false);
                    m_ParentPanel.RestrictWithinBounds(true);

                    mDockSceneID = sceneID;

                    break;
                }
            }
        }
    }

    public void SelectScene(int sceneID)
    {
        if (mStart)
        {
            MoveToScene(sceneID);
        }
        else
        {
            mIgnore = true;
            mStartSceneID = sceneID;
        }
    }
}

/// <summary>
/// Display record for one song cell; musicID 0 is the Random entry that BuildSongList adds first.
/// </summary>
public class MusicShowInfo
{
    public int musicID = 0;
    public string musicName = string.Empty;
    public string musicSinger = string.Empty;
    public int musicDuration = 0;
    public int musicBpm = 0;
    public string musicIcon = string.Empty;
    public string musicAtlas = string.Empty;
    public SongLevel musicLevel;
    public SongStar musicStar;
}

/// <summary>
/// m_showList caches the built records. mSongMode, mSongLevel and mSongId remember the parameters
/// of the last ResetSongList, so the list is rebuilt only when they change.
/// </summary>
public class MusicChooseUI_SongGrid : MonoBehaviour
{
    [SerializeField]
    private MusicChooseUI_Control m_Control;
    [SerializeField]
    private UIDraggablePanel m_DragPanel;
    [SerializeField]
    private UIDraggableGrid m_SongGrid;
    [SerializeField]
    private Transform m_Dock;
    [SerializeField]
    private Vector3 m_Shifting = Vector3.zero;
    private List<MusicShowInfo> m_showList = new List<MusicShowInfo>();
    private SongMode mSongMode;
    private SongLevel mSongLevel;
    private int mSongId;
    private Vector3 mScale = Vector3.zero;

    /// <summary>
    /// The three AttachData calls fix the order MusicChooseUI_SongItem.OnCellCreate reads back:
    /// control at 0, drag panel at 1, this transform at 2.
    /// </summary>
    void Start()
    {
        m_SongGrid.InitOffset(m_Shifting);

        m_SongGrid.AttachData(m_Control);
        m_SongGrid.AttachData(m_DragPanel);
        m_SongGrid.AttachData(this.transform);

        // mScale becomes a 0/1 mask per axis. An axis whose panel scale is zero gets 0, so the
        // scroll computed in ResetSongList is dropped on that axis; z stays 0.
        mScale.x = Mathf.Approximately(m_DragPanel.scale.x, 0.0f) ? 0.0f : 1.0f;
        mScale.y = Mathf.Approximately(m_DragPanel.scale.y, 0.0f) ? 0.0f : 1.0f;
    }

    /// <summary>
    /// Fills m_showList with the Random entry, then the songs for the mode and level grouped by
    /// board. Each board's SortedDictionary is keyed by song name, so songs within a board follow
    /// name order. Boards are listed from index 2 down to 0, and songs without a board record go
    /// into board 0. Guide songs for the mode are skipped in every branch.
    /// </summary>
    private void BuildSongList(int song, SongMode mode, SongLevel level)
    {
        m_showList.Clear();
        AddSongItem(0, "Random", string.Empty, 0, 0, level, SongStar.None, "song0002", "fristUI_choice_gequ");

        List<CMusicEX> list = new List<CMusicEX>();
        StaticData.MusicDataMgr.GetMusicExList((byte)mode, (byte)level, ref list);

        // One dictionary per board; the board value cast to int is the index, so board values are
        // expected to lie in 0 to 2.
        SortedDictionary<string, CMusicEX>[] musics = new SortedDictionary<string, CMusicEX>[3] { new SortedDictionary<string, CMusicEX>(), 
                                                                                                  new SortedDictionary<string, CMusicEX>(), 
                                                                                                  new SortedDictionary<string, CMusicEX>()};
        for (int i = 0; i < list.Count; ++i)
        {
            CMusicInfo musicInfo = StaticData.MusicDataMgr.GetMusicByID(list[i].m_nMusicID);
            if (musicInfo != null)
            {
                CMusicBoard boardInfo = StaticData.MusicDataMgr.GetMusicBoard(list[i].m_nMusicID);
                if (boardInfo != null)
                {
                    musics[(int)boardInfo.Board].Add(musicInfo.m_strMusicName, list[i]);
                }
                else
                {
                    musics[0].Add(musicInfo.m_strMusicName, list[i]);
                }
            }
        }

        // With the All package every song is listed in board/name order. Otherwise songs flagged
        // m_bIsNew come first in that order, and the rest follow sorted by music ID.
        if (GlobalValue.s_PackageType == Package_Type.All)
        {
            for (int i = 2; i >= 0; --i)
            {
                foreach (KeyValuePair<string, CMusicEX> kvp in musics[i])
                {
                    if (!StaticData.MusicDataMgr.CheckIsGuideMusic((byte)mode, kvp.Value.m_nMusicID))
                    {
                        CMusicInfo info = StaticData.MusicDataMgr.GetMusicByID(kvp.Value.m_nMusicID);
                        if (info != null)
                        {
                            AddSongItem(info.m_nMusicID, info.m_strMusicName, info.m_strSingerName, info.m_nTime, info.m_nBpm, level, (SongStar)kvp.Value.m_nStar, info.m_strIcon, info.m_strAtlas);
                        }
                    }
                }
            }
        }
        else
        {
            for (int i = 2; i >= 0; --i)
            {
                foreach (KeyValuePair<string, CMusicEX> kvp in musics[i])
                {
                    if (!StaticData.MusicDataMgr.CheckIsGuideMusic((byte)mode, kvp.Value.m_nMusicID))
                    {
                        CMusicInfo info = StaticData.MusicDataMgr.GetMusicByID(kvp.Value.m_nMusicID);
                        if (info != null && info.m_bIsNew)
                        {
                            AddSongItem(info.m_nMusicID, info.m_strMusicName, info.m_strSingerName, info.m_nTime, info.m_nBpm, level, (SongStar)kvp.Value.m_nStar, info.m_strIcon, info.m_strAtlas);
                        }
                    }
                }
            }

            List<CMusicEX> lockMusics = new List<CMusicEX>();
            for (int i = 2; i >= 0; --i)
            {
                foreach (KeyValuePair<string, CMusicEX> kvp in musics[i])
                {
                    if (!StaticData.MusicDataMgr.CheckIsGuideMusic((byte)mode, kvp.Value.m_nMusicID))
                    {
                        CMusicInfo info = StaticData.MusicDataMgr.GetMusicByID(kvp.Value.m_nMusicID);
                        if (info != null && !info.m_bIsNew)
                        {
                            lockMusics.Add(kvp.Value);
                        }
                    }
                }
            }

            // Ascending music ID only; for example, IDs 40, 7 and 15 collected in board order
            // become 7, 15, 40.
            lockMusics.Sort(delegate(CMusicEX a, CMusicEX b)
            {
                return a.m_nMusicID.CompareTo(b.m_nMusicID);
            });

            for (int i = 0; i < lockMusics.Count; ++i)
            {
                CMusicInfo lockInfo = StaticData.MusicDataMgr.GetMusicByID(lockMusics[i].m_nMusicID);
                AddSongItem(lockInfo.m_nMusicID, lockInfo.m_strMusicName, lockInfo.m_strSingerName, lockInfo.m_nTime, lockInfo.m_nBpm, level, (SongStar)lockMusics[i].m_nStar, lockInfo.m_strIcon, lockInfo.m_strAtlas);
            }
        }
    }

    private void AddSongItem(int musicID, string musicName, string singer, int duration, int bpm, SongLevel level, SongStar star, string icon, string atlas)
    {
        MusicShowInfo info = new MusicShowInfo();
        info.musicID = musicID;
        info.musicName = musicName;
        info.musicSinger = singer;
        info.musicDuration = duration;
        info.musicBpm = bpm;
        info.musicLevel = level;
        info.musicStar = star;
        info.musicIcon = icon;
        info.musicAtlas = atlas;

        m_showList.Add(info);
    }

    /// <summary>
    /// Local position of the cell at index. With MaxPerLine 3 and index 7, x = 1 and y = 2. Fixed
    /// mode gives (2 * CellWidth, -1 * CellHeight); otherwise the result is (1 * CellWidth, -2 *
    /// CellHeight). CellOffset is added in both cases, so Fixed mode fills columns first.
    /// </summary>
    private Vector3 CalcuSongPos(int index)
    {
        Vector3 pos = Vector3.zero;
        int x = index % m_SongGrid.MaxPerLine;
        int y = index / m_SongGrid.MaxPerLine;
        if (m_SongGrid.GridMode == UIDraggableGrid.GridType.Fixed)
        {
            pos = new Vector3(y * m_SongGrid.CellWidth, -x * m_SongGrid.CellHeight, 0.0f);
        }
        else
        {
            pos = new Vector3(x * m_SongGrid.CellWidth, -y * m_SongGrid.CellHeight, 0.0f);
        }
        pos += m_SongGrid.CellOffset;

        return pos;
    }

    /// <summary>
    /// The list is rebuilt only when it is empty or mode, level or song changed, but the grid data
    /// is always reloaded from m_showList.
    /// </summary>
    public void ResetSongList(int song, SongMode mode, SongLevel level)
    {
        if (m_showList.Count == 0 || mSongMode != mode || mSongLevel != level || mSongId != song)
        {
            BuildSongList(song, mode, level);
        }

        m_SongGrid.ClearData();

        int songIndex = -1;
        for (int i = 0; i < m_showList.Count; ++i)
        {
            m_SongGrid.AddData(m_showList[i]);

            if (m_showList[i].musicID == song)
            {
                songIndex = i;
            }
        }

        // When the requested song is not in the list, the selection falls back to index 0, the
        // Random entry. The control's mTempSong is reset to 0 so the cells check that entry.
        if (songIndex == -1)
        {
            songIndex = 0;
            song = m_Control.mTempSong = 0;
        }

        // Stored after the fallback, so the next call compares against the song actually selected.
        mSongMode = mode;
        mSongLevel = level;
        mSongId = song;

        if (songIndex >= 0)
        {
            // The cell position goes from grid space to world space and then into the drag panel's
            // space, the same space as the dock position.
            Vector3 songPos = CalcuSongPos(songIndex);
            Vector3 worldPos = m_SongGrid.transform.TransformPoint(songPos);

            Vector3 relative = m_DragPanel.transform.InverseTransformPoint(worldPos);
            Vector3 refPos = m_DragPanel.transform.InverseTransformPoint(m_Dock.position);

            // Scrolls only when the song lies outside the visible band: above the dock line (dock
            // y minus the cell offset), or more than the clip height (clipRange.w) below it.
            // Example: with the line at 0 and a clip height of 400, a song at y = -150 stays put.
            // A song at y = -600 is shifted by the dock position minus its own.
            if (relative.y > refPos.y - m_SongGrid.CellOffset.y || relative.y < refPos.y - m_SongGrid.CellOffset.y - m_DragPanel.panel.clipRange.w)
            {
                Vector3 finalPos = refPos - relative;
                finalPos.Scale(mScale);
                m_DragPanel.MoveRelative(finalPos, true);
            }

            m_SongGrid.RefreshGrid();
        }
    }
}

/// <summary>
/// Reusable song cell. m_musicInfo is the record whose atlas the cell currently holds.
/// mLoadedItemName names an atlas still being loaded, and mIsCoroutineDone is false during that
/// load, so an interrupted load can still be released.
/// </summary>
public class MusicChooseUI_SongItem : MonoBehaviour
{
    [SerializeField]
    private UISprite m_MusicIcon;
    [SerializeField]
    private UISprite m_MusicState;
    [SerializeField]
    private UILabel m_MusicName;
    [SerializeField]
    private GameObject m_LevelEasy;
    [SerializeField]
    private GameObject m_LevelNormal;
    [SerializeField]
    private GameObject m_LevelHard;
    [SerializeField]
    private UILabel m_MusicBPM;
    [SerializeField]
    private UILabel m_MusicStarEasy;
    [SerializeField]
    private UILabel m_MusicStarNormal;
    [SerializeField]
    private UILabel m_MusicStarHard;
    [SerializeField]
    private UICheckboxExtern m_MusicCheck;
    [SerializeField]
    private UIButtonMessage m_MusicButton;
    [SerializeField]
    private UIDragPanelContents m_DragContent;
    [SerializeField]
    private UIAtlas m_DefaultAtlas;
    [SerializeField]
    private GameObject m_NoneRes;
    private MusicShowInfo m_musicInfo;
    private Transform m_SongItemRoot;

    private MusicChooseUI_Control m_Control;
    private int mID = 0;
    private int mBPM = 0;
    private string mSong;
    private string mSinger;
    private string mDuration;
    private string mLoadedItemName = null;
    private SongLevel mLevel;
    private SongStar mStar;
    private bool mIsCoroutineDone = true;

    public int ID
    {
        get { return mID; }
    }

    public string Song
    {
        get { return mSong; }
    }

    public string Singer
    {
        get { return mSinger; }
    }

    public string Duration
    {
        get { return mDuration; }
    }

    public int BPM
    {
        get { return mBPM; }
    }

    public SongLevel Level
    {
        get { return mLevel; }
    }

    public SongStar Star
    {
        get { return mStar; }
    }

    /// <summary>
    /// Coroutine that fills the cell from a record. Labels and level widgets update at once, while
    /// the icon waits until the atlas load ends. Example: a 125-second song gives min 2, sec 5 and
    /// the duration "02:05".
    /// </summary>
    public IEnumerator UpdateSongItem(MusicShowInfo info)
    {
        int min = info.musicDuration / 60;
        int sec = info.musicDuration % 60;
        mDuration = string.Format("{0:D2}:{1:D2}", min, sec);

        m_MusicName.text = info.musicName;

        // For Easy, Normal or Hard, exactly one level widget is shown and only its star label is
        // written. The BPM label colors follow the level.
        if (info.musicLevel == SongLevel.Easy)
        {
            m_LevelEasy.SetActive(true);
            m_LevelNormal.SetActive(false);
            m_LevelHard.SetActive(false);
            m_MusicStarEasy.text = ((byte)info.musicStar).ToString();

            m_MusicBPM.effectColor = new Color(183.0f / 255.0f, 245.0f / 255.0f, 117.0f / 255.0f, 255.0f / 255.0f);
            m_MusicBPM.color = new Color(42.0f / 255.0f, 74.0f / 255.0f, 3.0f / 255.0f, 255.0f / 255.0f);
        }
        else if (info.musicLevel == SongLevel.Normal)
        {
            m_LevelEasy.SetActive(false);
            m_LevelNormal.SetActive(true);
            m_LevelHard.SetActive(false);
            m_MusicStarNormal.text = ((byte)info.musicStar).ToString();

            m_MusicBPM.effectColor = new Color(167.0f / 255.0f, 193.0f / 255.0f, 1.0f, 255.0f / 255.0f);
            m_MusicBPM.color = new Color(0.0f, 31.0f / 255.0f, 53.0f / 255.0f, 255.0f / 255.0f);
        }
        else if (info.musicLevel == SongLevel.Hard)
        {
            m_LevelEasy.SetActive(false);
            m_LevelNormal.SetActive(false);
            m_LevelHard.SetActive(true);
            m_MusicStarHard.text = ((byte)info.musicStar).ToString();

            m_MusicBPM.effectColor = new Color(1.0f, 188.0f / 255.0f, 209.0f / 255.0f, 255.0f / 255.0f);
            m_MusicBPM.color = new Color(74.0f / 255.0f, 3.0f / 255.0f, 3.0f / 255.0f, 255.0f / 255.0f);
        }

        if (info.musicBpm > 0)
        {
            m_MusicBPM.text = info.musicBpm.ToString();
        }

        // The atlas load is stepped one frame at a time. mLoadedItemName is set during the steps,
        // so OnCellShow or OnDisable can release that atlas if this coroutine stops before it
        // finishes.
        mIsCoroutineDone = false;
        IEnumerator itor = UIAtlasLoader.LoadUIAtlasAsync(info.musicAtlas);
        mLoadedItemName = info.musicAtlas;
        while (itor.MoveNext())
        {
            yield return null;
        }
        mIsCoroutineDone = true;
        mLoadedItemName = null;

        UIAtlas musicAtlas = UIAtlasLoader.GetUIAtlas(info.musicAtlas);
        if (musicAtlas != null)
        {
            m_MusicIcon.atlas = musicAtlas;
            m_MusicIcon.spriteName = info.musicIcon;

            Vector3 spriteScale = GlobalFunc.SpriteScale(m_MusicIcon.atlas, m_MusicIcon.spriteName);
            m_MusicIcon.gameObject.transform.localScale = spriteScale;
        }
        else
        {
            Debug.LogError("Atlas: " + info.musicAtlas + " not exist");
        }

        // The download marker shows only for a real song (ID above 0) in the New package type
        // whose music info is not flagged new.
        CMusicInfo musicInfo = StaticData.MusicDataMgr.GetMusicByID((ushort)info.musicID);
        bool needDownRes = false;
        if (musicInfo != null && info.musicID > 0 && GlobalValue.s_PackageType == Package_Type.New && !musicInfo.m_bIsNew)
        {
            needDownRes = true;
        }
        m_NoneRes.SetActive(needDownRes);

        // The previous record's atlas is released only after the new atlas has loaded. m_musicInfo
        // is replaced at the end, so OnDisable releases whichever atlas the cell holds at that
        // point.
        if (m_musicInfo != null)
        {
            UIAtlasLoader.ReleaseUIAtlas(m_musicInfo.musicAtlas);
        }

        // A board record of New or Hot shows the matching badge; no board record hides it.
        CMusicBoard boardInfo = StaticData.MusicDataMgr.GetMusicBoard((ushort)info.musicID);
        if (boardInfo != null)
        {
            if (boardInfo.Board == SongBoard.New)
            {
                m_MusicState.gameObject.SetActive(true);
                m_MusicState.spriteName = "new";
            }
            else if (boardInfo.Board == SongBoard.Hot)
            {
                m_MusicState.gameObject.SetActive(true);
                m_MusicState.spriteName = "hot";
            }
        }
        else
        {
            m_MusicState.gameObject.SetActive(false);
        }

        m_MusicCheck.radioButtonRoot = m_SongItemRoot;

        mSong = info.musicName;
        mID = info.musicID;
        mBPM = info.musicBpm;
        mSinger = info.musicSinger;
        mLevel = info.musicLevel;
        mStar = info.musicStar;

        m_musicInfo = info;
    }

    /// <summary>
    /// Resets the icon to the default atlas and releases both the held atlas and any atlas still
    /// loading. m_musicInfo is cleared, so the next OnCellShow always reloads.
    /// </summary>
    void OnDisable()
    {
        if (m_musicInfo != null)
        {
            m_MusicIcon.atlas = m_DefaultAtlas;
            m_MusicIcon.spriteName = "wenhao";

            UIAtlasLoader.ReleaseUIAtlas(m_musicInfo.musicAtlas);
            m_musicInfo = null;
        }
        if (mLoadedItemName != null)
        {
            UIAtlasLoader.ReleaseUIAtlas(mLoadedItemName);
            mLoadedItemName = null;
        }
    }

    /// <summary>
    /// Reads the attached data in the order MusicChooseUI_SongGrid.Start added it. Button messages
    /// go to the control object, drags go to the shared panel, and the grid transform becomes the
    /// radio root set in UpdateSongItem.
    /// </summary>
    private void OnCellCreate(List<object> attachData)
    {
        m_Control = (MusicChooseUI_Control)attachData[0];
        m_MusicButton.target = m_Control.gameObject;

        UIDraggablePanel dPanel = (UIDraggablePanel)attachData[1];
        m_DragContent.draggablePanel = dPanel;

        m_SongItemRoot = (Transform)attachData[2];
    }

    private void OnCellAdd()
    {
        GlobalFunc.SetFont(this.gameObject);
    }

    /// <summary>
    /// Reloads only when given a different record object. ResetSongList reuses the same records
    /// unless its parameters change, so showing the same list again leaves loaded cells alone. A
    /// load still running is stopped and its atlas released first. Starting the coroutine by name
    /// is what lets StopCoroutine("UpdateSongItem") stop it.
    /// </summary>
    private void OnCellShow(object refreshData)
    {
        MusicShowInfo info = (MusicShowInfo)refreshData;

        if (info != null)
        {
            if (!object.ReferenceEquals(m_musicInfo, info))
            {
                StopCoroutine("UpdateSongItem");

                if (!mIsCoroutineDone && mLoadedItemName != null)
                {
                    UIAtlasLoader.ReleaseUIAtlas(mLoadedItemName);
                    mLoadedItemName = null;
                }

                StartCoroutine("UpdateSongItem", info);
            }

            // The check state follows the control's mTempSong. The uncheck is done with
            // radioButtonRoot detached, and the root is put back afterwards.
            if (m_Control.mTempSong == info.musicID)
            {
                m_MusicCheck.CheckedInstantly = true;
            }
            else
            {
                Transform temp = m_MusicCheck.radioButtonRoot;

                m_MusicCheck.radioButtonRoot = null;
                m_MusicCheck.CheckedInstantly = false;
                m_MusicCheck.radioButtonRoot = temp;
            }
        }
    }
}

/*
 * Window for choosing a room's scene, mode, difficulty and song. On show, a coroutine selects the
 * room's current values in the lists, waits until their callbacks have copied them into the mTemp
 * fields, then loads the song grid. Mode and level changes reload the grid. Confirm sends a change
 * request only when something differs from RoomData, and the window closes when the server reports
 * success. The mTemp fields hold the pending choice; mSongID, mSceneID, mSongMode and mSongLevel
 * hold the accepted one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MusicChooseUI_Control : UIWnd
{
	[SerializeField] private MusicChooseUI_Briefing m_Brief;
	[SerializeField] private MusicChooseUI_ModeList m_ModeList;
	[SerializeField] private MusicChooseUI_SceneList m_SceneList;
	[SerializeField] private MusicChooseUI_SongGrid m_SongList;
	[SerializeField] private UICheckboxExtern m_EasyLevel;
	[SerializeField] private UICheckboxExtern m_NormalLevel;
	[SerializeField] private UICheckboxExtern m_HardLevel;
	[SerializeField] private Transform m_ModeBubbleDock;
	
	/// <summary>
	/// Set when the grid is reloaded for a mode or level different from the accepted one; the next
	/// OnSongClick then only clears it and does not accept that song.
	/// </summary>
	private bool mDefualtChoose = false;
	private int mSongID;
	private int mSceneID;
	private SongMode mSongMode;
	private SongLevel mSongLevel;
	public int mTempSong;
	private int mTempScene;
	private SongMode mTempMode;
	private SongLevel mTempLevel;
	/// <summary>
	/// False until ResetSelectedItem has synced, so RefreshSongs calls made by list and checkbox
	/// callbacks during the sync do nothing.
	/// </summary>
	private bool mRefreshReady = false;

	// private:
	private void Start()
	{
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeMusicInfoSuc, OnChangeMusicInfoSuc);
	}

	// public:
	public override void OnShowWnd(WndData wndData)
	{
		// The coroutine runs on MainGame.maingame rather than on this component, so deactivating
		// this window's object does not stop it.
		MainGame.maingame.StartCoroutine(ResetSelectedItem());
	}

	private void OnChangeMusicInfoSuc(GameMsgBase msg)
	{
		UIMgr.HideUI(UIID);
	}

	private void OnClickCloseBtn()
	{
		m_SceneList.RevertSceneList();
		m_ModeList.RevertModeList();
		UIMgr.HideUI(UIID);
	}

	private void OnClickConfirmBtn()
	{
		// GetTempSettings
		mSongID = mTempSong;
		mSceneID = mTempScene;
		mSongMode = mTempMode;
		mSongLevel = mTempLevel;

		// Nothing differs from RoomData, so the window simply closes without a request.
		if (RoomData.ChoosedScene != mSceneID || RoomData.ChoosedSongID != mSongID || RoomData.ChoosedSongMode != mSongMode || RoomData.ChoosedSongLevel != mSongLevel)
		{
			CMusicInfo musicInfo = StaticData.MusicDataMgr.GetMusicByID((ushort)mSongID);
			// When the song's info exists, m_bIsNew is false and the package type is New, a yes/no
			// box offers the download instead of sending the change.
			if (musicInfo != null && !musicInfo.m_bIsNew && GlobalValue.s_PackageType == Package_Type.New)
			{
				//提示更新资源
				TipsBoxControl.ShowYesNoTipsBox(
					SystemTips.GetTipsContent("UpdateResource_DownTips", new string[] { string.Empty, GlobalValue.PackageSize }),
					OnDownPackageCallBk, null);
			}
			else
			{
				MainLogic.SendMsg(new GameMsg_C2S_ChangeMusicInfo()
					{
						m_nScene = (byte)mSceneID,
						m_nMusic = (short)mSongID,
						m_nMode = (byte)mSongMode,
						m_nLevel = (byte)mSongLevel,
						m_nRoomType = (byte)RoomData.RoomType
					}
				);
			}
		}
		else
		{
			UIMgr.HideUI(UIID);
		}
	}

	private void OnDownPackageCallBk()
	{
		GlobalFunc.ShowDownloadPackage();
	}

	private void OnChooseEasy(bool bChecked)
	{
		if (bChecked)
		{
			mTempLevel = SongLevel.Easy;
			RefreshSongs(true);
		}
	}

	private void OnChooseNormal(bool bChecked)
	{
		if (bChecked)
		{
			mTempLevel = SongLevel.Normal;
			RefreshSongs(true);
		}
	}

	private void OnChooseHard(bool bChecked)
	{
		if (bChecked)
		{
			mTempLevel = SongLevel.Hard;
			RefreshSongs(true);
		}
	}

	/// <summary>
	/// A scene change only updates the briefing; songs are not reloaded.
	/// </summary>
	private void OnSceneChange(GameObject obj)
	{
		MusicChooseUI_SceneItem item = obj.GetComponent<MusicChooseUI_SceneItem>();
		if (item != null)
		{
			if (mTempScene != item.SceneID)
			{
				mTempScene = item.SceneID;
				m_Brief.UpdateScene(item.SceneName);
			}
		}
	}
	
	private void OnModeChange(GameObject obj)
	{
		MusicChooseUI_ModeItem item = obj.GetComponent<MusicChooseUI_ModeItem>();
		if (item != null)
		{
			if (mTempMode != item.Mode)
			{
				mTempMode = item.Mode;
				m_Brief.UpdateMode(item.ModeName);
				RefreshSongs(true);
				// The ReadyShow check keeps the guide bubble up while the initial sync is
				// selecting a mode. The guide flag is cleared only by a change after the window is
				// shown.
				if (PlayerSetting.ChangeModeGuide && ReadyShow)
				{
					PlayerSetting.ChangeModeGuide = false;
					BubbleTipsControl.DettachBubble();
				}
			}
		}
	}

	private void OnSongClick(GameObject obj)
	{
		if (obj != null)
		{
			MusicChooseUI_SongItem song = obj.GetComponent<MusicChooseUI_SongItem>();
			if (song != null)
			{
				mTempSong = song.ID;
				m_Brief.UpdateSong(song.Song);

				// The first click after a reload for a new mode or level only changes mTempSong;
				// later clicks also accept song, mode and level.
				if (mDefualtChoose)
				{
					mDefualtChoose = false;
				}
				else
				{
					mSongID = mTempSong;
					mSongMode = mTempMode;
					mSongLevel = mTempLevel;
				}
				// The check uses mSongID, which is the clicked song only when this click was
				// accepted.
				CMusicInfo musicInfo = StaticData.MusicDataMgr.GetMusicByID((ushort)mSongID);
				if (musicInfo != null && !musicInfo.m_bIsNew && GlobalValue.s_PackageType == Package_Type.New)
				{
					TipsBoxControl.ShowYesNoTipsBox(
						SystemTips.GetTipsContent("UpdateResource_DownTips", new string[] { string.Empty, GlobalValue.PackageSize }),
						OnDownPackageCallBk, null);
				}
			}
		}
	}

	private IEnumerator ResetSelectedItem()
	{
		mDefualtChoose = false;
		mRefreshReady = false;
		m_SceneList.SelectScene(RoomData.ChoosedScene);
		m_ModeList.SelectMode(RoomData.ChoosedSongMode);
		SelevtLevel(RoomData.ChoosedSongLevel);
		// Selecting items fires the scene, mode and level callbacks that set the mTemp fields. The
		// loop yields once per frame until all three match RoomData.
		while (RoomData.ChoosedScene != mTempScene || RoomData.ChoosedSongMode != mTempMode || RoomData.ChoosedSongLevel != mTempLevel)
		{
			yield return null;
		}
		mRefreshReady = true;
		mSceneID = RoomData.ChoosedScene;
		mSongID = RoomData.ChoosedSongID;
		mSongMode = RoomData.ChoosedSongMode;
		mSongLevel = RoomData.ChoosedSongLevel;
		mTempSong = mSongID;

		CMusicInfo musicInfo = StaticData.MusicDataMgr.GetMusicByID((ushort)mSongID);
		if (musicInfo != null)
		{
			m_Brief.UpdateSong(musicInfo.m_strMusicName);
		}
		else
		{
			// A song ID with no music info shows the literal text Random.
			m_Brief.UpdateSong("Random");
		}
		
		// No loading indicator here, and mSongMode and mSongLevel now equal the temp values, so
		// the grid loads without the default-choice flag.
		RefreshSongs(false);
		
		if (PlayerSetting.ChangeModeGuide)
		{
			string bubbleTips = SystemTips.GetTipsContent("BubbleGuide_ChangeMode");
			BubbleTipsControl.AttachBubble(m_ModeBubbleDock, Vector3.zero, BubblePos.TL, bubbleTips);
		}
		m_bReadyShow = true;
	}

	private void SelevtLevel(SongLevel level)
	{
		// Any level that is neither Easy nor Normal checks the Hard box.
		if (level == SongLevel.Easy)
		{
			m_EasyLevel.CheckedInstantly = true;
		}
		else if (level == SongLevel.Normal)
		{
			m_NormalLevel.CheckedInstantly = true;
		}
		else
		{
			m_HardLevel.CheckedInstantly = true;
		}
	}
	
	private void RefreshSongs(bool showLoading)
	{
		if (showLoading) LoadingControl.ShowLoading(true);
		// Both branches reload with the same arguments. They differ only in whether the next song
		// click is treated as the grid's default choice. The loading indicator is shown and hidden
		// within this one call.
		if (mRefreshReady)
		{
			if (mSongMode == mTempMode && mSongLevel == mTempLevel)
			{
				mDefualtChoose = false;
				m_SongList.ResetSongList(mTempSong, mTempMode, mTempLevel);
			}
			else
			{
				mDefualtChoose = true;
				m_SongList.ResetSongList(mTempSong, mTempMode, mTempLevel);
			}
		}
		if (showLoading) LoadingControl.ShowLoading(false);
	}
}

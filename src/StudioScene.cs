/*
 * Places players at numbered stand points and changes the backdrop texture in a studio scene.
 * Awake caches the stand positions from CSceneBehaviour, the CRoomOperation whose renderer shows
 * the curtain, and the background list for the studio type. The entry methods place each player at
 * the slot stored in its StudioPlayerInfo and scale them by gender. ChangeCurtain swaps the
 * texture in a coroutine and releases the old one. ToSequenceCurtain and GetNextCurtainID step
 * through the background list in order and wrap at its end.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StudioScene : MonoBehaviour
{
    StandPlayerPosition[] m_StandPlayerPosition = null;

    /// <summary>
    /// Background ID shown now, not a list index; it starts at 0, so a first request for ID 0 is
    /// ignored by ChangeCurtain.
    /// </summary>
    ushort m_CurCurtain = 0;

    CRoomOperation m_RoomOperation = null;

	StudioType m_StudioType;

	/// <summary>
	/// Ordered background list that the cycling methods step through; it is fetched once in Awake.
	/// </summary>
	List<CStudioBGInfo> mListBgInfo;

    void Awake()
    {
        CSceneBehaviour sceneBehav = GetComponent<CSceneBehaviour>();
        m_StandPlayerPosition = sceneBehav.StandPlayerPosition;

        m_RoomOperation = GetComponent<CRoomOperation>();
		m_StudioType = StudioData.m_StudioType;
		mListBgInfo = StaticData.StudioInfoMgr.GetThemeListBGInfo(m_StudioType);
    }

    public void PlayerEnterScene( bool bNewStyle )
    {
        // The cached room players are created before the player dictionary is read.
        StudioData.CreateCacheRoomPlayer();

        Dictionary<uint, StudioPlayerInfo> playerDic = StudioData.GetStudioPlayers();
        foreach (StudioPlayerInfo info in playerDic.Values)
        {
            NewPlayer player = info.m_Player;
            ChangePosition( info.m_Position, info.m_Player);
            if (player != null && bNewStyle)
            {
                player.CurrentStyle = PlayerStyleType.Studio;
            }
        }        
        ChangeCurtain(StudioData.m_StudioType, StudioData.m_StudioCurtainID);
    }
    /// <summary>
    /// 播放互动动作
    /// </summary>
    public void PlayGroupActionPostion()
    {
        Dictionary<uint, StudioPlayerInfo> playerDic = StudioData.GetStudioPlayers();
        foreach (StudioPlayerInfo info in playerDic.Values)
        {
            NewPlayer player = info.m_Player;
            if (player != null)
            {                
                // Moves the player to the origin in x and z while keeping the height.
                player.transform.position = new Vector3(0f, player.transform.position.y, 0f);
                ChangeSize(player);
            }
        }
    }
    /// <summary>
    /// 重置玩家位置
    /// </summary>
    public void ResetPlayerPostion()
    {
        Dictionary<uint, StudioPlayerInfo> playerDic = StudioData.GetStudioPlayers();
        foreach (StudioPlayerInfo info in playerDic.Values)
        {            
            ChangePosition(info.m_Position, info.m_Player);
        }
    }

    public void NewPlayerEnter( StudioPlayerInfo info,bool bNewStyle)
    {
        if (info != null)
        {
            ChangePosition(info.m_Position,info.m_Player);
            if (info.m_Player != null && bNewStyle)
            {
                info.m_Player.CurrentStyle = PlayerStyleType.Studio;
            }
        }
    }

    public void ChangePosition(byte nPos, NewPlayer player)
    {
        if (player != null)
        {            
            Transform posTran = GetPosTransForm(nPos);
            if (posTran != null)
            {
                Vector3 pos = posTran.position;
                // Zeroing z keeps every player on the z = 0 plane whatever the slot's depth.
                pos.z = 0;

                player.transform.position = pos;
                player.transform.rotation = posTran.rotation;

                ChangeSize(player);
            }
            else
            {
                // An unknown slot moves the player far out of view to (1000, 1000, 1000).
                player.transform.position = new Vector3(1000f, 1000f, 1000f);
            }
        }
    }
    void ChangeSize(NewPlayer player)
    {
        if (player.RoleAttr.IsBoy)
        {
            // Boys are drawn 5.8% larger; everyone else keeps unit scale.
            player.transform.localScale = Vector3.one * 1.058f;
        }
        else
        {
            player.transform.localScale = Vector3.one;
        }
    }


	public void ToSequenceCurtain( StudioType studioType )
	{
		int nCount = mListBgInfo.Count;
		// With a single background there is nothing to cycle.
		if( nCount == 1 )
			return;

		// Example: list IDs [3, 5, 8] with current 8 gives index 2, then 3, which wraps to 0, so
		// ID 3 is shown. A new studio type restarts at the first entry.
		ushort index = GetIndex(m_CurCurtain);
		if (studioType != m_StudioType)
		{
			m_StudioType = studioType;
			index = 0;
		}
		else
		{
			index++;
			if (index >= nCount)
			{
				index = 0;
			}
		}
		ChangeCurtain(studioType, (byte)mListBgInfo[index].m_nBGID);
	}

	public ushort GetNextCurtainID(  )
	{
		int nCount = mListBgInfo.Count;
		if( nCount == 1 )
			return 0;
		
		ushort index = GetIndex(m_CurCurtain);
		index++;
		if (index >= nCount)
		{
			index = 0;
		}
		return (ushort)mListBgInfo[index].m_nBGID;
	}
	
	/// <summary>
	/// Returns the last position whose ID matches, or 0 if none does, so an unknown current ID
	/// makes the cycling methods go to the second entry.
	/// </summary>
	ushort GetIndex( ushort curIndex )
	{
		ushort index = 0;
		for( byte i = 0; i < mListBgInfo.Count; i++ )
		{
			if( mListBgInfo[i].m_nBGID == curIndex )
			{
				index = i;
			}
		}
		return index;
	}

    public void ChangeCurtain(StudioType studioType, ushort curtainID)
    {
        // Asking for the shown ID does nothing. m_CurCurtain is changed only when the new
        // background has a texture name, and that happens before the coroutine finishes loading
        // it.
        if (curtainID != m_CurCurtain)
        {
            string newTexture = string.Empty;
            string oldTexture = string.Empty;
            CStudioBGInfo info = StaticData.StudioInfoMgr.GetStudioBGByID(curtainID);
            if (info != null)
            {
                newTexture = info.m_strTexture;
            }

            info = StaticData.StudioInfoMgr.GetStudioBGByID(m_CurCurtain);
            if (info != null)
            {
                oldTexture = info.m_strTexture;
            }

            if (newTexture.Length > 0)
            {
                m_CurCurtain = curtainID;
                StartCoroutine(UpdateCurtain(newTexture, oldTexture));
            }
        }
    }

    IEnumerator UpdateCurtain(string newTexture, string oldTexture)
    {
        // When both names are the same, nothing is loaded or released; otherwise the loader
        // iterator is stepped once per frame until it ends.
        if (newTexture != oldTexture && m_RoomOperation != null && m_RoomOperation.SceneRenderer != null)
        {
            IEnumerator itor = UIWndLoader.LoadTexture(newTexture);
            while (itor.MoveNext())
            {
                yield return null;
            }
            Texture tex = UIWndLoader.GetTexture(newTexture);
            if (tex != null)
            {
                m_RoomOperation.SceneRenderer.material.SetTexture("_MainTex", tex);
            }
            // The old texture is released only after the new one has been applied.
            if (oldTexture.Length > 0)
            {
                UIWndLoader.ReleaseTexture(oldTexture);
            }
        }
    }

    Transform GetPosTransForm(byte nPos)
    {
        // Only slots 0 to length - 1 of the second stand position entry are valid; any other slot
        // returns null.
        if (nPos >= 0 && nPos < m_StandPlayerPosition[1].m_PlayerPosition.Length)
        {
            return m_StandPlayerPosition[1].m_PlayerPosition[nPos];
        }
        return null;
    }
}

/*
 * Runs a client-side encounter room. EncounterRoomWholeInfo and EncounterRoomPlayer decode the
 * guest list from a NetReadBuffer, and EncounterData keeps the room in static fields.
 * SerializeEncounterRoom turns each guest into a logic player, ReplacePlayer copies those onto
 * scene objects and records them, and DestroyRoom or QuitRoom tears them down and frees photo
 * textures. Photos are held per index as CaptureData and written to disk by OnTakePhotoSuc;
 * SerilizeReward stores the reward message's lists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class EncounterRoomWholeInfo
{
	public List<EncounterRoomPlayer> m_GuestList = new List<EncounterRoomPlayer>();
	public EncounterRoomWholeInfo()
	{
	}
	/// <summary>
	/// Reads a ushort player count, then each player in turn, appending to m_GuestList.
	/// </summary>
	public void DoDecode( NetReadBuffer DataIn)
	{
        ushort recordsSize = DataIn.GetUShort ();
        for (int i = 0; i < recordsSize; i++) 
        {
            EncounterRoomPlayer info = new EncounterRoomPlayer();
            info.DoDecode(DataIn);
            m_GuestList.Add (info);
        }
	}
}

public class EncounterRoomPlayer
{
	public EncounterRoomPlayer()
	{
	}
	public uint m_RoleId;
	public string m_RoleName = string.Empty;
	public byte m_RoleSex;
	public byte m_RoleSkin;
	public string m_DanceGroupName = string.Empty;
	public byte m_DanceGroupPos;
	public ushort m_DanceGroupBadgeId;
	public ushort m_DanceGroupEffectId;
	public bool m_IsHost = false;
	public byte m_PlayerType = 0;
	public bool m_bIsVIP = false;
	public ushort m_nVIPLevel = 0;
	public byte m_nMoveType = 0;
	public NetReadBuffer m_ItemPacket;
    public NetReadBuffer m_GenePacket;
	public NewPlayer m_Player = null;
    /// <summary>
    /// Reads in wire order; each byte block that comes back null leaves its packet field unset,
    /// otherwise it is wrapped in a new NetReadBuffer that later feeds CreateLogic.
    /// </summary>
    public void DoDecode(NetReadBuffer DataIn)
    {
        m_RoleId = DataIn.GetUInt();
        m_RoleName= DataIn.GetPerfixString();
		m_RoleSex = DataIn.GetByte();
		m_RoleSkin = DataIn.GetByte();
		m_DanceGroupName = DataIn.GetPerfixString();
		m_DanceGroupPos = DataIn.GetByte();
		m_DanceGroupBadgeId = DataIn.GetUShort();
		m_DanceGroupEffectId = DataIn.GetUShort();
		m_IsHost = DataIn.GetBool();
		m_PlayerType = DataIn.GetByte();
		m_bIsVIP = DataIn.GetBool();
		m_nVIPLevel = DataIn.GetUShort();
		m_nMoveType = DataIn.GetByte();
		byte[] packetData = DataIn.GetFixLenBytes();
        if (packetData != null)
        {
            m_ItemPacket = new NetReadBuffer(packetData);
        }

		byte[] geneData = DataIn.GetFixLenBytes();
        if (geneData != null) 
        {
            m_GenePacket = new NetReadBuffer (geneData);   
        }
    }
	public BriefAttr GetBriefAttr()
	{
		BriefAttr info = new BriefAttr();
		info.m_nRoleID = m_RoleId;
		info.m_strRoleName = m_RoleName;
		// Sex value 1 gives m_bIsBoy true, any other value false.
		info.m_bIsBoy = m_RoleSex==1?true:false;
		info.m_nSkinColor = m_RoleSkin;
		info.m_strDanceGroup = m_DanceGroupName;
		info.m_nDanceGroupPos = m_DanceGroupPos;
		info.m_nBadgeId = (byte)m_DanceGroupBadgeId;
		info.m_nEffectId = (byte)m_DanceGroupEffectId;
		info.m_bIsVIP = m_bIsVIP;
		info.m_nVIPLevel = m_nVIPLevel;
		return info;
	}
}

public class EncounterData
{
	public EncounterData()
	{
	}

	/// <summary>
	/// QuitRoom waits each frame while this is true, and DestroyRoom clears it.
	/// </summary>
	public static bool m_IsCreatingRoom = false;
	
	public static EncounterRoomPlayer m_MeInfo = null;
	public static List<NewPlayer> m_EncounterPlayer = new List<NewPlayer>();
	public static List<EncounterRoomPlayer> m_GuestList = new List<EncounterRoomPlayer>();
	
	public static Dictionary<int, CaptureData> m_EncounterPhotoDataDic = new Dictionary<int, CaptureData>();
	public static List<EncounterPhotoInfo> m_EncounterPhotoInfoList = new List<EncounterPhotoInfo>();
	public static List<RewardItemElem> m_RewardList = new List<RewardItemElem>();
	
	/// <summary>
	/// Appends the room's guests to m_GuestList. The guest whose non-zero id equals the main
	/// player's RoleID becomes m_MeInfo and reuses NewPlayer.MainPlayer; any other guest gets a new
	/// logic player from its brief attributes and item and gene packets. Each non-null player takes
	/// the guest's move type and is stored on the guest.
	/// </summary>
	public static void SerializeEncounterRoom( EncounterRoomWholeInfo roomInfo)
	{
		for( int i = 0; i < roomInfo.m_GuestList.Count; i++)
		{
			EncounterRoomPlayer info = roomInfo.m_GuestList[i];
			m_GuestList.Add( info);
			if( info.m_RoleId > 0 && info.m_RoleId == NewPlayer.MainPlayer.RoleAttr.RoleID)
			{
				m_MeInfo = info;
			}
			NewPlayer player = null;
			if( m_MeInfo == info)
			{
				player = NewPlayer.MainPlayer;	
			}
			else
			{
				player = NewPlayer.CreateLogic( info.GetBriefAttr(), true, info.m_ItemPacket, info.m_GenePacket);
			}
			if( player != null)
			{
				player.PlayerMoveType = (PlayerMoveType)info.m_nMoveType;	
			}
			info.m_Player = player;
		}
	}
	/// <summary>
	/// Waits frame by frame until room creation ends, destroys the room, then steps BackToWorld by
	/// hand at one frame per step, so the values it yields are not themselves waited on.
	/// </summary>
	public static IEnumerator QuitRoom()
	{
		while( m_IsCreatingRoom)
		{
			yield return null;
		}
		
		BackToWorldData dataBTW = new BackToWorldData();
		DestroyRoom();	
		IEnumerator itor = MainLogic.BackToWorld( UIFlag.UI_World, dataBTW);
		while( itor.MoveNext())
		{ yield return null;}
	}
	
	public static void DestroyRoom()
	{
		m_IsCreatingRoom = false;
		DestroyEncounterPlayer();
		
		foreach( KeyValuePair<int, CaptureData> kvp in m_EncounterPhotoDataDic)
		{
			Texture2D image = kvp.Value.m_Texture;
			if( image != null)
			{
				GameObject.Destroy( image);	
			}
		}
		// m_MeInfo and the photo info and reward lists are not cleared here.
		m_GuestList.Clear();
		m_EncounterPhotoDataDic.Clear();

	}
	
	/// <summary>
	/// Each slot is nulled before its destroy coroutine is started on MainGame.maingame, and the
	/// list is cleared without waiting for those coroutines.
	/// </summary>
	public static void DestroyEncounterPlayer()
	{
		for( int i = 0; i < m_EncounterPlayer.Count; i++)
		{
			NewPlayer player = m_EncounterPlayer[i];
			m_EncounterPlayer[i] = null;
			if( player != null)
			{
				MainGame.maingame.StartCoroutine( player.DestroyPlayer());	
			}
		}
		m_EncounterPlayer.Clear();
	}

	/// <summary>
	/// Only players that are not the main role are destroyed; the guest's reference is cleared
	/// first, then destruction is stepped one frame at a time.
	/// </summary>
	public static IEnumerator DestroyPlayer(EncounterRoomPlayer guest)
	{
		if(guest != null)
		{
			NewPlayer srcPlayer = guest.m_Player;
			if(srcPlayer != null)
			{
				if(!srcPlayer.IsMainRole)
				{
					guest.m_Player = null;
					IEnumerator itor = srcPlayer.DestroyPlayer();
					while(itor.MoveNext())
					{
						yield return null;
					}
				}
			}
			
		}
	}
	/// <summary>
	/// Copies the guest's logic player onto targetGO, builds its physics and resets its scale to
	/// one. The result is added to m_EncounterPlayer even when CopyLogic returns null, an entry
	/// DestroyEncounterPlayer skips.
	/// </summary>
	public static IEnumerator ReplacePlayer( EncounterRoomPlayer guest, GameObject targetGO, PhysicsType pType)
	{
		NewPlayer player = NewPlayer.CopyLogic( guest.m_Player, targetGO);
		if( player != null)
		{
			IEnumerator itor = player.CreatePhysics( true, pType);
			while( itor.MoveNext())
			{ yield return null;}
			
			player.transform.localScale = Vector3.one;
			
			//-- player 加载局部合拍表情不需要的资源
			if( guest.m_PlayerType == 2 || guest.m_PlayerType == 1 || guest.m_PlayerType == 5)
			{
				itor = player.UnloadBodyPartAsync( ItemCloth_Type.ItemCloth_Type_LeftHand, true);
				while( itor.MoveNext())
				{yield return null;}
				itor = player.UnloadBodyPartAsync( ItemCloth_Type.ItemCloth_Type_RightHand, true);
				while( itor.MoveNext())
				{yield return null;}
				itor = player.UnloadBodyPartAsync( ItemCloth_Type.ItemCloth_Type_Shoulders, true);
				while( itor.MoveNext())
				{yield return null;}
				itor = player.UnloadBodyPartAsync( ItemCloth_Type.ItemCloth_Type_Wing, true);
				while( itor.MoveNext())
				{yield return null;}
				itor = player.UnloadBodyPartAsync( ItemCloth_Type.ItemCloth_Type_Hip, true);
				while( itor.MoveNext())
				{yield return null;}
	
				if (null != player.RoleGene)
				{
					Dictionary<ushort,GeneData> allGene = player.RoleGene.AllGene;
		           	foreach (KeyValuePair<ushort,GeneData> kvp in allGene) 
					{
						itor = player.UnloadEffectPartAsync( kvp.Key );
						while( itor.MoveNext())
						{yield return null;}
					}
				}
				
			}
		}
		m_EncounterPlayer.Add( player);
	}

	/// <summary>
	/// A new index is stored; for a used index the old data's images are released before the new
	/// data takes the slot.
	/// </summary>
	public static void AddPhotoData( int photoIndex, CaptureData data)
	{
		if( !m_EncounterPhotoDataDic.ContainsKey( photoIndex))
		{
			m_EncounterPhotoDataDic.Add( photoIndex, data);
		}
		else
		{
			CaptureData oldData = m_EncounterPhotoDataDic[ photoIndex];
			m_EncounterPhotoDataDic[ photoIndex] = null;
			oldData.ReleaseImageAll();
			m_EncounterPhotoDataDic[ photoIndex] = data;
		}
	}
	
	/// <summary>
	/// Saves the stored capture for this index to disk; an index with no data does nothing.
	/// </summary>
	public static void OnTakePhotoSuc( int photoIndex)
	{
		CaptureData data = GetCaptureData( photoIndex);
		if( data != null)
		{
			SavePhoto( data);
		}
	}
	
	public static CaptureData GetCaptureData( int photoIndex)
	{
		if( m_EncounterPhotoDataDic.ContainsKey( photoIndex))
		{
			return m_EncounterPhotoDataDic[ photoIndex];
		}
		return null;
	}
	
	public static EncounterPhotoInfo GetEncounterPhotoInfo( int photoIndex)
	{
		for( int i = 0; i < m_EncounterPhotoInfoList.Count; i++)
		{
			if( m_EncounterPhotoInfoList[i].m_PhotoIndex == photoIndex)
			{
				return m_EncounterPhotoInfoList[ i];
			}
		}
		return null;
	}
	

	/// <summary>
	/// The path is the parent path and file name joined by plain concatenation, so the parent path
	/// must end in a separator ("/a/" + "b.png"). The folder is created when missing, the bytes are
	/// written, then a success tip is shown through the current Android activity's showToast.
	/// </summary>
	private static void SavePhoto(CaptureData captureData)
    {
		if( captureData == null)
		{
			return ;	
		}
		string filepath = string.Empty;
		filepath = captureData.m_AbsoluteParentPath + captureData.m_FileName;
		
        try
        {
            if (!Directory.Exists(captureData.m_AbsoluteParentPath))
            {
                Directory.CreateDirectory(captureData.m_AbsoluteParentPath);
            }
            File.WriteAllBytes(filepath, captureData.m_Bytes);
			

            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jo.Call("showToast", SystemTips.GetTipsContent("CapturePhoto_Tip_Suc", string.Empty, captureData.m_AbsoluteParentPath));
                }
            }
        }
        catch (System.Exception ex)
        {
			// Any exception in the write or the success toast ends up here, showing the failure
			// tip and logging a warning.
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jo.Call("showToast", SystemTips.GetTipsContent("CapturePhoto_Tip_Fail"));
                }
            }
            Debug.LogWarning("Save screenShot image failed."+ex);
        }
    }
	
	
	/// <summary>
	/// Replaces both the photo info list and the reward list with the message's entries, in their
	/// order.
	/// </summary>
	public static void SerilizeReward( GameMsg_S2C_GetEncounterReward msg)
	{
		m_EncounterPhotoInfoList.Clear();
		for( int i = 0; i < msg.m_EncounterPhotoInfoList.Count; i++)
		{
			m_EncounterPhotoInfoList.Add( msg.m_EncounterPhotoInfoList[ i]);	
		}
		m_RewardList.Clear();
		for( int i = 0; i < msg.m_RewardList.Count; i++)
		{
			m_RewardList.Add( msg.m_RewardList[ i]);	
		}
	}
	
	/// <summary>
	/// Passes a disconnect on to the EncounterScene component of the current scene, if there is
	/// one.
	/// </summary>
	public static void OnDisconnect()
	{
		if( CSceneBehaviour.Current != null)
		{
			EncounterScene scene = CSceneBehaviour.Current.GetComponent<EncounterScene>();
			if( scene != null)
			{
				scene.OnDisconnect();	
			}
		}
	}
}

/*
 * Holds the client's static state for its current wedding room: room fields, guest records in
 * m_GuestList, their outside-scene avatars in m_WeddingPlayer and copied avatars in
 * m_WeddingInPlayer. SerializeWeddingRoom fills this state from a room snapshot. EnterPlayer,
 * CreateNPCMinister and QuitPlayer then add or remove single guests as the room changes. Avatars
 * are created without physics: CreateAllWeddingPlayer and EnterPlayer build it over several
 * frames, and ReplacePlayer copies avatars into m_WeddingInPlayer. DestroyRoom resets every field
 * and tears down both avatar lists, keeping only the local player's avatar alive.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MyWeddingRoomData
{
    public static uint m_WeddingRoomId = 0u;
    public static string m_WeddingRoomName = string.Empty;
    public static uint m_GroomId = 0u;
    public static uint m_BrideId = 0u;
    public static bool m_HasPwd = false;
    public static string m_WeddingRoomPwd = string.Empty;
    public static bool m_IsHost = false;
    public static byte m_WeddingType = 0;
    public static float m_WeddingTimeRemain = 0f;
    /// <summary>
    /// Guest record of the local player, found by matching role IDs; null until a snapshot contains
    /// that player.
    /// </summary>
    public static WeddingRoomPlayer m_MeInfo = null;
    public static List<WeddingRoomPlayer> m_GuestList = new List<WeddingRoomPlayer>();
    public static List<NewPlayer> m_WeddingPlayer = new List<NewPlayer>();
    public static List<NewPlayer> m_WeddingInPlayer = new List<NewPlayer>();
    /// <summary>
    /// QuitRoom waits while this is true before tearing the room down.
    /// </summary>
    public static bool m_IsCreatingRoom = false;
    public static bool m_StartWedding = false;
    /// <summary>
    /// Appends to the guest and avatar lists without clearing them, so any previous room has to be
    /// torn down first or its entries remain. Physics is not built here.
    /// </summary>
    public static void SerializeWeddingRoom(WeddingRoomWholeInfo roomInfo)
    {
        MyWeddingRoomData.m_WeddingRoomId = roomInfo.m_nRoomID;
        MyWeddingRoomData.m_WeddingRoomName = roomInfo.m_strRoomName;
        MyWeddingRoomData.m_GroomId = roomInfo.m_nGroomID;
        MyWeddingRoomData.m_BrideId = roomInfo.m_nBrideID;
        MyWeddingRoomData.m_HasPwd = roomInfo.m_bHasPwd;
        MyWeddingRoomData.m_WeddingRoomPwd = roomInfo.m_strRoomPwd;
        MyWeddingRoomData.m_IsHost = roomInfo.m_bIsHost;
        MyWeddingRoomData.m_WeddingType = roomInfo.m_nWeddingType;
        MyWeddingRoomData.m_WeddingTimeRemain = roomInfo.m_nWeddingTimeRemain;
        for (int i = 0; i < roomInfo.m_GuestList.Count; i++)
        {
            WeddingRoomPlayer guest = roomInfo.m_GuestList[i];
            MyWeddingRoomData.m_GuestList.Add(guest);
            // A role ID of 0 never marks the local player. m_MeInfo is only reassigned on a match,
            // so if no guest matches it keeps its earlier value.
            if (guest.m_RoleId > 0u && guest.m_RoleId == NewPlayer.MainPlayer.RoleAttr.RoleID)
            {
                MyWeddingRoomData.m_MeInfo = guest;
            }
            NewPlayer playerGO = null;
            // The local player reuses the existing main avatar instead of getting a new logic
            // avatar.
            if (MyWeddingRoomData.m_MeInfo == guest)
            {
                playerGO = NewPlayer.MainPlayer;
            }
            else
            {
                playerGO = NewPlayer.CreateLogic(guest.GetBriefAttr(), true, guest.m_ItemPacket, guest.m_GenePacket);
            }
            if (playerGO != null)
            {
                playerGO.RoleAttr.RolePosition = new Vector3(guest.m_fPosX, guest.m_fPosY, guest.m_fPosZ);
                playerGO.RoleAttr.RoleOrient = guest.m_fOrient;
                playerGO.PlayerMoveType = (PlayerMoveType)guest.m_nMoveType;
            }
            // A null avatar is still added, so m_WeddingPlayer lines up one-to-one with the guests
            // from this snapshot. Lookups that read RoleAttr skip null entries.
            MyWeddingRoomData.m_WeddingPlayer.Add(playerGO);
            guest.m_Player = playerGO;
        }
    }
    /// <summary>
    /// Adds an arriving guest and its avatar to the lists at once. Only when a current scene exists
    /// does it notify a WeddingOutScene component added to that scene and build the avatar's
    /// physics one step per frame. The wedding title is set last, after physics is done.
    /// </summary>
    public static IEnumerator EnterPlayer(WeddingRoomPlayer guest)
    {
        MyWeddingRoomData.m_GuestList.Add(guest);
        NewPlayer player = NewPlayer.CreateLogic(guest.GetBriefAttr(), true, guest.m_ItemPacket, guest.m_GenePacket);
        if (player != null)
        {
            player.RoleAttr.RolePosition = new Vector3(guest.m_fPosX, guest.m_fPosY, guest.m_fPosZ);
            player.RoleAttr.RoleOrient = guest.m_fOrient;
            player.PlayerMoveType = (PlayerMoveType)guest.m_nMoveType;
        }
        MyWeddingRoomData.m_WeddingPlayer.Add(player);
        guest.m_Player = player;
        if (CSceneBehaviour.Current != null)
        {
            WeddingOutScene weddingScene = CSceneBehaviour.Current.gameObject.AddComponent<WeddingOutScene>();
            if (weddingScene != null)
            {
                weddingScene.NewPlayerEnter(guest, player);
                if (player == null)
                {
                    // The scene has already been told about the guest, but a null avatar gets no
                    // physics or title.
                    yield break;
                }
                IEnumerator itor = player.CreatePhysics(true, PhysicsType.Player);
                while (itor.MoveNext())
                {
                    yield return null;
                }
                player.RoleTitle.SetWeddingPlayerType(guest.m_PlayerType, guest.m_RoleName);
            }
        }
    }
    /// <summary>
    /// Adds a minister guest of player type 5 whose name comes from the tips table. No role ID,
    /// position or physics is set here, so its avatar gets physics only from a later
    /// CreateAllWeddingPlayer run.
    /// </summary>
    public static WeddingRoomPlayer CreateNPCMinister()
    {
        WeddingRoomPlayer guest = new WeddingRoomPlayer();
        guest.m_PlayerType = 5;
        guest.m_RoleSex = 1;
        guest.m_RoleName = SystemTips.GetTipsContent("Wedding_MinisterName");
        MyWeddingRoomData.m_GuestList.Add(guest);
        NewPlayer player = NewPlayer.CreateLogic(guest.GetBriefAttr(), true, guest.m_ItemPacket, guest.m_GenePacket);
        MyWeddingRoomData.m_WeddingPlayer.Add(player);
        guest.m_Player = player;
        return guest;
    }
    /// <summary>
    /// Removes the guest record and the avatar independently, so either one may be absent. The
    /// avatar's destruction runs as a separate coroutine on MainGame.maingame and finishes after
    /// this returns.
    /// </summary>
    public static void QuitPlayer(uint roleId)
    {
        WeddingRoomPlayer guest = MyWeddingRoomData.GetWeddingGuestById(roleId);
        if (guest != null)
        {
            MyWeddingRoomData.m_GuestList.Remove(guest);
        }
        NewPlayer player = MyWeddingRoomData.GetWeddingPlayerById(roleId);
        if (player != null)
        {
            MyWeddingRoomData.m_WeddingPlayer.Remove(player);
            MainGame.maingame.StartCoroutine(player.DestroyPlayer());
        }
    }
    /// <summary>
    /// Advances the physics builds of all non-local avatars in parallel, one step each per frame,
    /// starting one frame after the call. Titles are set only after every build has finished.
    /// </summary>
    public static IEnumerator CreateAllWeddingPlayer()
    {
        List<IEnumerator> createlist = new List<IEnumerator>();
        foreach (NewPlayer current in MyWeddingRoomData.m_WeddingPlayer)
        {
            if (current != null && !current.IsMainRole)
            {
                IEnumerator itor = current.CreatePhysics(true, PhysicsType.Player);
                createlist.Add(itor);
            }
        }
        while (createlist.Count != 0)
        {
            yield return null;
            int i = 0;
            while (i < createlist.Count)
            {
                if (!createlist[i].MoveNext())
                {
                    // After RemoveAt the index still advances, so the iterator that shifts into
                    // slot i is stepped on the next pass instead.
                    createlist.RemoveAt(i);
                }
                i++;
            }
        }
        // Guests whose avatar cannot be found by role ID, including those with null avatars, get
        // no title.
        foreach (WeddingRoomPlayer current2 in MyWeddingRoomData.m_GuestList)
        {
            NewPlayer player = MyWeddingRoomData.GetWeddingPlayerById(current2.m_RoleId);
            if (player != null)
            {
                player.RoleTitle.SetWeddingPlayerType(current2.m_PlayerType, current2.m_RoleName);
            }
        }
        yield break;
    }
    /// <summary>
    /// Linear search that returns the first guest with that role ID, or null.
    /// </summary>
    public static WeddingRoomPlayer GetWeddingGuestById(uint roleId)
    {
        WeddingRoomPlayer guest = null;
        foreach (WeddingRoomPlayer current in MyWeddingRoomData.m_GuestList)
        {
            if (current.m_RoleId == roleId)
            {
                guest = current;
                break;
            }
        }
        return guest;
    }
    public static NewPlayer GetWeddingPlayerById(uint roleId)
    {
        NewPlayer player = null;
        foreach (NewPlayer current in MyWeddingRoomData.m_WeddingPlayer)
        {
            if (current != null && current.RoleAttr.RoleID == roleId)
            {
                player = current;
                break;
            }
        }
        return player;
    }
    /// <summary>
    /// True when a guest record carries the groom's ID. After WeddingRoomNotValid that ID is 0, so
    /// the check then looks for a guest with role ID 0.
    /// </summary>
    public static bool IsGroomInRoom()
    {
        bool result = false;
        WeddingRoomPlayer weddingGuestById = MyWeddingRoomData.GetWeddingGuestById(MyWeddingRoomData.m_GroomId);
        if (weddingGuestById != null)
        {
            result = true;
        }
        return result;
    }
    public static bool IsBrideInRoom()
    {
        bool result = false;
        WeddingRoomPlayer weddingGuestById = MyWeddingRoomData.GetWeddingGuestById(MyWeddingRoomData.m_BrideId);
        if (weddingGuestById != null)
        {
            result = true;
        }
        return result;
    }
    /// <summary>
    /// Counts guests other than the couple: 5 entries including groom and bride give 3, and with
    /// only the groom present they give 4.
    /// </summary>
    public static int GetGuestCount()
    {
        int num = MyWeddingRoomData.m_GuestList.Count;
        if (MyWeddingRoomData.IsGroomInRoom())
        {
            num--;
        }
        if (MyWeddingRoomData.IsBrideInRoom())
        {
            num--;
        }
        return num;
    }
    /// <summary>
    /// Null or empty clears the password flag. The string itself is stored unchanged, so it can end
    /// up null.
    /// </summary>
    public static void ChangeWeddingRoomPwd(string roomPwd)
    {
        if (!string.IsNullOrEmpty(roomPwd))
        {
            MyWeddingRoomData.m_HasPwd = true;
        }
        else
        {
            MyWeddingRoomData.m_HasPwd = false;
        }
        MyWeddingRoomData.m_WeddingRoomPwd = roomPwd;
    }
    /// <summary>
    /// Updates the stored type and, if the avatar exists, its title. The title uses the avatar's
    /// role name rather than the guest record's name.
    /// </summary>
    public static void SetWeddingPlayerType(uint roleId, byte type)
    {
        WeddingRoomPlayer weddingGuestById = MyWeddingRoomData.GetWeddingGuestById(roleId);
        if (weddingGuestById != null)
        {
            weddingGuestById.m_PlayerType = type;
        }
        NewPlayer newPlayer = MyWeddingRoomData.GetWeddingPlayerById(roleId);
        if (newPlayer != null)
        {
            newPlayer.RoleTitle.SetWeddingPlayerType(type, newPlayer.RoleAttr.RoleName);
        }
    }
    public static void WeddingStart()
    {
        MyWeddingRoomData.m_StartWedding = true;
    }
    public static void WeddingEnd()
    {
        MyWeddingRoomData.m_StartWedding = false;
    }
    /// <summary>
    /// Clears the couple, the host flag and the remaining time, and gives every guest type 6. The
    /// room ID, name and all lists are kept.
    /// </summary>
    public static void WeddingRoomNotValid()
    {
        MyWeddingRoomData.m_GroomId = 0u;
        MyWeddingRoomData.m_BrideId = 0u;
        MyWeddingRoomData.m_IsHost = false;
        MyWeddingRoomData.m_WeddingTimeRemain = 0f;
        foreach (WeddingRoomPlayer current in MyWeddingRoomData.m_GuestList)
        {
            MyWeddingRoomData.SetWeddingPlayerType(current.m_RoleId, 6);
        }
    }
    /// <summary>
    /// Waits for m_IsCreatingRoom to become false, then resets the room data and runs BackToWorld
    /// to completion, yielding each frame.
    /// </summary>
    public static IEnumerator QuitRoom()
    {
        while (MyWeddingRoomData.m_IsCreatingRoom)
        {
            yield return null;
        }
        BackToWorldData dataBTW = new BackToWorldData();
        MyWeddingRoomData.DestroyRoom();
        IEnumerator itor = MainLogic.BackToWorld(UIFlag.UI_WeddingHall, dataBTW);
        while (itor.MoveNext())
        {
            yield return null;
        }
        yield break;
    }
    public static void DestroyRoom()
    {
        MyWeddingRoomData.m_WeddingRoomId = 0u;
        MyWeddingRoomData.m_WeddingRoomName = string.Empty;
        MyWeddingRoomData.m_GroomId = 0u;
        MyWeddingRoomData.m_BrideId = 0u;
        MyWeddingRoomData.m_HasPwd = false;
        MyWeddingRoomData.m_WeddingRoomPwd = string.Empty;
        MyWeddingRoomData.m_IsHost = false;
        MyWeddingRoomData.m_WeddingType = 0;
        MyWeddingRoomData.m_WeddingTimeRemain = 0f;
        MyWeddingRoomData.m_IsCreatingRoom = false;
        MyWeddingRoomData.m_StartWedding = false;
        MyWeddingRoomData.DestroyWeddingOutPlayer();
        MyWeddingRoomData.DestroyWeddingInPlayer();
    }
    public static void DestroyWeddingOutPlayer()
    {
        MyWeddingRoomData.m_MeInfo = null;
        MyWeddingRoomData.m_GuestList.Clear();
        for (int i = 0; i < MyWeddingRoomData.m_WeddingPlayer.Count; i++)
        {
            if (MyWeddingRoomData.m_WeddingPlayer[i] != null)
            {
                if (!MyWeddingRoomData.m_WeddingPlayer[i].IsMainRole)
                {
                    NewPlayer player = MyWeddingRoomData.m_WeddingPlayer[i];
                    // The slot is nulled before the destroy coroutine starts, so the list holds no
                    // reference to an avatar being destroyed.
                    MyWeddingRoomData.m_WeddingPlayer[i] = null;
                    MainGame.maingame.StartCoroutine(player.DestroyPlayer());
                }
                else
                {
                    // The local avatar is kept but restored: plain name title, identity rotation,
                    // world origin and the default move type from StaticData.
                    MyWeddingRoomData.m_WeddingPlayer[i].RoleTitle.SetPlayerName(MyWeddingRoomData.m_WeddingPlayer[i].RoleAttr.RoleName, MyWeddingRoomData.m_WeddingPlayer[i].IsMainRole);
                    MyWeddingRoomData.m_WeddingPlayer[i].transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
                    MyWeddingRoomData.m_WeddingPlayer[i].transform.position = Vector3.zero;
                    MyWeddingRoomData.m_WeddingPlayer[i].PlayerMoveType = StaticData.SysMgr.m_DefPlayerMoveType;
                }
            }
        }
        // Cleared only after the loop, since the loop indexes into the list.
        MyWeddingRoomData.m_WeddingPlayer.Clear();
    }
    public static void DestroyWeddingInPlayer()
    {
        for (int i = 0; i < MyWeddingRoomData.m_WeddingInPlayer.Count; i++)
        {
            NewPlayer player = MyWeddingRoomData.m_WeddingInPlayer[i];
            MyWeddingRoomData.m_WeddingInPlayer[i] = null;
            MainGame.maingame.StartCoroutine(player.DestroyPlayer());
        }
        MyWeddingRoomData.m_WeddingInPlayer.Clear();
    }
    /// <summary>
    /// Unlike QuitPlayer, this runs the avatar's destruction inline and finishes only when it is
    /// done. The guest record stays in m_GuestList, and the local player's avatar is never
    /// destroyed.
    /// </summary>
    public static IEnumerator DestroyPlayer(WeddingRoomPlayer guest)
    {
        if (guest != null)
        {
            NewPlayer srcPlayer = guest.m_Player;
            if (srcPlayer != null && !srcPlayer.IsMainRole)
            {
                MyWeddingRoomData.m_WeddingPlayer.Remove(srcPlayer);
                guest.m_Player = null;
                IEnumerator itor = srcPlayer.DestroyPlayer();
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }
        yield break;
    }
    /// <summary>
    /// Affects only the copied avatars in m_WeddingInPlayer, not the outside-scene avatars.
    /// </summary>
    public static void ShowPlayerTitle(bool bShow)
    {
        foreach (NewPlayer current in MyWeddingRoomData.m_WeddingInPlayer)
        {
            if (current != null)
            {
                current.RoleTitle.gameObject.SetActive(bShow);
            }
        }
    }
    /// <summary>
    /// Copies a guest's avatar onto targetGO with fresh physics. For types 1, 2 and 5, the hand,
    /// shoulder, wing and hip items and all gene effects are then stripped one after another. The
    /// result is added to m_WeddingInPlayer only if the copy did not return null.
    /// </summary>
    public static IEnumerator ReplacePlayer(WeddingRoomPlayer guest, GameObject targetGO, PhysicsType pType)
    {
        NewPlayer player = NewPlayer.CopyLogic(guest.m_Player, targetGO);
        if (player != null)
        {
            IEnumerator itor = player.CreatePhysics(true, pType);
            while (itor.MoveNext())
            {
                yield return null;
            }
            player.RoleTitle.SetWeddingPlayerType(guest.m_PlayerType, guest.m_RoleName);
            player.transform.localScale = Vector3.one;
            if (guest.m_PlayerType == 2 || guest.m_PlayerType == 1 || guest.m_PlayerType == 5)
            {
                itor = player.UnloadBodyPartAsync(ItemCloth_Type.ItemCloth_Type_LeftHand, true, false);
                while (itor.MoveNext())
                {
                    yield return null;
                }
                itor = player.UnloadBodyPartAsync(ItemCloth_Type.ItemCloth_Type_RightHand, true, false);
                while (itor.MoveNext())
                {
                    yield return null;
                }
                itor = player.UnloadBodyPartAsync(ItemCloth_Type.ItemCloth_Type_Shoulders, true, false);
                while (itor.MoveNext())
                {
                    yield return null;
                }
                itor = player.UnloadBodyPartAsync(ItemCloth_Type.ItemCloth_Type_Wing, true, false);
                while (itor.MoveNext())
                {
                    yield return null;
                }
                itor = player.UnloadBodyPartAsync(ItemCloth_Type.ItemCloth_Type_Hip, true, false);
                while (itor.MoveNext())
                {
                    yield return null;
                }
                if (player.RoleGene != null)
                {
                    Dictionary<ushort, GeneData> allGene = player.RoleGene.AllGene;
                    foreach (KeyValuePair<ushort, GeneData> current in allGene)
                    {
                        itor = player.UnloadEffectPartAsync(current.Key, false);
                        while (itor.MoveNext())
                        {
                            yield return null;
                        }
                    }
                }
            }
        }
        if (player != null)
        {
            MyWeddingRoomData.m_WeddingInPlayer.Add(player);
        }
        yield break;
    }
    /// <summary>
    /// Renames every guest record whose role ID matches, not just the first. Avatar titles are not
    /// changed here.
    /// </summary>
    public static void OnChangeName(GameMsg_S2C_ChangeRoleName msg)
    {
        for (int i = 0; i < MyWeddingRoomData.m_GuestList.Count; i++)
        {
            if (MyWeddingRoomData.m_GuestList[i] != null && MyWeddingRoomData.m_GuestList[i].m_RoleId == msg.m_nRoleId)
            {
                MyWeddingRoomData.m_GuestList[i].m_RoleName = msg.m_str;
            }
        }
    }
}

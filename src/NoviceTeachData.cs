/*
 * Builds and manages the characters of a novice teaching scene. Each Create method fills a
 * NovicePlayer record and attaches a NewPlayer made by NewPlayer.CreateLogic from that record's
 * brief attributes. ReplacePlayer copies a guest's NewPlayer onto a scene GameObject, builds its
 * physics and records the copy in m_novicePlayers. TryCloth then dresses whichever recorded player
 * has the main role's ID, and DestroyPlayer tears down a guest's NewPlayer unless it is the main
 * role. The coroutines step their inner enumerators by hand and yield null on each inner step, so
 * they must run as coroutines or be pumped by the caller.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

internal class NoviceTeachData
{
    public static List<NovicePlayer> m_all_Guests = new List<NovicePlayer>();
    /// <summary>
    /// Filled only by ReplacePlayer and searched by TryCloth for the entry whose role ID equals the
    /// main role's.
    /// </summary>
    public static List<NewPlayer> m_novicePlayers = new List<NewPlayer>();

    /// <summary>
    /// Female character with an empty name; role ID and skin keep their defaults of 0 in the
    /// BriefAttr passed to CreateLogic.
    /// </summary>
    public static NovicePlayer CreateTeacher()
    {
        NovicePlayer player = new NovicePlayer();
        player.m_IsBoy = false;
        player.m_RoleName = string.Empty;
        NewPlayer pc = NewPlayer.CreateLogic(player.GetBriefAttr(), true, null, null);
        player.m_Player = pc;
        return player;
    }

    /// <summary>
    /// Same as CreateTeacher except the character is male.
    /// </summary>
    public static NovicePlayer CreateDancePartner()
    {
        NovicePlayer player = new NovicePlayer();
        player.m_IsBoy = true;
        player.m_RoleName = string.Empty;
        NewPlayer pc = NewPlayer.CreateLogic(player.GetBriefAttr(), true, null, null);
        player.m_Player = pc;
        return player;
    }

    /// <summary>
    /// Copies the main role's ID and sex so the new NewPlayer matches the main character; the name
    /// stays empty and the skin stays 0.
    /// </summary>
    public static NovicePlayer CreateMainPlayer()
    {
        NovicePlayer player = new NovicePlayer();
        player.m_RoleId = NewPlayer.MainPlayer.RoleAttr.RoleID;
        player.m_RoleName = string.Empty;
        Sex_Type data = NewPlayer.MainPlayer.RoleAttr.IsBoy ? Sex_Type.Male : Sex_Type.Female;
        player.m_IsBoy = NewPlayer.MainPlayer.RoleAttr.IsBoy;
        NewPlayer pc = NewPlayer.CreateLogic(player.GetBriefAttr(), true, null, null);
        player.m_Player = pc;
        return player;
    }

    /// <summary>
    /// Ends at once when no recorded player has the main role's ID; otherwise loads the clothing
    /// items one after another, each load finishing before the next item starts.
    /// </summary>
    public static IEnumerator TryCloth(List<ushort> ids)
    {
        NewPlayer player = null;
        for (int i = 0; i < m_novicePlayers.Count; i++)
        {
            if (m_novicePlayers[i].RoleAttr.RoleID == NewPlayer.MainPlayer.RoleAttr.RoleID)
            {
                player = m_novicePlayers[i];
                break;
            }
        }
        if (player == null)
        {
            yield break;
        }
        IEnumerator itor = null;
        foreach (ushort id in ids)
        {
            CItemInfo itemInfo = StaticData.ItemDataMgr.GetByID(id);
            ItemCloth_Type newType = (ItemCloth_Type) itemInfo.GetClothPos();
            // The resource name is the item's icon name with ".clh" appended, e.g. icon "abc"
            // gives "abc.clh".
            string newResName = itemInfo.m_strIcon + ".clh";
            ItemCloth_Type[] newExcludes = itemInfo.ExcludeItems;
            itor = player.LoadBodyPartAsync(itemInfo.m_nType, newType, newResName, newExcludes, false);
            // Pumping the inner enumerator here keeps the load inside this coroutine; each inner
            // step costs one yield of null.
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
    }

    public static IEnumerator ReplacePlayer(NovicePlayer guest, GameObject targetGO, PhysicsType pType)
    {
        // The copy is built from the guest's existing NewPlayer and bound to targetGO.
        NewPlayer player = NewPlayer.CopyLogic(guest.m_Player, targetGO);
        if (player != null)
        {
            IEnumerator itor = player.CreatePhysics(true, pType);
            while (itor.MoveNext())
            {
                yield return null;
            }
            // The scale is reset only after physics creation has finished.
            player.transform.localScale = Vector3.one;
        }
        m_novicePlayers.Add(player);
    }

    /// <summary>
    /// A null guest or a guest without a player does nothing, and the main role's player is never
    /// destroyed here.
    /// </summary>
    public static IEnumerator DestroyPlayer(NovicePlayer guest)
    {
        if (guest != null)
        {
            NewPlayer srcPlayer = guest.m_Player;
            if ((srcPlayer != null) && !srcPlayer.IsMainRole)
            {
                // The reference is cleared before destruction starts, so the guest no longer
                // points at a player that is being torn down.
                guest.m_Player = null;
                IEnumerator itor = srcPlayer.DestroyPlayer();
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }
    }
}

/// <summary>
/// Attribute record whose fields GetBriefAttr packs into a BriefAttr; m_Player holds the NewPlayer
/// created from it.
/// </summary>
public class NovicePlayer
{
    public uint m_RoleId;
    public string m_RoleName = string.Empty;
    public bool m_IsBoy;
    public byte m_RoleSkin;
    public NewPlayer m_Player;

    public BriefAttr GetBriefAttr()
    {
        return new BriefAttr { m_nRoleID = m_RoleId, m_strRoleName = m_RoleName, m_bIsBoy = m_IsBoy, m_nSkinColor = m_RoleSkin };
    }
}

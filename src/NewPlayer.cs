/*
 * A player object holds two layers that are built separately. The logic is the role attributes, an
 * item component chosen for a main or other player, and a gene component, filled from optional
 * packets. The avatar is rebuilt from scratch by CreatePhysics as a coroutine. Clothes flow from
 * the item component through LoadAllBodyParts to LoadPart, which keeps each part's model name in
 * m_BodyParts and its object in m_PartObjects, loading through ModelLoader and releasing names on
 * removal. Styles are swapped through CurrentStyle, and DestroyPlayer tears down the cameras,
 * effects, body and title.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A player: its role data, items and genes (the logic, made by CreateLogic), and its avatar built
/// through the loaders (the physics, made by CreatePhysics): the body on the skeleton, one cloth
/// model per part, gene effects, the name title and the style of the current scene.
/// </summary>
public class NewPlayer : MonoBehaviour
{
    #region fields
    /// <summary>
    /// Set by CreateMainPlayerLogic or the MainPlayer setter; DestroyPlayer clears it only when the
    /// player being destroyed is this one.
    /// </summary>
    private static NewPlayer s_MainPlayer = null;

    private PlayerAttr m_RoleAttr = null;
    private PlayerItem m_RoleItem = null;
    private PlayerGene m_RoleGene = null;
    private PlayerTitle m_RoleTitle = null;
    private PlayerPivot m_RolePivot = null;
    private PlayerStyle m_RoleStyle = null;
    private GameObject m_RoleBody = null;
    private PlayerBone m_RoleBone = null;

    private Camera m_UIRoleCamera = null;
    private Camera m_UIFaceCamera = null;
    private Camera m_UIHalfBodyCamera = null;

    /// <summary>
    /// True only for the player made by CreateMainPlayerLogic; CreateTitle passes it along when
    /// setting the name.
    /// </summary>
    private bool m_bIsMainRole = false;
    /// <summary>
    /// False from the start of CreatePhysics and after DestroyBody; the transform, cloth-effect and
    /// skin refreshes do not reload anything until it is true.
    /// </summary>
    private bool m_bBodyCreated = false;
    /// <summary>
    /// Kept even while no body exists; CreatePhysics applies it to the body and title once they are
    /// built.
    /// </summary>
    private bool m_bIsToShow = true;
    private PlayerStyleType m_CurrentStyle = PlayerStyleType.None;
    private PlayerMoveType m_PlayerMoveType = PlayerMoveType.Walk;
    /// <summary>
    /// Decides in CreateTitle whether the title shows a player name with VIP and dance group or
    /// only an NPC name.
    /// </summary>
    private PhysicsType m_PhysicsType = PhysicsType.Player;
    private int m_NpcID = 0;

    // What the avatar wears: the model file per part, and the loaded part objects.
    private Dictionary<ItemCloth_Type, string> m_BodyParts = new Dictionary<ItemCloth_Type, string>();
    private Dictionary<ItemCloth_Type, GameObject> m_PartObjects = new Dictionary<ItemCloth_Type, GameObject>();
    // Clothes given for an NPC; they stand in for items.
    private Dictionary<ItemCloth_Type, string> m_NpcCloths = null;
    // Gene effects on the avatar, by gene id.
    private Dictionary<ushort, EffectElem> m_EffectParts = new Dictionary<ushort, EffectElem>();
    private GameObject m_Skin = null;
    private GameObject m_StageEffect = null;
    private GameObject m_VIPEnterRoomEffect = null;
    /// <summary>
    /// The effect name held in EffectLoader, kept so UnloadVIPEnterRoomEffect can release it; empty
    /// when none is held.
    /// </summary>
    private string m_VIPEnterRoomEffectName = string.Empty;

    /// <summary>
    /// Layer given to the body, parts and effects, and used as the UI cameras' culling mask;
    /// SetCurrentLayer only changes this field, so objects that already exist keep their layer
    /// until moved.
    /// </summary>
    public GameLayer m_CurrentPlayerLayer = GameLayer.Player;

    public MovementMotor MovementMotor = null;
    #endregion

    #region properties
    public static NewPlayer MainPlayer
    {
        get { return s_MainPlayer; }
        set { s_MainPlayer = value; }
    }

    public PlayerAttr RoleAttr
    {
        get { return m_RoleAttr; }
    }

    public PlayerItem RoleItem
    {
        get { return m_RoleItem; }
    }

    public PlayerGene RoleGene
    {
        get { return m_RoleGene; }
    }

    public PlayerTitle RoleTitle
    {
        get { return m_RoleTitle; }
    }

    public PlayerPivot RolePivot
    {
        get { return m_RolePivot; }
    }

    public PlayerStyle RoleStyle
    {
        get { return m_RoleStyle; }
    }

    public GameObject RoleBody
    {
        get { return m_RoleBody; }
    }

    public PlayerBone RoleBone
    {
        get { return m_RoleBone; }
    }

    public Camera UIRoleCamera
    {
        get { return m_UIRoleCamera; }
    }

    public bool IsMainRole
    {
        get { return m_bIsMainRole; }
    }

    public bool BodyCreated
    {
        get { return m_bBodyCreated; }
    }

    /// <summary>
    /// Hidden players keep their logic and body but show neither body nor title.
    /// </summary>
    public bool IsToShow
    {
        get { return m_bIsToShow; }
        set
        {
            // The flag is stored even with no body or title yet; CreatePhysics reapplies it at its
            // end.
            m_bIsToShow = value;
            if (m_RoleBody != null)
            {
                m_RoleBody.SetActive(value);
            }
            if (m_RoleTitle != null)
            {
                m_RoleTitle.gameObject.SetActive(value);
            }
        }
    }

    /// <summary>
    /// A style that forces a move type wins over the player's own.
    /// </summary>
    public PlayerMoveType PlayerMoveType
    {
        get
        {
            // A style move type of None leaves the player's own move type in force.
            if (m_RoleStyle != null && m_RoleStyle.StyleMoveType != PlayerMoveType.None)
            {
                return m_RoleStyle.StyleMoveType;
            }
            return m_PlayerMoveType;
        }
        set { m_PlayerMoveType = value; }
    }

    /// <summary>
    /// Setting another style takes the old one off (clips, moving scripts) and puts the new one on.
    /// </summary>
    public PlayerStyleType CurrentStyle
    {
        get { return m_CurrentStyle; }
        set
        {
            // A different type, or the same type with no style component present, builds a new
            // style; the same type again only gets ReAwake, so the existing component and its
            // state are kept.
            if (m_CurrentStyle != value || m_RoleStyle == null)
            {
                ChangeStyle(value);
            }
            else
            {
                m_RoleStyle.ReAwake();
            }
        }
    }
    #endregion

    #region logic
    public static bool IsMainPlayer(uint nRoleID)
    {
        // Returns false while no main player exists.
        return s_MainPlayer != null && s_MainPlayer.RoleAttr.RoleID == nRoleID;
    }

    /// <summary>
    /// Makes the player's logic: role data, items and genes, without an avatar yet.
    /// </summary>
    public static NewPlayer CreateLogic(BriefAttr attr, bool bOtherPlayer, NetReadBuffer itemPacket = null, NetReadBuffer genePacket = null)
    {
        GameObject playerObj = new GameObject("Player_" + attr.m_strRoleName);
        // DontDestroyOnLoad keeps the object across scene loads, so it goes away only through
        // DestroyPlayer or another explicit destroy.
        DontDestroyOnLoad(playerObj);
        return CreateLogicOn(playerObj, new PlayerAttr(attr), bOtherPlayer, itemPacket, genePacket);
    }

    /// <summary>
    /// The main player's logic from the role data the server sent with the login.
    /// </summary>
    public static void CreateMainPlayerLogic(GameMsg_S2C_CreateRoleSuc msg)
    {
        PlayerAttr attr = new PlayerAttr();
        // Each part of the login reply is fetched by name; if the role attribute packet is
        // missing, a default PlayerAttr is used.
        NetReadBuffer attrPacket = msg.GetPacketBuffer("RoleAttr");
        if (attrPacket != null)
        {
            attr.doDecode(attrPacket);
        }

        GameObject playerObj = new GameObject("MainPlayer");
        DontDestroyOnLoad(playerObj);
        s_MainPlayer = CreateLogicOn(playerObj, attr, false, msg.GetPacketBuffer("Item"), msg.GetPacketBuffer("Gene"));
        // Set after CreateLogicOn returns, so anything that ran during creation saw this player as
        // not the main role.
        s_MainPlayer.m_bIsMainRole = true;
    }

    /// <summary>
    /// A player made and shown at once, for models in windows (create role, mall).
    /// </summary>
    public static NewPlayer CreateOtherPlayer(BriefAttr attr, bool bShow, bool bWithTitle, NetReadBuffer itemPacket, NetReadBuffer genePacket)
    {
        NewPlayer player = CreateLogic(attr, true, itemPacket, genePacket);
        // Set on the field before CreatePhysics starts; the coroutine applies it to body and title
        // at its end.
        player.m_bIsToShow = bShow;
        player.StartCoroutine(player.CreatePhysics(bWithTitle));
        // The style is attached while parts may still be loading; CreatePhysics calls its
        // OnBodyCreated once the body is complete.
        player.CurrentStyle = PlayerStyleType.World;
        return player;
    }

    /// <summary>
    /// Copies a player's logic (role data, worn clothes, genes) onto another object, such as a
    /// scene's stand point.
    /// </summary>
    public static NewPlayer CopyLogic(NewPlayer srcPlayer, GameObject targetObj)
    {
        // The copy is always built as another player, so it gets OtherPlayerItem even when the
        // source is the main player.
        NewPlayer player = CreateLogicOn(targetObj, srcPlayer.RoleAttr.Copy(), true, null, null);
        player.CopyDress(srcPlayer);
        return player;
    }

    /// <summary>
    /// A separate model dressed like the given player.
    /// </summary>
    public static NewPlayer CopyLogicDress(NewPlayer srcPlayer, bool bWithGene)
    {
        GameObject playerObj = new GameObject("Player_" + srcPlayer.RoleAttr.RoleName);
        DontDestroyOnLoad(playerObj);
        NewPlayer player = CreateLogicOn(playerObj, srcPlayer.RoleAttr.Copy(), true, null, null);
        player.CopyDress(srcPlayer);
        if (!bWithGene)
        {
            // Genes are cleared after copying, so a later CreatePhysics on the copy adds no gene
            // effects.
            player.RoleGene.AllGene.Clear();
        }
        return player;
    }

    private static NewPlayer CreateLogicOn(GameObject playerObj, PlayerAttr attr, bool bOtherPlayer, NetReadBuffer itemPacket, NetReadBuffer genePacket)
    {
        NewPlayer player = playerObj.AddComponent<NewPlayer>();
        player.m_RoleAttr = attr;
        player.m_PlayerMoveType = PlayerMoveType.Walk;
        if (bOtherPlayer)
        {
            // The main-or-other choice decides the item component type only; genes always use
            // PlayerGene.
            player.m_RoleItem = playerObj.AddComponent<OtherPlayerItem>();
        }
        else
        {
            player.m_RoleItem = playerObj.AddComponent<MainPlayerItem>();
        }
        player.m_RoleGene = playerObj.AddComponent<PlayerGene>();

        // Both packets are optional; without them the item and gene components are left as they
        // were created.
        if (itemPacket != null)
        {
            player.m_RoleItem.SerializeItem(itemPacket);
        }
        if (genePacket != null)
        {
            player.m_RoleGene.SerializeGene(genePacket);
        }
        return player;
    }

    private void CopyDress(NewPlayer srcPlayer)
    {
        // Each part from hair up to the end of the enum copies both the worn item and the default
        // item, so the copy can later resolve clothes from either.
        for (ItemCloth_Type part = ItemCloth_Type.ItemCloth_Type_Hair; part < ItemCloth_Type.ItemCloth_Type_MAX; part++)
        {
            m_RoleItem.UpdateItem(Item_Column.ItemPlayerColumn_ClothCapsule, (ushort)part, srcPlayer.RoleItem.GetCurrentEquip(part));
            m_RoleItem.UpdateItem(Item_Column.ItemPlayerColumn_DefaultCloth, (ushort)part, srcPlayer.RoleItem.GetDefaultEquip(part));
        }
        foreach (KeyValuePair<ushort, GeneData> gene in srcPlayer.RoleGene.AllGene)
        {
            // Entries are set by key, so a gene the target already has with the same id is
            // overwritten.
            m_RoleGene.AllGene[gene.Key] = gene.Value;
        }
        if (srcPlayer.m_NpcCloths != null)
        {
            // A new dictionary is made, so later edits to either player's NPC clothes stay
            // separate.
            m_NpcCloths = new Dictionary<ItemCloth_Type, string>(srcPlayer.m_NpcCloths);
        }
    }
    #endregion

    #region physics
    public static IEnumerator CreateMainPlayerPhysics(PlayerStyleType styleType)
    {
        // Nothing happens without a main player; the style is set only after all parts and effects
        // have loaded.
        if (s_MainPlayer != null)
        {
            IEnumerator itor = s_MainPlayer.CreatePhysics(true);
            while (itor.MoveNext())
            {
                yield return null;
            }
            s_MainPlayer.CurrentStyle = styleType;
        }
    }

    public IEnumerator CreatePhysics(bool bWithTitle)
    {
        return CreatePhysics(bWithTitle, PhysicsType.Player, 0);
    }

    public IEnumerator CreatePhysics(bool bWithTitle, PhysicsType physicsType)
    {
        return CreatePhysics(bWithTitle, physicsType, 0);
    }

    /// <summary>
    /// An NPC dressed in the given clothes instead of items.
    /// </summary>
    public IEnumerator CreatePhysics(bool bWithTitle, Dictionary<ItemCloth_Type, string> cloths)
    {
        // The dictionary is copied, so the caller's later edits have no effect; once set,
        // m_NpcCloths replaces items in every later body load on this player.
        m_NpcCloths = new Dictionary<ItemCloth_Type, string>(cloths);
        return CreatePhysics(bWithTitle, PhysicsType.Player, 0);
    }

    /// <summary>
    /// Builds the avatar: the skeleton body, the clothes, the gene effects and, if asked, the
    /// title; then tells the style the body is there.
    /// </summary>
    public IEnumerator CreatePhysics(bool bWithTitle, PhysicsType physicsType, int nNpcID)
    {
        m_PhysicsType = physicsType;
        m_NpcID = nNpcID;
        m_bBodyCreated = false;
        // The old body, parts and effects go first, so a second call rebuilds the avatar instead
        // of adding another body beside it.
        DestroyBody();

        GameObject boneRes = BoneLoader.GetPlayerBone(m_RoleAttr.IsBoy);
        // Without a bone asset an empty object is used, so the rest of the build still has a
        // parent to attach to.
        m_RoleBody = (boneRes != null) ? (GameObject)Instantiate(boneRes) : new GameObject();
        m_RoleBody.name = "Body";
        m_RoleBody.transform.parent = transform;
        m_RoleBody.transform.localPosition = Vector3.zero;
        m_RoleBody.transform.localRotation = Quaternion.identity;
        m_RoleBody.transform.localScale = Vector3.one;
        // An Animation component is ensured on the body, since a bone asset may come without one.
        if (m_RoleBody.GetComponent<Animation>() == null)
        {
            m_RoleBody.AddComponent<Animation>();
        }

        m_RoleBone = m_RoleBody.GetComponent<PlayerBone>();
        if (m_RoleBone == null)
        {
            m_RoleBone = m_RoleBody.AddComponent<PlayerBone>();
        }
        // A root bone named Bip01 is made only when the bone asset provides none, so PlayerBone
        // always has a root afterwards.
        if (m_RoleBone.m_RootBone == null)
        {
            GameObject rootBone = new GameObject("Bip01");
            rootBone.transform.parent = m_RoleBody.transform;
            rootBone.transform.localPosition = Vector3.zero;
            m_RoleBone.m_RootBone = rootBone.transform;
        }

        CreateSkin();
        // A body build always loads the worn clothes, not the transform look, whatever TransformID
        // holds.
        IEnumerator itor = LoadAllBodyParts(false);
        while (itor.MoveNext())
        {
            yield return null;
        }

        // The pivot is found or added after the parts exist, and CreateTitle parents the title
        // under it, so the title must come after this step.
        m_RolePivot = gameObject.GetComponent<PlayerPivot>();
        if (m_RolePivot == null)
        {
            m_RolePivot = gameObject.AddComponent<PlayerPivot>();
        }

        if (bWithTitle)
        {
            CreateTitle();
        }

        // Gene effects are rebuilt from the current genes once the clothes are in place.
        itor = RevertEffectAsync(false);
        while (itor.MoveNext())
        {
            yield return null;
        }

        GlobalFunc.SetLayer(gameObject, m_CurrentPlayerLayer, true);
        m_bBodyCreated = true;
        // Assigning through the property applies the stored visibility to the new body and title.
        IsToShow = m_bIsToShow;

        if (m_RoleStyle != null)
        {
            // A style attached while the body was loading is told here that the body is ready.
            m_RoleStyle.OnBodyCreated();
        }
    }

    /// <summary>
    /// The bare skin under the clothes, of the player's sex.
    /// </summary>
    private void CreateSkin()
    {
        // Any earlier skin is destroyed first, so changing the skin colour leaves only one skin.
        if (m_Skin != null)
        {
            Destroy(m_Skin);
        }
        GameObject skinRes = SkinnLoader.GetDefaultSkin(m_RoleAttr.IsBoy);
        m_Skin = (skinRes != null) ? (GameObject)Instantiate(skinRes) : new GameObject();
        // The object name carries the skin colour number.
        m_Skin.name = "Skin" + m_RoleAttr.SkinColor;
        // Parented to the body, so destroying the body removes the skin too.
        m_Skin.transform.parent = m_RoleBody.transform;
        m_Skin.transform.localPosition = Vector3.zero;
        m_Skin.transform.localRotation = Quaternion.identity;
        m_Skin.transform.localScale = Vector3.one;
    }

    private void CreateTitle()
    {
        // The title object is reused across rebuilds: DestroyBody leaves it, and only
        // DestroyPlayer destroys it.
        if (m_RoleTitle == null)
        {
            GameObject titleRes = Resources.Load("PlayerTitle") as GameObject;
            GameObject titleObj = (titleRes != null) ? (GameObject)Instantiate(titleRes) : new GameObject("PlayerTitle");
            m_RoleTitle = titleObj.GetComponent<PlayerTitle>();
            if (m_RoleTitle == null)
            {
                m_RoleTitle = titleObj.AddComponent<PlayerTitle>();
            }
        }
        m_RoleTitle.m_OwnPlayer = this;
        // Placed under the pivot's PivotLookCamera transform, which is why the pivot must exist
        // first.
        m_RoleTitle.transform.parent = m_RolePivot.PivotLookCamera;
        m_RoleTitle.transform.localPosition = Vector3.zero;

        // Player-type avatars get a name, a VIP icon and, when a group name is set, the dance
        // group; every other type shows only an NPC name.
        if (m_PhysicsType == PhysicsType.Player)
        {
            m_RoleTitle.SetPlayerName(m_RoleAttr.RoleName, m_bIsMainRole);
            m_RoleTitle.SetVIPIcon(m_RoleAttr.IsVIP, m_RoleAttr.VIPLevel);
            if (!string.IsNullOrEmpty(m_RoleAttr.DanceGroup))
            {
                m_RoleTitle.SetDanceGroup(m_RoleAttr.DanceGroup, m_RoleAttr.DanceGroupPos, m_RoleAttr.BadgeId, m_RoleAttr.EffectId);
            }
        }
        else
        {
            m_RoleTitle.SetNpcName(m_RoleAttr.RoleName);
        }
        // The title gets its own layer, distinct from the body's player layer.
        GlobalFunc.SetLayer(m_RoleTitle.gameObject, GameLayer.Player_Title, true);
    }

    public IEnumerator DestroyPlayer()
    {
        // Teardown order: style first, then the cameras and effects, then the body and title; the
        // player object itself is destroyed last.
        RemoveStyle();
        DestroyUIRoleCamera();
        DestroyUIFaceCamera();
        DestroyUIHalfBodyCamera();
        UnloadVIPEnterRoomEffect();
        DettachDefaultEffectForStage();
        DestroyBody();
        if (m_RoleTitle != null)
        {
            Destroy(m_RoleTitle.gameObject);
            m_RoleTitle = null;
        }
        if (s_MainPlayer == this)
        {
            s_MainPlayer = null;
        }
        Destroy(gameObject);
        // Yields once so a caller driving this as a coroutine waits a frame, since Unity carries
        // out Destroy calls at the end of the frame.
        yield return null;
    }

    private void DestroyBody()
    {
        // Effect objects are destroyed first and the effect table cleared.
        foreach (EffectElem effect in m_EffectParts.Values)
        {
            if (effect.EffectMain != null)
            {
                Destroy(effect.EffectMain);
            }
        }
        m_EffectParts.Clear();

        foreach (KeyValuePair<ItemCloth_Type, string> part in m_BodyParts)
        {
            // Each part's model name is released in ModelLoader; the part objects go with the body
            // destroyed below, so m_PartObjects is only cleared.
            ModelLoader.ReleaseModel(part.Value);
        }
        m_BodyParts.Clear();
        m_PartObjects.Clear();

        if (m_RolePivot != null)
        {
            // Only the PlayerPivot component is destroyed, not the object it sits on.
            Destroy(m_RolePivot);
            m_RolePivot = null;
        }
        if (m_RoleBody != null)
        {
            Destroy(m_RoleBody);
            m_RoleBody = null;
        }
        m_RoleBone = null;
        // The skin is a child of the body and goes with it, so only the reference is dropped.
        m_Skin = null;
        m_bBodyCreated = false;
    }

    public void SetBodyScale(float fScale)
    {
        if (m_RoleBody != null)
        {
            // Scale is uniform, and a body built later by CreatePhysics starts at scale one again.
            m_RoleBody.transform.localScale = new Vector3(fScale, fScale, fScale);
        }
    }

    public void SetCurrentLayer(GameLayer layer)
    {
        m_CurrentPlayerLayer = layer;
    }

    /// <summary>
    /// Moves what is on the old layer to the current player layer.
    /// </summary>
    public void RefashPlayerLayerTo(GameLayer srcLayer)
    {
        GlobalFunc.SetLayer(gameObject, m_CurrentPlayerLayer, true, srcLayer);
    }
    #endregion

    #region style
    private void ChangeStyle(PlayerStyleType styleType)
    {
        // The old style is torn down before the field changes, so RemoveStyle still finds and
        // cleans up the previous component.
        RemoveStyle();
        m_CurrentStyle = styleType;

        switch (styleType)
        {
            case PlayerStyleType.World:
                m_RoleStyle = gameObject.AddComponent<PlayerWorldStyle>();
                break;
            case PlayerStyleType.Room:
                m_RoleStyle = gameObject.AddComponent<PlayerRoomStyle>();
                break;
            case PlayerStyleType.Stage:
                m_RoleStyle = gameObject.AddComponent<PlayerStageStyle>();
                break;
            case PlayerStyleType.Guide:
                m_RoleStyle = gameObject.AddComponent<PlayerGuideStyle>();
                break;
            case PlayerStyleType.WeddingOut:
                m_RoleStyle = gameObject.AddComponent<PlayerWeddingOutStyle>();
                break;
            case PlayerStyleType.WeddingIn:
                m_RoleStyle = gameObject.AddComponent<PlayerWeddingInStyle>();
                break;
            case PlayerStyleType.Studio:
                m_RoleStyle = gameObject.AddComponent<PlayerStudioStyle>();
                break;
            case PlayerStyleType.Amusement:
                m_RoleStyle = gameObject.AddComponent<PlayerAmusementStyle>();
                break;
            case PlayerStyleType.Constellation:
                m_RoleStyle = gameObject.AddComponent<PlayerConstellationStyle>();
                break;
            case PlayerStyleType.Encounter:
                m_RoleStyle = gameObject.AddComponent<PlayerEncounterStyle>();
                break;
            // Any type not listed, None included, leaves no style, while m_CurrentStyle still
            // records the requested type.
            default:
                m_RoleStyle = null;
                break;
        }

        if (m_RoleStyle != null)
        {
            // The moving script is added before OnAwake, so the style's awake logic runs with it
            // in place.
            m_RoleStyle.AddMovingScript();
            m_RoleStyle.OnAwake();
        }
    }

    private void RemoveStyle()
    {
        if (m_RoleStyle != null)
        {
            // The walk animation and moving script are removed before the component is destroyed.
            m_RoleStyle.RemoveWalkAnimation();
            m_RoleStyle.BeRemoved();
            m_RoleStyle.RemoveMovingScript();
            Destroy(m_RoleStyle);
            m_RoleStyle = null;
        }
        // MovementMotor is set to null every time, even when no style was present.
        MovementMotor = null;
        m_CurrentStyle = PlayerStyleType.None;
    }
    #endregion

    #region body parts
    /// <summary>
    /// Loads what each part shows now: the NPC's clothes, or the worn (else default) cloth, leaving
    /// out parts that a worn cloth excludes.
    /// </summary>
    private IEnumerator LoadAllBodyParts(bool bTransform)
    {
        // The first pass collects each part's item and every part that any item excludes; the
        // second pass decides what to load, so an exclusion applies whatever order the parts come
        // in.
        Dictionary<ItemCloth_Type, CItemInfo> partInfos = new Dictionary<ItemCloth_Type, CItemInfo>();
        List<ItemCloth_Type> excluded = new List<ItemCloth_Type>();
        for (ItemCloth_Type part = ItemCloth_Type.ItemCloth_Type_Hair; part < ItemCloth_Type.ItemCloth_Type_MAX; part++)
        {
            // With bTransform the part's slot in the transform column is used; otherwise the
            // related equip is used.
            CEquipItem equip = bTransform
                ? m_RoleItem.GetItemByPos(Item_Column.ItemPlayerColumn_ClothTransform, (int)part) as CEquipItem
                : m_RoleItem.GetRelatedEquip(part);
            if (equip != null && equip.ItemInfo != null)
            {
                partInfos[part] = equip.ItemInfo;
                if (equip.ItemInfo.ExcludeItems != null)
                {
                    excluded.AddRange(equip.ItemInfo.ExcludeItems);
                }
            }
        }

        for (ItemCloth_Type part = ItemCloth_Type.ItemCloth_Type_Hair; part < ItemCloth_Type.ItemCloth_Type_MAX; part++)
        {
            string resName = null;
            // NPC clothes take over completely: items and exclusions are ignored, and a part
            // missing from the NPC clothes is removed.
            if (m_NpcCloths != null)
            {
                m_NpcCloths.TryGetValue(part, out resName);
            }
            else if (partInfos.ContainsKey(part) && !excluded.Contains(part))
            {
                // The model file is the item's icon name plus the .clh extension.
                resName = partInfos[part].m_strIcon + ".clh";
            }

            if (string.IsNullOrEmpty(resName))
            {
                // A part with nothing to show is removed, and any model it held is released.
                RemovePart(part);
            }
            else
            {
                // Parts load one after another, each yielding until its model is ready before the
                // next starts.
                IEnumerator itor = LoadPart(part, resName);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }
    }

    private IEnumerator LoadPart(ItemCloth_Type part, string resName)
    {
        string oldName = null;
        // A part already showing the same model is left alone, so a reload skips parts that did
        // not change.
        if (m_BodyParts.TryGetValue(part, out oldName) && oldName == resName)
        {
            yield break;
        }

        IEnumerator itor = ModelLoader.LoadModelAsync(resName);
        while (itor.MoveNext())
        {
            yield return null;
        }

        // The old part is removed only after the new model has loaded, so the old cloth stays
        // visible while the new one loads.
        RemovePart(part);
        m_BodyParts[part] = resName;
        // With no body the name is recorded but no object is made, and DestroyBody still releases
        // the name later.
        if (m_RoleBody != null)
        {
            GameObject modelRes = ModelLoader.GetModel(resName);
            GameObject partObj = (modelRes != null) ? (GameObject)Instantiate(modelRes) : new GameObject();
            partObj.name = part.ToString();
            partObj.transform.parent = m_RoleBody.transform;
            partObj.transform.localPosition = Vector3.zero;
            partObj.transform.localRotation = Quaternion.identity;
            partObj.transform.localScale = Vector3.one;
            // Each part object gets the current player layer when it is made.
            GlobalFunc.SetLayer(partObj, m_CurrentPlayerLayer, true);
            m_PartObjects[part] = partObj;
        }
    }

    private void RemovePart(ItemCloth_Type part)
    {
        GameObject partObj = null;
        // The object and the model name are handled separately, so a part recorded without an
        // object still has its model released.
        if (m_PartObjects.TryGetValue(part, out partObj))
        {
            if (partObj != null)
            {
                Destroy(partObj);
            }
            m_PartObjects.Remove(part);
        }
        string resName = null;
        if (m_BodyParts.TryGetValue(part, out resName))
        {
            ModelLoader.ReleaseModel(resName);
            m_BodyParts.Remove(part);
        }
    }

    /// <summary>
    /// Puts a cloth on one part; the parts it excludes are taken off.
    /// </summary>
    public IEnumerator LoadBodyPartAsync(ushort nItemType, ItemCloth_Type partType, string resName, ItemCloth_Type[] excludeParts, bool bShowLoading = false)
    {
        if (bShowLoading)
        {
            LoadingControl.ShowLoading(true);
        }

        // Excluded parts are removed before the load, so the new cloth and the parts it excludes
        // never show together.
        if (excludeParts != null)
        {
            foreach (ItemCloth_Type excludePart in excludeParts)
            {
                RemovePart(excludePart);
            }
        }

        IEnumerator itor = LoadPart(partType, resName);
        while (itor.MoveNext())
        {
            yield return null;
        }

        // Once the part is in place, the style can change the move animation for the new item
        // type.
        if (m_RoleStyle != null)
        {
            m_RoleStyle.ChangeMoveAnimation(nItemType, partType);
        }

        if (bShowLoading)
        {
            LoadingControl.ShowLoading(false);
        }
    }

    public void ReplaceBodyPartSync(ushort nItemType, ItemCloth_Type partType, string resName, ItemCloth_Type[] excludeParts, bool bShowLoading)
    {
        // Starts the load as a coroutine on this player and returns at once, so the part changes
        // over later frames.
        StartCoroutine(LoadBodyPartAsync(nItemType, partType, resName, excludeParts, bShowLoading));
    }

    /// <summary>
    /// Takes the cloth off a part; with bRevertDefault the part's default cloth comes back.
    /// </summary>
    public IEnumerator UnloadBodyPartAsync(ItemCloth_Type partType, bool bRevertDefault, bool bShowLoading = false)
    {
        RemovePart(partType);
        if (bRevertDefault)
        {
            // The default goes through LoadBodyPartAsync with no exclusions, so the style can also
            // update the move animation.
            CEquipItem defEquip = m_RoleItem.GetDefaultEquip(partType);
            if (defEquip != null && defEquip.ItemInfo != null)
            {
                IEnumerator itor = LoadBodyPartAsync(defEquip.ItemInfo.m_nType, partType, defEquip.ItemInfo.m_strIcon + ".clh", null, bShowLoading);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }
    }

    /// <summary>
    /// The part goes back to what is worn there (else its default, else nothing).
    /// </summary>
    public void RevertBodyPartSync(ItemCloth_Type partType, bool bShowLoading)
    {
        CEquipItem equip = m_RoleItem.GetRelatedEquip(partType);
        if (equip != null && equip.ItemInfo != null)
        {
            // The worn item's exclusions are passed on, so the parts it hides are removed before
            // it loads.
            ReplaceBodyPartSync(equip.ItemInfo.m_nType, partType, equip.ItemInfo.m_strIcon + ".clh", equip.ItemInfo.ExcludeItems, bShowLoading);
        }
        else
        {
            RemovePart(partType);
        }
    }

    /// <summary>
    /// Every part goes back to what is worn now (after fitting), or to the transform look while
    /// the player is transformed.
    /// </summary>
    public IEnumerator RevertBodyAsync(bool bShowLoading)
    {
        if (bShowLoading)
        {
            LoadingControl.ShowLoading(true);
        }

        // A nonzero TransformID selects the transform column; zero means the worn clothes.
        IEnumerator itor = LoadAllBodyParts(m_RoleAttr.TransformID != 0);
        while (itor.MoveNext())
        {
            yield return null;
        }
        if (m_RoleStyle != null)
        {
            m_RoleStyle.ChangeMoveAnimation();
        }

        if (bShowLoading)
        {
            LoadingControl.ShowLoading(false);
        }
    }

    /// <summary>
    /// Back to the worn clothes, leaving any transform look.
    /// </summary>
    public IEnumerator ReverBodyToNormalImageAsync()
    {
        IEnumerator itor = LoadAllBodyParts(false);
        while (itor.MoveNext())
        {
            yield return null;
        }
    }

    /// <summary>
    /// Shows the transform look (change) or the worn clothes.
    /// </summary>
    public void ChangeClothToTransform(bool change)
    {
        // With change true but TransformID 0, the worn clothes are loaded all the same.
        StartCoroutine(LoadAllBodyParts(change && m_RoleAttr.TransformID != 0));
    }

    /// <summary>
    /// The transform look changed: it is shown, or the worn clothes come back when it is 0.
    /// </summary>
    public void OnRefreshTransformID(int nTransformID)
    {
        m_RoleAttr.TransformID = nTransformID;
        // Before the body exists only the id is stored; a later CreatePhysics loads the worn
        // clothes regardless of it.
        if (m_bBodyCreated)
        {
            StartCoroutine(RevertBodyAsync(false));
        }
    }

    /// <summary>
    /// The cloth effect level setting changed: the clothes are put on again with it.
    /// </summary>
    public void ChangeClothEffect()
    {
        if (m_bBodyCreated)
        {
            StartCoroutine(RevertBodyAsync(false));
        }
    }

    public void ChangeSkinByAttr(byte nSkinColor)
    {
        m_RoleAttr.SkinColor = nSkinColor;
        // The skin is rebuilt only when a body exists; otherwise the colour is used by the next
        // CreateSkin.
        if (m_bBodyCreated)
        {
            CreateSkin();
        }
    }
    #endregion

    #region vip
    public void SetRoleAttrVIPInfo(bool bIsVIP, ushort nVIPLevel)
    {
        // Only the data changes here; RefreshVIPIcon and RefreshVIPAnimation show it.
        m_RoleAttr.IsVIP = bIsVIP;
        m_RoleAttr.VIPLevel = nVIPLevel;
    }

    public void RefreshVIPIcon()
    {
        if (m_RoleTitle != null)
        {
            m_RoleTitle.SetVIPIcon(m_RoleAttr.IsVIP, m_RoleAttr.VIPLevel);
        }
    }

    public void RefreshVIPAnimation()
    {
        // Skipped while no style is attached or the body is still being built.
        if (m_RoleStyle != null && m_bBodyCreated)
        {
            m_RoleStyle.RefreshVIPAnimation();
        }
    }
    #endregion

    #region effects
    public void AddEffectPartSync(ushort nGeneID, int nParam1, int nParam2, bool bShowLoading)
    {
        StartCoroutine(LoadEffectPartAsync(nGeneID, nParam1, nParam2, bShowLoading));
    }

    public void RemoveEffectPartSync(ushort nGeneID, bool bShowLoading)
    {
        StartCoroutine(UnloadEffectPartAsync(nGeneID, bShowLoading));
    }

    /// <summary>
    /// A gene's effect on the avatar, kept by gene id; the gene's first parameter is the effect id.
    /// </summary>
    public IEnumerator LoadEffectPartAsync(ushort nGeneID, int nParam1, int nParam2, bool bShowLoading = false)
    {
        // Any effect already kept for the gene is removed first, so one gene never holds two
        // effects.
        IEnumerator itor = UnloadEffectPartAsync(nGeneID, false);
        while (itor.MoveNext())
        {
            yield return null;
        }

        EffectElem effect = new EffectElem();
        effect.GeneID = nGeneID;
        effect.EffectID = nParam1;
        m_EffectParts[nGeneID] = effect;
    }

    public IEnumerator UnloadEffectPartAsync(ushort nGeneID, bool bShowLoading = false)
    {
        EffectElem effect = null;
        if (m_EffectParts.TryGetValue(nGeneID, out effect))
        {
            if (effect.EffectMain != null)
            {
                Destroy(effect.EffectMain);
            }
            m_EffectParts.Remove(nGeneID);
        }
        // Finishes on its first step; as a coroutine it chains the same way as the other loading
        // steps.
        yield break;
    }

    /// <summary>
    /// The effects go back to the player's genes (after fitting).
    /// </summary>
    public IEnumerator RevertEffectAsync(bool bShowLoading)
    {
        // The keys are copied first, because unloading removes entries from the table being
        // walked.
        List<ushort> oldGenes = new List<ushort>(m_EffectParts.Keys);
        foreach (ushort nGeneID in oldGenes)
        {
            IEnumerator itor = UnloadEffectPartAsync(nGeneID, false);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        // The gene values are copied as well, so changes to the gene table during the yields do
        // not break the loop.
        List<GeneData> genes = new List<GeneData>(m_RoleGene.AllGene.Values);
        foreach (GeneData gene in genes)
        {
            IEnumerator itor = LoadEffectPartAsync(gene.nGeneID, gene.nParam1, gene.nParam2, false);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
    }

    /// <summary>
    /// The foot effect dancers wear on stage.
    /// </summary>
    public void AttachDefaultEffectForStage()
    {
        // Any earlier foot effect is removed first; with no body or no effect asset, nothing is
        // attached.
        DettachDefaultEffectForStage();
        GameObject effectRes = EffectLoader.DefaultFootEffect;
        if (effectRes != null && m_RoleBody != null)
        {
            m_StageEffect = (GameObject)Instantiate(effectRes);
            m_StageEffect.transform.parent = m_RoleBody.transform;
            m_StageEffect.transform.localPosition = Vector3.zero;
            GlobalFunc.SetLayer(m_StageEffect, m_CurrentPlayerLayer, true);
        }
    }

    public void DettachDefaultEffectForStage()
    {
        if (m_StageEffect != null)
        {
            Destroy(m_StageEffect);
        }
        m_StageEffect = null;
    }

    public void LoadVIPEnterRoomEffect()
    {
        StartCoroutine(LoadVIPEnterRoomEffectAsync());
    }

    /// <summary>
    /// A VIP enters a room with the effect of its VIP level.
    /// </summary>
    public IEnumerator LoadVIPEnterRoomEffectAsync()
    {
        // The previous effect is dropped and its name released before the VIP check, so a player
        // who is not VIP ends up with no effect.
        UnloadVIPEnterRoomEffect();
        if (!m_RoleAttr.IsVIP)
        {
            yield break;
        }

        CVIPPrivilegeInfo vipInfo = VIPData.Instance.GetVIPPrivilegeInfoByLevel(m_RoleAttr.VIPLevel);
        // A level with no privilege entry, or with an empty effect name, shows nothing.
        if (vipInfo == null || string.IsNullOrEmpty(vipInfo.m_strEnterRoomViewEffe))
        {
            yield break;
        }

        // The name is stored before loading, so UnloadVIPEnterRoomEffect releases it even if no
        // instance is ever made.
        m_VIPEnterRoomEffectName = vipInfo.m_strEnterRoomViewEffe;
        IEnumerator itor = EffectLoader.LoadEffectAsync(m_VIPEnterRoomEffectName);
        while (itor.MoveNext())
        {
            yield return null;
        }

        GameObject effectRes = EffectLoader.GetEffectSource(m_VIPEnterRoomEffectName);
        if (effectRes != null)
        {
            m_VIPEnterRoomEffect = (GameObject)Instantiate(effectRes);
            // Parented to the player root, not the body, so a body rebuild keeps it.
            m_VIPEnterRoomEffect.transform.parent = transform;
            m_VIPEnterRoomEffect.transform.localPosition = Vector3.zero;
        }
    }

    public void UnloadVIPEnterRoomEffect()
    {
        if (m_VIPEnterRoomEffect != null)
        {
            Destroy(m_VIPEnterRoomEffect);
        }
        m_VIPEnterRoomEffect = null;
        // The name is released only once, because it is cleared right after release.
        if (!string.IsNullOrEmpty(m_VIPEnterRoomEffectName))
        {
            EffectLoader.ReleaseEffect(m_VIPEnterRoomEffectName);
            m_VIPEnterRoomEffectName = string.Empty;
        }
    }
    #endregion

    #region ui cameras
    /// <summary>
    /// A camera that shows the whole player inside the screen box between the two corners (world
    /// points of the given UI camera).
    /// </summary>
    public void CreateUIRoleCamera(Vector3 topLeft, Vector3 bottomRight, Camera uiCamera)
    {
        DestroyUIRoleCamera();
        // Placed at offset (0, 1, 3.5) from the player and aimed at a point 1 unit above the
        // player's origin.
        m_UIRoleCamera = CreateUICamera("UIRoleCamera", topLeft, bottomRight, uiCamera, new Vector3(0f, 1f, 3.5f), 1f);
    }

    public void DestroyUIRoleCamera()
    {
        DestroyUICamera(ref m_UIRoleCamera);
    }

    public void CreateUIFaceCamera(Vector3 topLeft, Vector3 bottomRight, Camera uiCamera)
    {
        DestroyUIFaceCamera();
        // Placed 1 unit in front at height 1.6 and aimed at height 1.6, so it looks level.
        m_UIFaceCamera = CreateUICamera("UIFaceCamera", topLeft, bottomRight, uiCamera, new Vector3(0f, 1.6f, 1f), 1.6f);
    }

    public void UpdateUIFaceCamera(Vector3 topLeft, Vector3 bottomRight, Camera uiCamera)
    {
        if (m_UIFaceCamera != null)
        {
            // Only the screen rectangle moves; position and aim stay as they were made.
            m_UIFaceCamera.rect = GetViewRect(topLeft, bottomRight, uiCamera);
        }
    }

    public void DestroyUIFaceCamera()
    {
        DestroyUICamera(ref m_UIFaceCamera);
    }

    public void CreateUIHalfBodyCamera(Vector3 topLeft, Vector3 bottomRight, Camera uiCamera)
    {
        DestroyUIHalfBodyCamera();
        // Placed 2 units in front at height 1.3 and aimed at height 1.3.
        m_UIHalfBodyCamera = CreateUICamera("UIHalfBodyCamera", topLeft, bottomRight, uiCamera, new Vector3(0f, 1.3f, 2f), 1.3f);
    }

    public void DestroyUIHalfBodyCamera()
    {
        DestroyUICamera(ref m_UIHalfBodyCamera);
    }

    private Camera CreateUICamera(string cameraName, Vector3 topLeft, Vector3 bottomRight, Camera uiCamera, Vector3 offset, float lookHeight)
    {
        GameObject cameraObj = new GameObject(cameraName);
        cameraObj.transform.parent = transform;
        cameraObj.transform.localPosition = offset;
        // LookAt runs after the local offset is set, so the aim uses the camera's final world
        // position.
        cameraObj.transform.LookAt(transform.position + new Vector3(0f, lookHeight, 0f));
        Camera camera = cameraObj.AddComponent<Camera>();
        // Clears only depth, so it draws over what the UI camera drew; a depth one above the UI
        // camera makes it render after it.
        camera.clearFlags = CameraClearFlags.Depth;
        // The mask holds only the current player layer; layer 9, for example, gives mask 512. A
        // later layer change does not update it.
        camera.cullingMask = 1 << (int)m_CurrentPlayerLayer;
        camera.depth = (uiCamera != null) ? uiCamera.depth + 1 : 1;
        camera.rect = GetViewRect(topLeft, bottomRight, uiCamera);
        return camera;
    }

    private Rect GetViewRect(Vector3 topLeft, Vector3 bottomRight, Camera uiCamera)
    {
        if (uiCamera == null)
        {
            // Without a UI camera the camera covers the whole screen.
            return new Rect(0f, 0f, 1f, 1f);
        }
        Vector3 tl = uiCamera.WorldToViewportPoint(topLeft);
        Vector3 br = uiCamera.WorldToViewportPoint(bottomRight);
        // x comes from the left corner and y from the bottom corner; width is right minus left and
        // height is top minus bottom. For example, corners at viewport (0.2, 0.8) and (0.6, 0.3)
        // give x 0.2, y 0.3, width 0.4 and height 0.5.
        return new Rect(tl.x, br.y, br.x - tl.x, tl.y - br.y);
    }

    private void DestroyUICamera(ref Camera camera)
    {
        if (camera != null)
        {
            Destroy(camera.gameObject);
        }
        // The field is cleared through ref, so the caller's reference becomes null even when the
        // camera was already gone.
        camera = null;
    }
    #endregion
}

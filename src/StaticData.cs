/// <summary>
/// The static data tables, filled by the loaders at start-up (MainGame.LoadStaticData) and by the
/// server's data messages.
/// </summary>
public class StaticData
{
    /// <summary>
    /// Static initializers build each manager empty, in the order written, the first time
    /// StaticData is touched. Every part of the game shares these single instances for the whole
    /// run, and nothing here replaces them.
    /// </summary>
    public static SystemManager SysMgr = new SystemManager();
    public static CItemInfoManager ItemDataMgr = new CItemInfoManager();
    public static CMusicInfoManager MusicDataMgr = new CMusicInfoManager();
    public static CModelInfoManager ModelDataMgr = new CModelInfoManager();
    public static CSceneInfoManager SceneDataMgr = new CSceneInfoManager();
    public static CAchieveInfoManager AchieveInfoMgr = new CAchieveInfoManager();
    public static CEffectInfoMgr EffectInfoMgr = new CEffectInfoMgr();
    public static ExpDataInfoMgr ExpInfoMgr = new ExpDataInfoMgr();
    public static CChatMotionMgr ChatMotionMgr = new CChatMotionMgr();
    public static WeddingRoomDataInfoMgr WeddingRoomMgr = new WeddingRoomDataInfoMgr();
    public static CoupleIntimacyDataInfoMgr CoupleIntiMgr = new CoupleIntimacyDataInfoMgr();
    public static CStudioInfoManager StudioInfoMgr = new CStudioInfoManager();
    public static AmusementDataInfoMgr AmusementMgr = new AmusementDataInfoMgr();
    public static LanternDataInfoMgr LanternMgr = new LanternDataInfoMgr();
    /// <summary>
    /// Two quest managers live side by side here: CQuestMan, and the QuestMan from the QuestEditor
    /// namespace. Each is built and filled on its own.
    /// </summary>
    public static CQuestMan QuestMgr = new CQuestMan();
    public static QuestEditor.LogicScripts.CalvatiaWorld.QuestMan QuestNewMgr = new QuestEditor.LogicScripts.CalvatiaWorld.QuestMan();
}

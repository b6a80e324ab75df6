/*
 * Lives for the whole run as a singleton set in Awake and kept across scene loads, and drives
 * client start-up loading as coroutines. LoadClientResource runs four stages in a fixed order:
 * shaders and UI, static data tables, main window and main scene, then skins, effects, bones, chat
 * motion atlases and world animation. Each stage has a pair of flags: the "Init" flag marks that
 * the stage was started, and the "Initing" flag stays true until it ends. A second caller
 * therefore waits for the first run instead of loading twice. On quit it destroys player data and
 * UI and releases the loaded assets.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class MainGame : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; until then every loader stage yields nothing.
    /// </summary>
    private static MainGame s_MainGame = null;
    public static MainGame maingame{
        get {return s_MainGame;}
    }

    private static NewPlayer s_NpcPlayer = null;
    public static NewPlayer NpcPlayer{
        get {return s_NpcPlayer;}
        set {s_NpcPlayer = value;}
    }

	private int m_nVSyncCount;
	/// <summary>
	/// Write-only. It stores the requested count, or 0 when PlayerSetting.UseVSync is off, so a
	/// request of 1 is stored as 0 with vsync disabled.
	/// </summary>
	public int VSyncCount
	{
		set 
		{
			int iValue = PlayerSetting.UseVSync?value:0;
			if (m_nVSyncCount != iValue)
			{
				m_nVSyncCount = iValue;
			}
		}
	}
	
    private ShowFrame m_DebugFrame = null;
    public ShowFrame DebugFrame{
        get {return m_DebugFrame;}
    }
	
    /// <summary>
    /// Despite the s_ prefix these are instance fields, reached by the static loaders through
    /// s_MainGame.
    /// </summary>
    private bool s_IsInitUIRes = false;
    private bool s_IsInitRemainRes = false;
    private bool s_IsInitCommUIRes = false;
    private bool s_IsInitRequiredRes = false;
    private bool s_IsInitingUIRes = false;
    private bool s_IsInitingRemainRes = false;
    private bool s_IsInitingCommUIRes = false;
    private bool s_IsInitingRequiredRes = false;
    private bool s_IsAppPause = false;
    /// <summary>
    /// True only once the static data stage has both started and finished.
    /// </summary>
    public bool AlreadyInitRequiredRes
    {
        get {return s_IsInitRequiredRes && (!s_IsInitingRequiredRes);}
    }

    public bool ApplicationPause
    {
        get {return s_IsAppPause;}
        set {s_IsAppPause = value;}
    }

    public bool IsInitRemainRes
    {
        get {return s_IsInitRemainRes;}
    }
    
    /// <summary>
    /// The frame display is added only when SystemSetting asks for it. DontDestroyOnLoad keeps this
    /// object, and so the static reference, valid across scene changes.
    /// </summary>
    void Awake()
    {
		if (SystemSetting.IsShowFrame())
		{
			m_DebugFrame = gameObject.AddComponent<ShowFrame>();
		}

		s_MainGame = this;
        DontDestroyOnLoad(gameObject);
        gameObject.AddComponent<MobclickAgent>();
		VSyncCount = GlobalValue.s_IdleVSync;
    }
    
    /// <summary>
    /// Each nested iterator is stepped by hand, one MoveNext per frame, and whatever it yields is
    /// dropped. The stages therefore run strictly one after another.
    /// </summary>
    public static IEnumerator LoadClientResource()
    {
        IEnumerator itor = LoadUIResource();
        while(itor.MoveNext()){yield return null;}
		
        itor = LoadRequiredResource();
        while(itor.MoveNext()){yield return null;}

        itor = LoadCommonUI();
        while(itor.MoveNext()){yield return null;}
        
        itor = LoadRemainResource();
        while(itor.MoveNext()){yield return null;}
    }
    
    /// <summary>
    /// The first call marks the stage as started before its first yield. A call made while it runs
    /// takes the else branch and waits each frame until s_IsInitingUIRes returns to false. Once
    /// started, a stage is never run again.
    /// </summary>
    public static IEnumerator LoadUIResource()
    {
        if(s_MainGame != null)
        {
            if(!s_MainGame.s_IsInitUIRes)
            {
                s_MainGame.s_IsInitUIRes = true;
                s_MainGame.s_IsInitingUIRes = true;
                //load all shader
                IEnumerator itor = ShaderLoader.LoadAllShader();
                while(itor.MoveNext()){yield return null;}
                
                //load ui
                itor = UIWndLoader.PrepareUI();
                while(itor.MoveNext()){yield return null;}
                
                s_MainGame.s_IsInitingUIRes = false;
            }
            else
            {
                while(s_MainGame.s_IsInitingUIRes)
                {
                    yield return null;
                }
            }
        }
    }
    
    /// <summary>
    /// Uses the same guard as LoadUIResource around LoadStaticData, and AlreadyInitRequiredRes
    /// reads these two flags.
    /// </summary>
    public static IEnumerator LoadRequiredResource()
    {						
        if(s_MainGame != null)
        {
            if(!s_MainGame.s_IsInitRequiredRes)
            {
                s_MainGame.s_IsInitingRequiredRes = true;
                s_MainGame.s_IsInitRequiredRes = true;

                IEnumerator itor = s_MainGame.LoadStaticData();
                while(itor.MoveNext()){yield return null;}
                
                s_MainGame.s_IsInitingRequiredRes = false;
            }
            else
            {
                while(s_MainGame.s_IsInitingRequiredRes)
                {
                    yield return null;
                }
            }
        }
    }
    
    public static IEnumerator LoadCommonUI()
    {
        if(s_MainGame != null)
        {
            if(!s_MainGame.s_IsInitCommUIRes)
            {
                s_MainGame.s_IsInitingCommUIRes = true;
                s_MainGame.s_IsInitCommUIRes = true;
                
                IEnumerator itor = UIWndLoader.LoadMainWndAsync();
                while(itor.MoveNext()){yield return null;}
                
                itor = SceneLoader.LoadMainScene();
                while(itor.MoveNext()){yield return null;}
                
                s_MainGame.s_IsInitingCommUIRes = false;
            }
            else
            {
                while(s_MainGame.s_IsInitingCommUIRes)
                {
                    yield return null;
                }
            }
        }
    }
    
    /// <summary>
    /// Private, so it is reached only through LoadClientResource, which runs it last. Chat motion
    /// atlases are read from StaticData.ChatMotionMgr at that point.
    /// </summary>
    private static IEnumerator LoadRemainResource()
    {				
        if(s_MainGame != null)
        {
            if(!s_MainGame.s_IsInitRemainRes)
            {
                s_MainGame.s_IsInitingRemainRes = true;
                s_MainGame.s_IsInitRemainRes = true;
                
                //load skinn
                IEnumerator itor = SkinnLoader.LoaddefaultSkins();
                while(itor.MoveNext()){yield return null;}
                
                //default effect
                itor = EffectLoader.LoadDefaultEffectAsysnc();
                while(itor.MoveNext()){yield return null;}
                
                //load player bone
                itor = BoneLoader.LoadPlayerBone();
                while(itor.MoveNext()){yield return null;}
                
                //motion
                itor = UIAtlasLoader.PrepareMotionAtlas(StaticData.ChatMotionMgr.GetMotionAtlases());
                while(itor.MoveNext()){yield return null;}
                                
                itor = AnimationLoader.LoadWorldSceneAnimation();
                while(itor.MoveNext()){yield return null;}
                
                s_MainGame.s_IsInitingRemainRes = false;
            }
            else
            {
                while(s_MainGame.s_IsInitingRemainRes)
                {
                    yield return null;
                }
            }
        }
    }
    
    /// <summary>
    /// Loads the tables one after another. System tips, the chat deny list and loading tips are
    /// loaded by plain calls that do not yield, and the rest through loader iterators stepped once
    /// per frame.
    /// </summary>
    private IEnumerator LoadStaticData()
    {
        //Load StaticData		
        SystemTipsMgr.LoadSysTip(GlobalValue.s_StaDataDir, GlobalValue.s_InStaDataDir, GlobalValue.s_SDSystemTip);
                
        IEnumerator itor = new CItemInfoDataLoader().Load(GlobalValue.s_SDItemInfo);
        while(itor.MoveNext()){yield return null;}
        
        itor = new CMusicDataLoader().Load(GlobalValue.s_SDMusicInfo);
        while(itor.MoveNext()){yield return null;}
        
        itor = new CAchieveInfoLoader().Load(GlobalValue.s_SDAchieveInfo);
        while(itor.MoveNext()){yield return null;}
        
        itor = new CEffectInfoLoader().Load(GlobalValue.s_SDEffectInfo);
        while(itor.MoveNext()){yield return null;}
        
        itor = new ExpDataLoader().Load(GlobalValue.s_SDLevExpInfo);
        while(itor.MoveNext()){yield return null;}
        
		itor = new ChatMotionLoader().Load(GlobalValue.s_SDChatMotion);
		while(itor.MoveNext()){yield return null;}
		
        itor = new WeddingRoomDataLoader().Load(GlobalValue.s_SDWeddingRoomInfo);
        while(itor.MoveNext()){yield return null;}

        itor = new CoupleIntimacyDataLoader().Load(GlobalValue.s_SDCoupleIntimacyInfo);
        while(itor.MoveNext()){yield return null;}
        
        itor = new StudioDataLoader().Load(GlobalValue.s_SDStudioInfo);
        while(itor.MoveNext()){yield return null;}
        
        itor = new AmusementDataLoader().Load(GlobalValue.s_SDAmusementInfo);
        while(itor.MoveNext()){yield return null;}
        
        itor = new LanternDataLoader().Load(GlobalValue.s_SDLanternInfo);
        while(itor.MoveNext()){yield return null;}
		
		CChatDenyMgr.LoadChatDeny(GlobalValue.s_StaDataDir, GlobalValue.s_InStaDataDir, GlobalValue.s_SDChatDeny);
        LoadingTipsMgr.LoadTip(GlobalValue.s_StaDataDir, GlobalValue.s_InStaDataDir, GlobalValue.s_SDLoadingTip);
    }

	//应用程序退出时销毁资源
	void OnApplicationQuit()
	{
		// Runs on application quit. It destroys the guide NPC and the main player's data first,
		// then all UI, then the skin, bone, model, shader, atlas and animation caches.
		MainLogic.DestroyGuideNpc();
		//MainLogic
		MainLogic.DestroyMainPlayer();
        MainLogic.DestroyMainPlayerData();
        MainLogic.DestroyExtraData();
        
		//Release
		UIMgr.DestoryAllUI();
		
		SkinnLoader.releasedefaultSkins();
		
		BoneLoader.RelaesePlayerBone();
		
		ModelLoader.ReleaseAllModel();
		
		ShaderLoader.ReleaseAllShader();
		
		UIAtlasLoader.ReleaseAllAtlas();
		
		AnimationLoader.ClearDanceAnimation();
		AnimationLoader.ClearGuideSceneAnimation();
		AnimationLoader.ClearRoomSceneAnimation();
		AnimationLoader.ClearWeddingOutSceneAnimation();
		AnimationLoader.ClearStageSceneAnimation();
		AnimationLoader.ClearWorldSceneAnimation();
		AnimationLoader.ClearStudioGroupAnimation();
		AnimationLoader.ClearStudioSingleAnimation();
		
		// The release of the JNI global reference is wrapped so that an exception is logged rather
		// than thrown out of the quit handler.
		try{
	        AndroidJNI.DeleteGlobalRef(GlobalValue.s_DBitmapClazz);
	    }catch(Exception e){
	        Debug.LogException(e);
	    }
	}
	
	/// <summary>
	/// The string argument is ignored; the call only flags the shared UI font to clear its dynamic
	/// texture.
	/// </summary>
	void OnClearFontTexture(string s)
	{
		GlobalValue.s_UIFont.NeedClearDynamic = true;
	}
}

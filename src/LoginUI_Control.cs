/*
 * Runs the login splash: it loads a poster texture, then the required game resources, and only
 * then enables the tap area. Presses on the collider step through third-party login. The first
 * press starts MainLogic.PrepareLogin, later presses ask for the third-party login screen, and
 * after "Third_LoginSuc" a press broadcasts "Third_LoginGame". The messenger listeners added in
 * Start are removed in OnDestroy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class LoginUI_Control : MonoBehaviour 
{
	[SerializeField]
	private UITexture					m_Poster;
    [SerializeField]
    private GameObject                  m_ClickTips;
    [SerializeField]
	private BoxCollider					m_Collider;
    [SerializeField]
    private UILabel                     m_GameTipsTitle;
    [SerializeField]
    private UILabel                     m_GameTipsContent;
    [SerializeField]
    private GameObject                  m_HelpButton;
    [SerializeField]
    private Camera m_LoginCamera;

	#region 声明
    private bool                        m_ThirdLoginSuc = false;
	private string						m_strPoster = "splash";
    #endregion
	
	#region 接口方法
	// Use this for initialization
	void Awake () 
    {

	}

    private bool m_FirstShowThird = true;

	// Use this for initialization
	void Start ()
    {
        if (GlobalValue.s_Platform == Platform_Type.Internal)
            m_LoginCamera.depth = 99;
        else
            m_LoginCamera.depth = 80;

        m_GameTipsTitle.font = GlobalValue.s_UIFont;
        m_GameTipsContent.font = GlobalValue.s_UIFont;

		Messenger<bool>.AddListener ("Game_LoadResEnd", OnShowLoginBtn);
        Messenger.AddListener("Third_LoginSuc", OnLoginEnd);
        StartCoroutine(StartReady());
	}

    void OnLoginEnd()
    {
        m_ThirdLoginSuc = true;
        OnShowLoginBtn(false);
    }

    void OnShowLoginBtn(bool show)
    {
        // Disabling the collider stops presses from reaching OnPress, so this toggles whether taps
        // are accepted as well as the hint.
        m_Collider.enabled = show;

        m_ClickTips.SetActive(show);
    }

    void OnHelpClickEvent()
    {
        // Calls a Java method on the current Android activity; the using blocks dispose both JNI
        // references.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject innerActivity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                innerActivity.Call("getShowChooseOptions");
            }
        }
    }

    IEnumerator StartReady()
    {
        OnShowLoginBtn(false);
        // Nested coroutines are driven by hand with MoveNext, yielding one frame per inner step.
        // Whatever the inner routine yields is discarded, so nothing here waits on it.
        IEnumerator iter = PreparePoster();
        while (iter.MoveNext())
        {
            yield return null;
        }

        iter = MainGame.LoadRequiredResource();
        while (iter.MoveNext())
        {
            yield return null;
        }

        OnShowLoginBtn(true);
    }

    IEnumerator PreparePoster()
    {
        m_Poster.gameObject.SetActive(false);

        m_GameTipsTitle.gameObject.SetActive(false);
        m_GameTipsContent.gameObject.SetActive(false);

        string texPath = GlobalValue.s_UITextureWWWDir + m_strPoster + ".uit";
        string assetPath = GlobalValue.s_UITextureDir + m_strPoster + ".uit";
        // When the poster file is not in the asset directory, it is loaded from the in-package
        // directory instead.
        if (!File.Exists(assetPath))
        {
            texPath = GlobalValue.s_InUITextureWWWDir + m_strPoster + ".uit";
        }

        WWW www = new WWW(texPath);
        while (www != null && !www.isDone)
        {
            yield return null;
        }

        if (www != null)
        {
            if (www.error == null)
            {
                AssetBundle bundle = www.assetBundle;

                Texture tex = bundle.mainAsset as Texture;
                if (tex != null)
                {
                    m_Poster.mainTexture = tex;
                }

                // Unload(false) frees the bundle but keeps the texture already assigned to the
                // poster.
                bundle.Unload(false);
                bundle = null;

                www = null;

                
            }
            else
            {
                Debug.LogError("asset load error: " + texPath + " -- " + www.error);
            }
        }

        // The poster and tips are shown even if loading failed, just without a new texture.
        m_Poster.gameObject.SetActive(true);
        m_GameTipsTitle.gameObject.SetActive(true);
        m_GameTipsContent.gameObject.SetActive(true);
    }

    private void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            if (m_ThirdLoginSuc == false)
            {
                // Only the first press starts the login preparation. After that, m_FirstShowThird
                // routes later presses to the third-party login broadcast.
                if (m_FirstShowThird)
                {
                    if (GlobalValue.s_Platform == Platform_Type.Internal)
                    {
                        OnShowLoginBtn(false);
                    }

                    StartCoroutine(LoginUI());

                    m_FirstShowThird = false;
                }
                else
                {
                    Messenger.Broadcast("Show_ThirdLogin");
                }
            }
            else
            {
                Messenger.Broadcast("Third_LoginGame");
                OnShowLoginBtn(false);
            }
        }
    }

    IEnumerator LoginUI()
    {
        // The collider stays off while login is being prepared, so repeated presses cannot start
        // it twice.
        m_Collider.enabled = false;
        IEnumerator iter = MainLogic.PrepareLogin();
        while (iter.MoveNext())
        {
            yield return null;
        }

        m_Collider.enabled = true;

        // On Internal, the login screen is destroyed once preparation ends, which runs OnDestroy
        // and unregisters the listeners.
        if (GlobalValue.s_Platform == Platform_Type.Internal)
        {
            Destroy(this.gameObject);
        }
    }

    void OnDestroy()
	{
		if (m_Poster != null)
		{
			m_Poster.mainTexture = null;
		}

		Messenger<bool>.RemoveListener ("Game_LoadResEnd", OnShowLoginBtn);
        Messenger.RemoveListener("Third_LoginSuc", OnLoginEnd);

	}
    #endregion
}

/*
 * Drives a single persistent confirmation dialog with two layouts: a one-button box and a
 * two-button box. The static ShowYesBox and ShowYesNoBox calls reach the instance saved in Awake
 * and store the caller's callbacks in the shared fields; they do nothing when no instance exists.
 * Each click handler invokes its matching callback, then clears all three callbacks and hides the
 * dialog.
 */
using UnityEngine;

public class GameExitControl : MonoBehaviour
{
    [SerializeField]
    private GameObject 					m_YesBtns;
    [SerializeField]
    private GameObject 					m_YesNoBtns;
    [SerializeField]
    private UILabel 					m_TipsLabel;

	[SerializeField]
	private GameObject					m_HideObject;

    void Awake()
    {
        m_Instance = this;
        DontDestroyOnLoad (gameObject);
    }

    void Start()
    {
        GlobalFunc.SetFont(gameObject);

        m_HideObject.SetActive (false);
    }

    void OnDestroy()
    {
        m_Instance = null;
    }

    private static GameExitControl m_Instance = null;

    #region 接口方法
    public delegate void GameExitCB();
    public GameExitCB 					m_YesCB;
    public GameExitCB 					m_NoCB;
    public GameExitCB 					m_CancelCB;
    /// <summary>
    /// 显示 提示框
    /// </summary>
    public static void ShowYesNoBox(string strTip, GameExitCB yesCallback, GameExitCB noCallback = null)
    {
        if (m_Instance != null)
        {
            // Clears any callbacks left from a box that is still open, so a new box never fires an
            // old box's actions.
            m_Instance.HandleTipsCB();
			
			m_Instance.m_HideObject.SetActive(true);
            m_Instance.m_YesNoBtns.SetActive(true);
            m_Instance.m_YesBtns.SetActive(false);

            m_Instance.m_TipsLabel.text = strTip;
            m_Instance.m_YesCB = yesCallback;
            m_Instance.m_NoCB = noCallback;
        }
    }
    /// <summary>
    /// 显示 提示框
    /// </summary>
    public static void ShowYesBox(string strTip, GameExitCB yesCallback)
    {
        if (m_Instance != null)
        {
            m_Instance.HandleTipsCB();
			
			m_Instance.m_HideObject.SetActive(true);
            m_Instance.m_YesBtns.SetActive(true);
            m_Instance.m_YesNoBtns.SetActive(false);

            m_Instance.m_TipsLabel.text = strTip;
            m_Instance.m_YesCB = yesCallback;
            // The cancel path reuses the yes callback, so dismissing a one-button box acts the
            // same as confirming it.
            m_Instance.m_CancelCB = yesCallback;
        }
    }
    #endregion

    /// <summary>
    /// These handlers are not called within this class. Each one runs its callback before
    /// HandleTipsCB wipes the fields.
    /// </summary>
    private void OnCancelClickEvent()
    {
        if (m_CancelCB != null)
        {
            m_CancelCB ();
        }

        HandleTipsCB ();
		
		m_HideObject.SetActive(false);
    }

    private void OnYesClickEvent()
    {
        if (m_YesCB != null)
        {
            m_YesCB ();
        }

        HandleTipsCB ();
		
		m_HideObject.SetActive(false);
    }

    private void OnSureClickEvent()
    {
        if (m_YesCB != null)
        {
            m_YesCB ();
        }

        HandleTipsCB ();
		
		m_HideObject.SetActive(false);
    }

    private void OnNoClickEvent()
    {
        if (m_NoCB != null)
        {
            m_NoCB ();
        }

        HandleTipsCB ();
		
		m_HideObject.SetActive(false);
    }

    private void HandleTipsCB()
    {
        m_YesCB 			= null;
        m_NoCB 				= null;
        m_CancelCB 			= null;
    }
}

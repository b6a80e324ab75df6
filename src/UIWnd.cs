using UnityEngine;

/// <summary>
/// Base of every window that UIMgr opens by its UIFlag. UIMgr activates the window and then calls
/// OnShowWnd; the base OnShowWnd marks the window ready, and windows that fill themselves over
/// several frames skip it and set ReadyShow when done. OnHideWnd runs before the window is
/// deactivated, OnDestroyWnd before UIMgr destroys it.
/// </summary>
public class UIWnd : NetMonoBehaviour
{
	private UIFlag m_UIID = UIFlag.None;
	protected bool m_bReadyShow = true;

	public UIFlag UIID
	{
		get { return m_UIID; }
		set { m_UIID = value; }
	}

	public bool ReadyShow
	{
		get { return m_bReadyShow; }
		set { m_bReadyShow = value; }
	}

	void Awake()
	{
		OnAwake();
	}

	void OnDestroy()
	{
		OnDestroyEx();
	}

	public virtual void OnAwake()
	{
	}

	public virtual void OnShowWnd(WndData wndData)
	{
		m_bReadyShow = true;
	}

	public virtual void OnHideWnd()
	{
	}

	public virtual void OnDestroyWnd()
	{
	}

	public virtual void OnDestroyEx()
	{
	}
}

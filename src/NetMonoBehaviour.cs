using System;
using UnityEngine;

/// <summary>
/// A MonoBehaviour that receives server messages through its own NetObserver, and whose
/// subclasses hook enabling and disabling through OnEnableEx and OnDisableEx.
/// </summary>
public class NetMonoBehaviour : MonoBehaviour
{
	[NonSerialized]
	private NetObserver m_NetObserver;

	protected NetObserver NetObserver
	{
		get
		{
			if (m_NetObserver == null)
			{
				m_NetObserver = new NetObserver(this);
			}
			return m_NetObserver;
		}
	}

	void OnEnable()
	{
		OnEnableEx();
	}

	void OnDisable()
	{
		OnDisableEx();
	}

	public virtual void OnEnableEx()
	{
	}

	public virtual void OnDisableEx()
	{
	}
}

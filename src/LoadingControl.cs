/*
 * Reference-counts requests for a persistent loading overlay. The object stays active while at
 * least one ShowLoading(true) has no matching hide, and HideViolently drops every request at once.
 */
using UnityEngine;

public class LoadingControl : MonoBehaviour 
{
	void Awake()
	{
		s_LoadingControl = this;
		DontDestroyOnLoad (gameObject);
		gameObject.SetActive (false);
	}

	void OnDestroy()
	{
		s_LoadingControl = null;
	}

	private static LoadingControl 				s_LoadingControl = null;

	public static void ShowLoading(bool show)
	{
		if (s_LoadingControl != null) 
		{
			if (show)
				s_LoadingControl.ShowOne ();
			else
				s_LoadingControl.HideOne ();
		}
	}

	public static void HideViolently()
	{
		if (s_LoadingControl != null)
			s_LoadingControl.HideAll ();
	}

	private int 								m_nInUsing = 0;
	/// <summary>
	/// 添加一个使用之计数
	/// </summary>
	void ShowOne()
	{
		if (m_nInUsing > 0) 
		{
			m_nInUsing++;
		} 
		else 
		{
			gameObject.SetActive (true);
			m_nInUsing = 1;
		}
	}

	/// <summary>
	/// 消除一个使用之计数
	/// </summary>
	void HideOne()
	{
		// Extra hides never push the count below zero. For example, show, show, hide leaves a
		// count of 1 and the overlay stays visible; a second hide reaches 0 and deactivates it.
		if (m_nInUsing > 0) 
		{
			m_nInUsing--;
		}

		if (m_nInUsing <= 0) 
		{
			gameObject.SetActive (false);
		}
	}

	void HideAll()
	{
		m_nInUsing = 0;
		gameObject.SetActive (false);
	}
}

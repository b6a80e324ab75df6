/*
 * Runs the dialog where the player gives three resource items to the group. InitContribute loads
 * the item icons, reads how many of each item the player holds, and fills each input with that
 * full amount. The inputs are checked again whenever one loses focus: each amount is clamped to
 * what is held, and the contribute button is enabled only when some amount is above zero. The
 * button sends the three amounts through the main control and hides the dialog.
 */
using System.Collections.Generic;
using UnityEngine;

public class MyDanceGroupUI_Contribute : MonoBehaviour
{
	[SerializeField]
	private MyDanceGroupUI_Control m_Control = null;
	[SerializeField]
	private UILabel m_MaxResA = null;
	[SerializeField]
	private UILabel m_MaxResB = null;
	[SerializeField]
	private UILabel m_MaxResC = null;
	[SerializeField]
	private UIInput m_ConResA = null;
	[SerializeField]
	private UIInput m_ConResB = null;
	[SerializeField]
	private UIInput m_ConResC = null;
	[SerializeField]
	private UIImageButton m_ContributeBtn = null;
	[SerializeField]
	private GlobUI_GoodsItem m_ResAIcon = null;
	[SerializeField]
	private GlobUI_GoodsItem m_ResBIcon = null;
	[SerializeField]
	private GlobUI_GoodsItem m_ResCIcon = null;
	[SerializeField]
	private UILabel m_ExtraA = null;
	[SerializeField]
	private UILabel m_ExtraB = null;
	[SerializeField]
	private UILabel m_ExtraC = null;
	
	/// <summary>
	/// Amounts to contribute, as last parsed by CheckContributeBtn, and the held counts that cap
	/// them.
	/// </summary>
	private uint m_resA = 0;
	private uint m_resB = 0;
	private uint m_resC = 0;
	private uint m_totalResA = 0;
	private uint m_totalResB = 0;
	private uint m_totalResC = 0;
	
	/// <summary>
	/// Set when an input gains focus; Update clears the flag and revalidates once that input is no
	/// longer selected.
	/// </summary>
	private bool m_HasInputA = false;
	private bool m_HasInputB = false;
	private bool m_HasInputC = false;
	
	public void InitContribute()
	{
		// The icons load over several frames, while the counts and inputs below are set at once.
		base.StartCoroutine(SetResIcon());
		
		m_totalResA = NewPlayer.MainPlayer.RoleItem.GetItemTotalCount(31012);
		m_totalResB = NewPlayer.MainPlayer.RoleItem.GetItemTotalCount(31013);
		m_totalResC = NewPlayer.MainPlayer.RoleItem.GetItemTotalCount(31014);

		m_MaxResA.text = "/" + m_totalResA.ToString();
		// Each input starts at the full held amount, so the button starts enabled whenever any
		// item is held.
		m_ConResA.text = m_totalResA.ToString();
		
		m_MaxResB.text = "/" + m_totalResB.ToString();
		m_ConResB.text = m_totalResB.ToString();
		
		m_MaxResC.text = "/" + m_totalResC.ToString();
		m_ConResC.text = m_totalResC.ToString();
		
		m_ContributeBtn.isEnabled = CheckContributeBtn();
	}
	
	/// <summary>
	/// Polls each flagged input for focus loss. Example: with 40 held, typing 999 into the first
	/// field becomes 40 once focus leaves it.
	/// </summary>
	private void Update ()
	{
		if (m_HasInputA && !m_ConResA.selected)
		{
			m_HasInputA = false;
			OnFinishInput();
		}
		
		if (m_HasInputB && !m_ConResB.selected)
		{
			m_HasInputB = false;
			OnFinishInput();
		}
		
		if (m_HasInputC && !m_ConResC.selected)
		{
			m_HasInputC = false;
			OnFinishInput();
		}
	}
	
	/// <summary>
	/// Advances each icon's initializer one step per frame, A then B then C, and hides the three
	/// extra labels only after all three have finished.
	/// </summary>
	System.Collections.IEnumerator SetResIcon ()
	{
		System.Collections.IEnumerator itor = m_ResAIcon.InitGlobItem((ushort)31012);
		while (itor.MoveNext())
		{
			yield return null;
		}
		
		itor = m_ResBIcon.InitGlobItem((ushort)31013);
		while (itor.MoveNext())
		{
			yield return null;
		}
		
		itor = m_ResCIcon.InitGlobItem((ushort)31014);
		while (itor.MoveNext())
		{
			yield return null;
		}
		
		m_ExtraA.gameObject.SetActive(false);
		m_ExtraB.gameObject.SetActive(false);
		m_ExtraC.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Empty inputs become "0". Text that does not parse, such as a minus sign or letters, stays as
	/// typed while the amount becomes 0, because TryParse outputs 0 on failure. Parsed amounts
	/// above the held count are clamped to it in both the field and the stored value.
	/// </summary>
	private bool CheckContributeBtn()
	{
		bool flag = false;
		bool b = false;
		if (string.IsNullOrEmpty(m_ConResA.text))
		{
			m_ConResA.text = "0";
		}
		if (string.IsNullOrEmpty(m_ConResB.text))
		{
			m_ConResB.text = "0";
		}
		if (string.IsNullOrEmpty(m_ConResC.text))
		{
			m_ConResC.text = "0";
		}
		
		b = uint.TryParse(m_ConResA.text, out m_resA);
		if (b && m_resA > m_totalResA)
		{
			m_resA = m_totalResA;
			m_ConResA.text = m_totalResA.ToString();
		}
		b = uint.TryParse(m_ConResB.text, out m_resB);
		if (b && m_resB > m_totalResB)
		{
			m_resB = m_totalResB;
			m_ConResB.text = m_totalResB.ToString();
		}
		b = uint.TryParse(m_ConResC.text, out m_resC);
		if (b && m_resC > m_totalResC)
		{
			m_resC = m_totalResC;
			m_ConResC.text = m_totalResC.ToString();
		}
		
		// Example: amounts 0, 0 and 3 enable the button; all zero disables it.
		if (m_resA > 0 || m_resB > 0 || m_resC > 0)
		{
			flag = true;
		}
		return flag;
	}
	
	/// <summary>
	/// Only the first selected input is flagged.
	/// </summary>
	void OnStartInputNum()
	{
		if (m_ConResA.selected)
		{
			m_HasInputA = true;
		}
		else if (m_ConResB.selected)
		{
			m_HasInputB = true;
		}
		else if (m_ConResC.selected)
		{
			m_HasInputC = true;
		}
	}
	
	void OnFinishInput()
	{
		m_ContributeBtn.isEnabled = CheckContributeBtn();
	}
	
	void OnClickContributeBtn()
	{
		// Sends the amounts stored by the last check, not a fresh parse of the fields.
		m_Control.RequestContributeRes(m_resA, m_resB, m_resC);
		gameObject.SetActive(false);
	}
	
	void OnClickCloseBtn()
	{
		gameObject.SetActive(false);
	}
}

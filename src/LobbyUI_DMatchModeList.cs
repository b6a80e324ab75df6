/*
 * Scrollable list of song modes used by the match-apply dialog. Start builds it once: an all-modes
 * entry first, then one entry per model from static data, and then scrolls so the starting mode
 * sits at the dock. OpenModeList shows the popup and scrolls to the given mode, or stores that
 * mode as the start if Start has not run yet.
 */
using UnityEngine;

[RequireComponent(typeof(UISimpleGrid))]
public class LobbyUI_DMatchModeList : MonoBehaviour {
    //use UIpanel and toggle flag instead of tweenner
    [SerializeField] private UIPanel			    m_ModePopupUI		= null;
    [SerializeField] private UIDraggablePanel	    m_ParentPanel		= null;
	[SerializeField] private UnityEngine.Transform	m_Dock				= null;
	[SerializeField] private GameObject			    m_ElemPreb			= null;
	[SerializeField] private LobbyUI_DMatchApply	lobbyUI_DMatchApply = null;
	[SerializeField] private Vector3			    m_Shifting			= Vector3.zero;
	[SerializeField] private UISimpleGrid           m_SimpleGrid		= null;
    [SerializeField] private UIPanel                m_SelfPanel			= null;

	/// <summary>
	/// m_bIgnore is set when OpenModeList runs before Start. Building the list then keeps the
	/// requested m_StartMode instead of replacing it with the first entry's mode.
	/// </summary>
	private bool m_bStart		= false;
	private bool m_bIgnore		= false;
	
	private SongMode m_StartMode = SongMode.None;
	/// <summary>
	/// The mode currently aligned with the dock. The first entry is treated as docked when built,
	/// and RelocateMode does nothing when asked for this mode.
	/// </summary>
	private SongMode m_DockMode  = SongMode.None;
	
	// 是何种类型的模式点击列表，为后续模式列表添加类型做准备，避免后续修改。
	// 现两种：1：自动配对；2：查找房间；默认无
	[SerializeField] private ModeListType m_ListType = ModeListType.None;
	enum ModeListType
	{
		None		= 0,
		AutoMatch	= 1,
		FindRoom	= 2
	}
	
	void Start()
	{
		m_bStart = true;
		
		if (m_ElemPreb != null && m_SimpleGrid != null)
		{
			AddModelItem((byte)SongMode.None, SystemTips.GetTipsContent("All_AllMode"), true);
			
			XQHashtable mData = StaticData.ModelDataMgr.GetAllModel();
			
			foreach(CModelInfo cModel in mData.Values)
            {
				// In a list of type AutoMatch, model ID 5 gets no entry.
				if (m_ListType == ModeListType.AutoMatch && cModel.m_nModelID == 5)
				{
					continue;
				}
				AddModelItem(cModel.m_nModelID, cModel.m_strModelName, false);
			}
			
			RelocateMode(m_StartMode);
		}
	}

	void AddModelItem(byte mode, string modeName, bool bFirst)
	{
		// A prefab copy without a LobbyUI_DMatchModeItem component is destroyed and never joins
		// the grid.
		GameObject newObj = (GameObject)GameObject.Instantiate(m_ElemPreb, m_ElemPreb.transform.localPosition, m_ElemPreb.transform.localRotation);
		if ( newObj != null )
		{
			newObj.hideFlags 				= HideFlags.DontSave;
			LobbyUI_DMatchModeItem comp = newObj.GetComponent<LobbyUI_DMatchModeItem>();
			if ( comp != null )
			{
				m_SimpleGrid.AddItemToGrid(newObj, m_Shifting);

				comp.SetMode(mode, modeName);
				comp.SetMatchApply(lobbyUI_DMatchApply);
				
				if (bFirst)
				{
					m_DockMode 		= comp.Mode;
					
					if (!m_bIgnore)
						m_StartMode    	= m_DockMode;
				}
			}
			else
			{
				GameObject.Destroy(newObj);
			}
		}
	}
	
	void RelocateMode(SongMode mode)
	{	
		if (m_DockMode == mode) return;
		
		foreach(Transform child in transform)
		{
			LobbyUI_DMatchModeItem comp = child.GetComponent<LobbyUI_DMatchModeItem>();
			if ( comp != null && comp.Mode == mode )
			{
				// Both points are converted into the panel's space, so their difference is the
				// scroll needed to bring the item onto the dock. The panel is then pulled back
				// within its scroll bounds.
				Vector3 inTr = m_ParentPanel.transform.InverseTransformPoint(child.position);
				Vector3 inDock = m_ParentPanel.transform.InverseTransformPoint(m_Dock.position);
				
				Vector3 movePos = inDock - inTr;
				
				m_ParentPanel.MoveRelative(movePos,false);
				m_ParentPanel.RestrictWithinBounds(true);
				
				m_DockMode   = mode;
			}	
		}
	}
	
	public void OpenModeList(SongMode mode)
	{
		//display animation
		m_ModePopupUI.gameObject.SetActive(true);
		
		if (m_bStart)
		{
			RelocateMode(mode);
		}
		else
		{
			m_bIgnore = true;
			m_StartMode = mode;
		}
	}

	void OnTanchuFinishEvent()
	{
        SetPanelState(true);
	}
	
	void OnSuojinFinishEvent()
	{
        SetPanelState(false);
	}

    public void SetPanelState(bool stat)
    {
        m_SelfPanel.enabled = stat;
    }
}

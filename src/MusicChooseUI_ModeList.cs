/*
 * Builds one item for each entry from ModelDataMgr.GetAllModel in Start and scrolls the panel so
 * the selected mode sits at the dock marker. SelectMode before Start only records the mode, and
 * mIgnore stops Start from replacing it with the first mode; after Start it scrolls at once.
 * mDockMode tracks the docked mode so a repeat request does nothing, and RevertModeList sets it to
 * None so the next selection scrolls again.
 */
using System.Collections;
using UnityEngine;

public class MusicChooseUI_ModeList : MonoBehaviour
{
	[SerializeField] private UIDraggablePanel m_ParentPanel;
	[SerializeField] private UISimpleGrid m_Grid;
	[SerializeField] private Transform m_Dock;
	[SerializeField] private GameObject m_ElemPreb;
	private bool mStart = false;
	private bool mIgnore = false;
	private SongMode mStartMode;
	private SongMode mDockMode;

	// private:
	private void Start()
	{
		mStart = true;
		if (m_ElemPreb != null && m_Grid != null)
		{
			bool first = true;
			XQHashtable models = StaticData.ModelDataMgr.GetAllModel();
			foreach (DictionaryEntry item in models)
			{
				GameObject elem = (GameObject)Instantiate(m_ElemPreb, m_ElemPreb.transform.position, m_ElemPreb.transform.rotation);
				if (elem != null)
				{
					elem.hideFlags = HideFlags.DontSave;
					MusicChooseUI_ModeItem modeItem = elem.GetComponent<MusicChooseUI_ModeItem>();
					if (modeItem != null)
					{
						m_Grid.AddItemToGrid(elem);
						modeItem.InitMode((CModelInfo)item.Value);
						if (first)
						{
							first = false;
							// The first item created counts as already docked, so selecting its
							// mode does not scroll.
							mDockMode = modeItem.Mode;
							if (!mIgnore)
							{
								mStartMode = mDockMode;
							}
						}
						GlobalFunc.SetFont(modeItem.gameObject);
					}
					else
					{
						// An instance without the item component is destroyed and not added to the
						// grid.
						Destroy(elem);
					}
				}
			}
			MoveToMode(mStartMode);
		}
	}

	private void MoveToMode(SongMode mode)
	{
		if (mDockMode != mode)
		{
			// Only direct children of this object are searched for the item with the requested
			// mode.
			foreach (Transform child in transform)
			{
				MusicChooseUI_ModeItem modeItem = child.GetComponent<MusicChooseUI_ModeItem>();
				if (modeItem != null && modeItem.Mode == mode)
				{
					// Both points are taken into panel space, and the panel moves by their
					// difference. For example, a mode at local y -120 and the dock at 0 gives an
					// offset of 120. RestrictWithinBounds then pulls the content back inside its
					// bounds.
					Vector3 modePos = m_ParentPanel.transform.InverseTransformPoint(child.position);
					Vector3 dockPos = m_ParentPanel.transform.InverseTransformPoint(m_Dock.position);
					Vector3 offset = dockPos - modePos;
					m_ParentPanel.MoveRelative(offset, false);
					m_ParentPanel.RestrictWithinBounds(true);

					mDockMode = mode;
					break;
				}
			}
		}
	}
	
	// public:

	public void RevertModeList()
	{
		mDockMode = SongMode.None;
	}

	public void SelectMode(SongMode mode)
	{
		if (mStart)
		{
			MoveToMode(mode);
		}
		else
		{
			mIgnore = true;
			mStartMode = mode;
		}
	}
}

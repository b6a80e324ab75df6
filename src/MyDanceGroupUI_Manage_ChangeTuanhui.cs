/*
 * Fills the shared m_badgeAndEffetGrid with either all badge infos or all effect infos from
 * StaticData.EffectInfoMgr. Each method first calls InitGirdList on m_tuanhuiList, then adds every
 * entry of the matching dictionary and refreshes the grid once at the end.
 */
using UnityEngine;

public class MyDanceGroupUI_Manage_ChangeTuanhui : MonoBehaviour
{
	[SerializeField]
	private MyDanceGroupUI_Control m_control;
	[SerializeField]
	private MyDanceGroupUI_ChangeTuanhui m_changeTuanhui;
	[SerializeField]
	private UIDraggableGrid m_badgeAndEffetGrid;
	[SerializeField]
	private UIDraggablePanel m_dragePanel;
	[SerializeField]
	private MyDanceGroupUI_ChangeTuanhuiList m_tuanhuiList;
	
	public void InitChangeBadgeInfo()
	{
		m_tuanhuiList.InitGirdList();
		
		foreach( ushort id in StaticData.EffectInfoMgr.GetTuanhuiBadgeInfoList().Keys )
		{
			CTuanhuiBadgeInfo it = StaticData.EffectInfoMgr.GetTuanhuiBadgeInfoList()[id];
			m_badgeAndEffetGrid.AddData( it );
		}

		m_badgeAndEffetGrid.RefreshGrid();
	}

	public void InitChangeEffectInfo()
	{
		m_tuanhuiList.InitGirdList();

		foreach( ushort id in StaticData.EffectInfoMgr.GetTuanhuiEffectInfoList().Keys )
		{
			CTuanhuiEffectInfo it = StaticData.EffectInfoMgr.GetTuanhuiEffectInfoList()[id];
			m_badgeAndEffetGrid.AddData( it );
		}

		m_badgeAndEffetGrid.RefreshGrid();
	}
}

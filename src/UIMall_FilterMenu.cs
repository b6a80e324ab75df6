/*
 * When OnMenuMax is invoked during the Mall_ToFilterCoat guide step, shows a guide bubble over the
 * screen rectangle between the two filter-coat markers, which m_MyCamera projects to screen space.
 */
using UnityEngine;

public class UIMall_FilterMenu : MonoBehaviour
{
	[SerializeField] private Camera m_MyCamera;
	[SerializeField] private Transform m_FilterCoatTL;
	[SerializeField] private Transform m_FilterCoatBR;
	private void OnMenuMax()
	{
		// refresh proc guide
		if ( MainLogic.ProcGuideStep == ProcGuide.Mall_ToFilterCoat)
		{
			Vector3 tlPos = m_MyCamera.WorldToScreenPoint(m_FilterCoatTL.position);
			Vector3 brPos = m_MyCamera.WorldToScreenPoint(m_FilterCoatBR.position);
			string sContent = SystemTips.GetTipsContent("ProcGuide_ToFilterCoat");
			ProcGuideControl.ShowGuide(tlPos, brPos, BubblePos.TL, sContent);
		}
	}
}

/*
 * Shows the selected mode, scene and song names. A song name wider than the culling panel's clip
 * width scrolls left every frame and re-enters from the clip's right edge. UpdateSong measures the
 * printed width with the global font and the label's x scale, resets the label to its start
 * position, and turns scrolling on or off. m_OrgPos is recorded in Start; before that it is
 * Vector3.zero.
 */
using UnityEngine;

public class MusicChooseUI_Briefing : MonoBehaviour {
	[SerializeField] private UILabel m_ModeName;
	[SerializeField] private UILabel m_SceneName;
	[SerializeField] private UILabel m_SongName;
	[SerializeField] private UIPanel m_CullingPanel;
	[SerializeField] private float m_MoveSpeed = 0.0002f;
	private float m_SpaceLine = 50.0f;
	private Vector3 m_OrgPos;
	private bool m_IsMoveSongName = false;
	private float m_StrTime;
	private int m_SongNameWidth;

	// public:
	public void UpdateMode(string mode)
	{
		m_ModeName.text = mode;
	}

	public void UpdateScene(string scene)
	{
		m_SceneName.text = scene;
	}

	public void UpdateSong(string song)
	{
		if (m_SongName == null || m_CullingPanel == null)
		{
			return;
		}

		m_SongName.text= song;
		// For example, a printed width of 300 at x scale 0.5 gives 150, and lineWidth becomes 170.
		m_SongNameWidth = Mathf.CeilToInt(GlobalValue.s_UIFont.CalculatePrintedSize(m_SongName.text,false,UIFont.SymbolStyle.None).x * m_SongName.transform.localScale.x);
		m_SongName.lineWidth = m_SongNameWidth + 20;
		m_SongName.transform.localPosition = m_OrgPos;
		if (m_SongNameWidth > m_CullingPanel.clipRange.z)
		{
			m_IsMoveSongName = true;
			m_StrTime = Time.time;
		}
		else
			m_IsMoveSongName = false;
	}

	private void AnimMoveSongName()
	{
		// The Lerp fraction is elapsed time times m_MoveSpeed. At 0.0002, after 10 s it is 0.002.
		// Each frame moves from the current x toward a point a full line width plus m_SpaceLine
		// left of the start, so motion speeds up as time grows.
		float targetX = Mathf.Lerp(m_SongName.transform.localPosition.x, m_OrgPos.x - m_SongName.lineWidth - m_SpaceLine, (Time.time - m_StrTime) * m_MoveSpeed);
		m_SongName.transform.localPosition = new Vector3(targetX, 0, 0);
		// Once the label has moved its measured width left, it jumps to the clip's right edge and
		// the timer restarts.
		if (m_SongName.transform.localPosition.x <= m_OrgPos.x - m_SongNameWidth)
		{
			m_SongName.transform.localPosition = m_OrgPos + new Vector3(m_CullingPanel.clipRange.z, 0, 0);
			m_StrTime = Time.time;
		}
	}	
	
	private void Start()
	{
		m_OrgPos = m_SongName.transform.localPosition;
	}

	private void Update()
	{
		if (m_IsMoveSongName)
		{
			AnimMoveSongName();
		}
	}
}

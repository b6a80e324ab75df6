/*
 * Shows the mall-share activity's title and content from AllActivityData, adds the title object to
 * the grid, then estimates how many printed lines the content occupies.
 */
using UnityEngine;

public class ActivityUI_MallShare : MonoBehaviour
{
    [SerializeField]
    private UILabel m_ActiveTitle;

	[SerializeField]
	private UILabel m_ActiveContent;

	[SerializeField]
	private Transform m_Parent;

    [SerializeField]
    private UIDraggablePanel m_RewardPanel;

	[SerializeField]
	private UISimpleGrid m_RewardLevGrid;

    [SerializeField]
    private GameObject m_RewardLevTitle;

    private int mOccupyCount;

	public void Init()
	{
        m_ActiveTitle.text = AllActivityData.m_MallShareActivitiInfo.m_MallShareInfo.m_strTitle;
        m_ActiveContent.text = AllActivityData.m_MallShareActivitiInfo.m_MallShareInfo.m_strContent;

        m_RewardLevGrid.AddItemToGrid(m_RewardLevTitle);
        m_RewardLevTitle.transform.localScale = new Vector3(1f, 1f, 1f);
      
        SetOrgPosition();
	}

    /// <summary>
    /// Splits the content on newlines and rounds each line's scaled width up to whole multiples of
    /// lineWidth. tempY is the label's y minus that line count times the label's y scale.
    /// </summary>
    private void SetOrgPosition()
    {
        int lineAmount = 0;
        string temp = m_ActiveContent.text;
        string[] contentArray = temp.Split('\n');

        foreach (string content in contentArray)
        {
            Vector2 lineSize = Vector2.zero;
            if (!string.IsNullOrEmpty(content))
            {
                lineSize = m_ActiveContent.font.CalculatePrintedSize(content,m_ActiveContent.supportEncoding,m_ActiveContent.symbolStyle);
            }
            else
            {
                // An empty line is given width 1, so it counts as one line.
                lineSize = Vector2.one; //空行
            }

            // Example: width 250 at scale 1 with lineWidth 100 gives 250%100 = 50, so 250/100+1 =
            // 3 lines; width 200 gives exactly 2.
            int lineLenght = ((lineSize.x * m_ActiveContent.cachedTransform.localScale.x) % m_ActiveContent.lineWidth == 0) ? ((int)(lineSize.x * m_ActiveContent.cachedTransform.localScale.x) / m_ActiveContent.lineWidth) : ((int)(lineSize.x * m_ActiveContent.cachedTransform.localScale.x) / m_ActiveContent.lineWidth + 1);

            lineAmount += lineLenght;
        }

        float tempY = m_ActiveContent.transform.localPosition.y - (lineAmount * m_ActiveContent.cachedTransform.localScale.y);
    }
}

/*
 * Shows the gift code exchange panel. Title and description come from AllActivityData.m_CDKeyInfo,
 * the input row is placed below the description by estimating its line count, and confirming sends
 * the typed code to the server unless it is empty.
 */
using UnityEngine;

public class GiftExchange : MonoBehaviour
{
    [SerializeField]
    private UILabel m_ActiveTitle;
    [SerializeField]
    private UILabel m_ActiveContent;
    [SerializeField]
    private UIInput m_AwardCodeInput;
    [SerializeField]
    private UIDraggablePanel m_Panel;
    [SerializeField]
    UISimpleGrid m_SimpleGrid;
    [SerializeField]
    private GameObject m_ActivityTitle;
    [SerializeField]
    private GameObject m_ActivityInput;

    private Vector3 m_OrgPos = Vector3.zero;
    public void InitActivityInfo()
    {
        m_ActiveTitle.text = AllActivityData.m_CDKeyInfo.m_Title;
        m_ActiveContent.text = AllActivityData.m_CDKeyInfo.m_Content;
        m_AwardCodeInput.text = string.Empty;

        // The input row's localPosition is set last, after it joins the grid, from the position
        // measured for the new content.
        m_SimpleGrid.AddItemToGrid(m_ActivityTitle);
        m_ActivityTitle.transform.localScale = new Vector3(1,1,1);
        SetOrgPosition(); 
        m_SimpleGrid.AddItemToGrid(m_ActivityInput);
        m_ActivityInput.transform.localScale = new Vector3(1,1,1);
        m_ActivityInput.transform.localPosition = m_OrgPos;
    }

    void SetOrgPosition()
    {
        int tmpCount = 0;
        string content = m_ActiveContent.text;
        string[] textArray = content.Split('\n');
        foreach (string text in textArray)
        {
            Vector2 tmpScale = new Vector2();
            tmpScale = !string.IsNullOrEmpty(text) ? m_ActiveContent.font.CalculatePrintedSize(text, m_ActiveContent.supportEncoding, m_ActiveContent.symbolStyle) : Vector2.one;
            // An exact multiple of lineWidth adds no extra line: width 400 with lineWidth 200
            // counts 2 lines, and width 300 also counts 2; an empty line counts as 1.
            int extLine = (tmpScale.x * m_ActiveContent.cachedTransform.localScale.x) % m_ActiveContent.lineWidth == 0 ?
                (int)((tmpScale.x * m_ActiveContent.cachedTransform.localScale.x / m_ActiveContent.lineWidth)) : (int)((tmpScale.x * m_ActiveContent.cachedTransform.localScale.x / m_ActiveContent.lineWidth)+1); 
            tmpCount += extLine;
        }

        float posY = m_ActiveContent.transform.localPosition.y - tmpCount * m_ActiveContent.cachedTransform.localScale.y;
        // The input row goes 50 units below the estimated end of the content, e.g. content y 0, 4
        // lines and scale y 20 give y -130.
        m_OrgPos = new Vector3(0, posY - 50, 0);
    }

    void OnClickConfirmBtn(GameObject go)
    {
        // Empty input shows a tip instead of sending; the outcome of the exchange arrives later as
        // a server message.
        if (m_AwardCodeInput.text.Length > 0)
        {
            var msg = new GameMsg_C2S_ItemAward();
            msg.m_strAwardCode = m_AwardCodeInput.text;
            MainLogic.SendMsg(msg);
        }
        else
        {
            // 兑换码不能为空
            TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("AnnounceType_EmptyAwardCode"));
        }
    }
}

/*
 * Shows a speech bubble above one player's head when a Current-channel chat message from that
 * player arrives, then hides it after a delay. Start registers OnRecvChat for network chat
 * messages. CreateChatBubble must attach the bubble to its player first, because messages are
 * ignored while m_OwnPlayer is null. For a matching message, a value from the player's genes picks
 * a bubble style that SetChatBubble applies. ParseText then wraps the text into lines and pulls
 * out #id# emoticon tokens, AddText and AddMotion fill m_ChatItem, and HandleInputText sizes the
 * pop-in tween and restarts the hide timer. m_MotionIDList is static, so all bubbles share one
 * emoticon id list, loaded on first use.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

public class ChatBubble : NetMonoBehaviour
{
    [SerializeField]
    Transform m_ChatContentTran;
    [SerializeField]
    UILabel m_ChatBubbleText;
    [SerializeField]
    UISprite m_BackgroundSprite;
    [SerializeField]
    TweenScale m_TweenScale;
    [SerializeField]
    TweenAlpha m_TweenAlpha;
    [SerializeField]
    ChatUI_ContentItem m_ChatItem;
    /// <summary>
    /// Set by CreateChatBubble. Its role id filters incoming messages, and its genes choose the
    /// bubble style.
    /// </summary>
    NewPlayer m_OwnPlayer;

    /// <summary>
    /// 保存聊天内部换行后、第一行的长度
    /// </summary>
    float m_FirstRowWidth;

    /// <summary>
    /// Shared by every ChatBubble and filled once, on the first HandleInputText call. ParseText and
    /// AddMotion treat only ids in this list as emoticons.
    /// </summary>
    static List<short> m_MotionIDList = null;

    /// <summary>
    /// Maximum line width, in the same units as glyph width times font scale. ParseText wraps
    /// before any item that would pass it, and bubbles with more than one line use it as their
    /// content width.
    /// </summary>
    [SerializeField]
    float m_ScreenWidth = 220;
    /// <summary>
    /// Padding added to the content size to get the background's target scale.
    /// </summary>
    [SerializeField]
    Vector2 m_Offset = new Vector2(40, 40);
    /// <summary>
    /// Seconds the content stays visible after each message before OnWaitingContinue hides it.
    /// </summary>
    [SerializeField]
    float m_TimeScale = 5;

	// Use this for initialization
	void Start () 
    {
        // Messages of this type reach OnRecvChat, which casts them to GameMsg_S2C_Chat. The
        // content stays hidden until the first message that passes its checks.
        NetObserver.AddNetMsgProcessor(GameMsgType.GAMEMSG_C2S_CHAT, OnRecvChat);
        m_ChatItem.gameObject.SetActive(false);
	}

    /// <summary>
    /// 创建聊天气泡
    /// </summary>
    /// <param name="player"></param>
    public void CreateChatBubble(NewPlayer player)
    {
        // Stored even when null, so passing null leaves the bubble with no owner and OnRecvChat
        // then ignores every message.
        m_OwnPlayer = player;
        if (player != null)
        {
            var playerPivot = player.RolePivot;
            var playerAttr = player.RoleAttr;
            if (playerPivot != null && playerAttr != null)
            {
                // Parents the bubble to the pivot's camera-facing transform, turns it 180 degrees
                // about Y and scales it by 0.005, so a 220-wide line becomes about 1.1 units in
                // the pivot's space. The height above the pivot depends on IsBoy.
                gameObject.layer = LayerDefine.LAYER_UI;
                this.transform.parent = playerPivot.PivotLookCamera;
                this.transform.localRotation = Quaternion.Euler(0, 180, 0);
                this.transform.localScale = new Vector3(0.005f, 0.005f, 1f);
                if (playerAttr.IsBoy)
                {
                    this.transform.localPosition = new Vector3(0,2.116f, 0.1f);
                }
                else
                {
                    this.transform.localPosition = new Vector3(0, 2f, 0.1f);
                }
            }
        }
        else
        {
            Debug.LogError("Init chat bubble failed.OwnPlayer is null.");
        }
    }

    private void OnRecvChat(GameMsgBase pMsg)
    {
        GameMsg_S2C_Chat pCmd = (GameMsg_S2C_Chat)pMsg;
        // Shows a bubble only for Current-channel messages whose sender is this bubble's player
        // and whose style has NeedChatBubble set.
        if (pCmd.m_nChannel == (int)ChatChannel.Current && 
            m_OwnPlayer != null && m_OwnPlayer.RoleStyle != null && 
            m_OwnPlayer.RoleStyle.NeedChatBubble && 
            m_OwnPlayer.RoleAttr.RoleID == pCmd.m_nSenderRoleID)
        {
            PlayerGene playerGene = m_OwnPlayer.RoleGene;
            // Uses the first gene with id 7006; its nParam1, cut to ushort, is the bubble style
            // id. If the player has no such gene, nothing is shown.
            foreach (var geneData in playerGene.AllGene)
            {
                if (geneData.Value.nGeneID == 7006)
                {
                    if (pCmd.m_bIsVoice == false)
                    {
                        StartCoroutine(ShowChatBubble(pCmd.m_strText, (ushort)geneData.Value.nParam1));
                    }
                    else
                    {
                        // Voice messages show the voice icon instead of text. Both paths are
                        // coroutines because the style atlas may have to load asynchronously.
                        StartCoroutine(ShowChatBubbleVoice((ushort)geneData.Value.nParam1));
                    }
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Steps SetChatBubble by hand, yielding one frame per step, so the style and atlas are in
    /// place before the content appears. The tweens are then re-enabled and reset, so the pop-in
    /// replays for every message, even while an earlier bubble is still visible.
    /// </summary>
    private IEnumerator ShowChatBubble(string text, ushort geneId)
    {
        IEnumerator itor = SetChatBubble(geneId);
        while (itor.MoveNext())
        {
            yield return null;
        }
        m_ChatItem.gameObject.SetActive(true);
        m_TweenScale.enabled = true;
        m_TweenAlpha.enabled = true;
        m_TweenScale.Reset();
        m_TweenAlpha.Reset();
        // Filtering comes before layout, so line widths and emoticon positions are measured on the
        // text as displayed. The label's x scale serves as the font size.
        string showTxt = CChatDenyMgr.FilterChatDeny(text);
        HandleInputText(showTxt, m_ScreenWidth, m_ChatBubbleText.transform.localScale.x);
        ShowContentVoice(false);
        yield break;
    }

    private IEnumerator ShowChatBubbleVoice(ushort geneId)
    {
        IEnumerator itor = SetChatBubble(geneId);
        while (itor.MoveNext())
        {
            yield return null;
        }
        m_ChatItem.gameObject.SetActive(true);
        m_TweenScale.enabled = true;
        m_TweenAlpha.enabled = true;
        m_TweenScale.Reset();
        m_TweenAlpha.Reset();
        // Empty text gives zero lines and sets m_FirstRowWidth to -1. With the default m_Offset
        // the target is therefore 39 by 40, unless the tween's from value is larger in either
        // axis.
        HandleInputText(string.Empty, m_ScreenWidth, m_ChatBubbleText.transform.localScale.x);
        ShowContentVoice(true);
        yield break;
    }

    private void ShowContentVoice(bool show)
    {
        if (m_ChatItem != null && m_ChatItem.VoiceGroup != null)
        {
            m_ChatItem.VoiceGroup.SetActive(show);
            Vector3 pos = Vector3.zero;
            // Moves the voice group to the negated local x of the content item, with y and z at
            // zero.
            pos.x = -1f * m_ChatItem.gameObject.transform.localPosition.x;
            m_ChatItem.VoiceGroup.transform.localPosition = pos;
        }
    }

    //设置气泡背景样式
    private IEnumerator SetChatBubble(ushort bubbleID)
    {
        // If the style id has no entry, the background and text color keep whatever the previous
        // message set.
        ChatPapawInfo chatPapawInfo = StaticData.EffectInfoMgr.GetPapawInfoByID(bubbleID);
        // Color channels are stored as 0 to 255 and divided by 255, so 255 becomes 1 and 128
        // becomes about 0.5.
        if (chatPapawInfo != null)
        {
            UIAtlas papawAtlas = UIAtlasLoader.GetUIAtlas(chatPapawInfo.m_strBGAtlasName);
            // An atlas that is not yet loaded is loaded by stepping the loader's enumerator one
            // frame at a time, then looked up again.
            if (papawAtlas == null)
            {
                IEnumerator itor = UIAtlasLoader.LoadUIAtlasAsync(chatPapawInfo.m_strBGAtlasName);
                while (itor.MoveNext())
                {
                    yield return null;
                }
                papawAtlas = UIAtlasLoader.GetUIAtlas(chatPapawInfo.m_strBGAtlasName);
            }
            
            //设置背景Atlas
            if (papawAtlas != null)
            {
                // If the atlas still cannot be found, the previous atlas stays and only the sprite
                // name and color change.
                m_BackgroundSprite.atlas = papawAtlas;
            }
            else
            {
                Debug.LogError("Can not load chat papaw atlas,atlasName=" + chatPapawInfo.m_strBGAtlasName);
            }

            //设置背景sprite名称
            string papawSpriteName = chatPapawInfo.m_strGBSpriteName;
            if (!string.IsNullOrEmpty(papawSpriteName))
            {
                m_BackgroundSprite.spriteName = papawSpriteName;
            }
            else
            {
                Debug.LogError("Papaw sprite name is null.Please check static data.");
            }

            //设置聊天气泡文字颜色
            m_ChatBubbleText.color = new Color((float)chatPapawInfo.m_ColorR / 255f, (float)chatPapawInfo.m_ColorG / 255f, (float)chatPapawInfo.m_ColorB / 255f, (float)chatPapawInfo.m_ColorA / 255f);
        }
        else
        {
            Debug.LogError("Papaw Info is null.");
        }
        // This last yield makes the caller's loop wait one more frame after the style is applied.
        yield return null;
    }


    /// <summary>
    /// Lays out the text and then sizes and places the bubble. ParseText returns the wrapped lines
    /// and the emoticon entries. AddText writes the lines to the label, and AddMotion places
    /// emoticon sprites over their placeholders. The target scale is the content size plus
    /// m_Offset, raised to the tween's from value wherever it is smaller.
    /// </summary>
    private void HandleInputText(string text, float screenWidth, float fontSize)
    {
        if(m_MotionIDList == null)
        {
            m_MotionIDList = StaticData.ChatMotionMgr.GetMotionIDs();
        }

        List<string>[] parseRes = ParseText(text, screenWidth, fontSize);

        // content
        List<string> lineContents = parseRes[0];
        AddText(m_ChatItem.ContentLabel, lineContents, fontSize);

        // motion "021|5|20" motionId, 出现行数， 离行开头位置
        List<string> motionList = parseRes[1];
        AddMotion(m_ChatItem, lineContents, motionList, screenWidth, fontSize);

        
        int rowCount = lineContents.Count;
        Vector2 containerSize = Vector2.zero;
        Vector3 targetScale = Vector3.zero;
        Vector3 minSize = m_TweenScale.from;
        //计算Content长宽
        containerSize.x = rowCount > 1 ? screenWidth : m_FirstRowWidth;
        containerSize.y = rowCount * fontSize;
        //计算气泡整体长宽
        targetScale.x = containerSize.x + m_Offset.x <= minSize.x ? minSize.x : containerSize.x + m_Offset.x;
        targetScale.y = containerSize.y + m_Offset.y <= minSize.y ? minSize.y : containerSize.y + m_Offset.y;
        targetScale.z = 1f;

        m_TweenScale.to = targetScale;

        //计算Content位置
        Transform bgSpriteTrans = m_BackgroundSprite.transform;
        // Shifts the content left by half its width so it is centred, and places its top at the
        // background's y plus half the target height.
        float posOffestX = rowCount > 1 ? -m_ScreenWidth / 2f : -m_FirstRowWidth / 2f;
        m_ChatContentTran.localPosition = 
            new Vector3(posOffestX, bgSpriteTrans.localPosition.y + targetScale.y / 2f, -0.01f);

        //控制气泡时间
        StopCoroutine("OnWaitingContinue");
        // Together with the StopCoroutine call by the same name, this restarts the hide timer, so
        // each new message gets the full m_TimeScale seconds.
        StartCoroutine("OnWaitingContinue");
    }

    private void ControlChatBubbleContinuedTime()
    {
        
    }

    private IEnumerator OnWaitingContinue()
    {
        // Hides only m_ChatItem; nothing else is reset here.
        yield return new WaitForSeconds(m_TimeScale);
        m_ChatItem.gameObject.SetActive(false);
    }
    
    /// <summary>
    /// 添加表情 暂时不支持中途有空行 eg:第一行空一行 第二行表情不定位
    /// </summary>
    /// <param name="item"></param>
    /// <param name="lineContents"></param>
    /// <param name="motions"></param>
    /// <param name="screenWidth"></param>
    /// <param name="fontScale"></param>
    private void AddMotion(ChatUI_ContentItem item, List<string> lineContents, List<string> motions, float screenWidth, float fontScale)
    {
        // Deactivates all pooled sprites first, then hands them out again in order through
        // m_OccupyCount. New sprites are created under m_ChatContentTran only when the pool runs
        // out. Each entry must have the three fields that ParseText writes. Ids not in
        // m_MotionIDList, or without motion info, are logged and skipped. The atlas is only looked
        // up here, not loaded.
        item.DisableAll();
        foreach (var motion in motions)
        {
            string[] motionInfo = motion.Split('|');
            string motionStr = motionInfo[0];
            // Empty line or offset fields fall back to 0.
            int lineIndex = string.IsNullOrEmpty(motionInfo[1]) ? 0 : int.Parse(motionInfo[1]);
            float x = string.IsNullOrEmpty(motionInfo[2]) ? 0 : float.Parse(motionInfo[2]);

            short motionId;
            bool isMotion = short.TryParse(motionStr, out motionId);
            if (!isMotion || !m_MotionIDList.Contains(motionId))
            {
                Debug.LogError("Can not find motion id," + motionStr);
                continue;
            }

            CChatMotionInfo motionInfo2 = StaticData.ChatMotionMgr.GetMotionByID(motionId);
            if (motionInfo2 == null)
            {
                Debug.LogError("motionInfo can not be null");
                continue;
            }
            UIAtlas motionAtlas = UIAtlasLoader.GetUIAtlas(motionInfo2.AtlasName);
            if(motionAtlas != null)
            {
                UISprite motionSprite = null;
                if (item.m_ItemSprites.Count > 0 && item.m_OccupyCount < item.m_ItemSprites.Count)
                {
                    motionSprite = item.m_ItemSprites[item.m_OccupyCount++];
                    motionSprite.atlas = motionAtlas;
                    motionSprite.spriteName = motionInfo2.SpriteName;
                    motionSprite.gameObject.SetActive(true);
                }
                else
                {
                    motionSprite = NGUITools.AddSprite(m_ChatContentTran.gameObject, motionAtlas, motionInfo2.SpriteName);
                    item.m_ItemSprites.Add(motionSprite);
                    ++item.m_OccupyCount;
                }
                motionSprite.transform.localPosition = new Vector3(x + fontScale / 2f + item.ContentLabel.transform.localPosition.x, (lineContents.Count - 1) * fontScale / 2f - lineIndex * fontScale, 0);
                motionSprite.transform.localScale = new Vector3(fontScale, fontScale, 1f);
                motionSprite.pivot = UIWidget.Pivot.Center;
            }
            else
            {
                Debug.LogError("Atlas: " + motionInfo2.AtlasName + " not exist");
            }
        }
    }

    /// <summary>
    /// 添加文字
    /// </summary>
    /// <param name="label"></param>
    /// <param name="lineContents"></param>
    void AddText(UILabel label, List<string> lineContents, float fontScale)
    {
        // Uses the shared UI font, scales the label by the font size and joins the lines with
        // newlines. An empty list gives empty text.
        label.font = GlobalValue.s_UIFont;
        label.transform.localScale = new Vector3(fontScale, fontScale, 1f);
        StringBuilder builder = new StringBuilder();
        for (int index = 0; index < lineContents.Count; index++)
        {
            if (index == 0)
            {
                builder.Append(lineContents[index]);
            }
            else
            {
                builder.Append("\n" + lineContents[index]);
            }
            
        }
        label.text = builder.ToString();
    }

    /// <summary>
    /// 解析聊天文本
    /// </summary>
    /// <param name="chatContent"></param>
    /// <param name="screenWidth"></param>
    ///  <param name="fontScale"></param>
    /// <returns></returns>
    List<string>[] ParseText(string chatContent, float screenWidth, float fontScale)
    {
        // Walks the text one item at a time, where an item is either a single character or a whole
        // #id# token whose id is in m_MotionIDList. Each such token puts ChatParam.MotionStr into
        // the line in its place and adds an entry to the emoticon list. Returns the lines at index
        // 0 and the emoticon entries at index 1.
        List<string> lineContents = new List<string>();
        List<string> motionList = new List<string>();

        string lineContent = string.Empty;            // 第几行配哪些内容
        float lineContentWith = 0;                      // 当前行的长度
        int lineIndex = 0;                              // 从头到现在的行数
        int index = 0;
        while (index < chatContent.Length)
        {
            float contentWidth = 0;                 // 当前内容宽度
            bool isMotion = false;                  // 是否是表情
            short motionId = 0;
            bool isVipSpeacile = false;
            ushort vipLevel = 0;

            string words = chatContent[index].ToString();   // 当前显示内容
            string contentInfo = chatContent[index].ToString();

            // parser motion string
            if (contentInfo == "#" && index + 1 < chatContent.Length)       // #xxx#
            {
                // The token ends at the next '#'. A '#' with no closing mark, or whose id is not
                // accepted, is measured as one plain character.
                int motionEndTag = chatContent.IndexOf('#', index + 1);
                if (motionEndTag != -1)
                {
                    string tmpId = chatContent.Substring(index + 1, (motionEndTag - index - 1));
                    isMotion = short.TryParse(tmpId, out motionId);
                    // Covers both marks, so the index moves past the whole token.
                    contentInfo = chatContent.Substring(index, (motionEndTag - index + 1));      // 统计索引
                }
            }

            if (isMotion && m_MotionIDList.Contains(motionId))
            {
                contentWidth = ChatParam.MotionStrWidth * fontScale;
                words = ChatParam.MotionStr;
                index += contentInfo.Length;
            }
            else if (isVipSpeacile && vipLevel > 0 && vipLevel <= VIPData.Instance.VIPMaxLevel)
            {
                ChatParam.CalcNeedFillString(68f, ref words, ref contentWidth);
                contentWidth = contentWidth * fontScale;
                index += contentInfo.Length;
            }
            else
            {
                // Plain characters are measured with the shared UI font, ignoring colour symbols,
                // and scaled by the font size.
                contentWidth = GlobalValue.s_UIFont.CalculatePrintedSize(chatContent[index].ToString(),
                    false, UIFont.SymbolStyle.Uncolored).x * fontScale;
                ++index;
            }
            float nextLength = screenWidth - lineContentWith;     // 下一个lineContent长
           
            // 如果下一个字符显示超出屏幕分辨率宽度 换行
            if (nextLength < contentWidth)
            {
                // Wraps before adding the item: with screenWidth 220 and a line already 210 wide,
                // a 20-wide character starts a new line.
                lineContents.Add(lineContent);            // 新的一行
                lineContent = string.Empty;           // 下一行
                lineContentWith = 0;                        // 下一行长度
                ++lineIndex;                                // 行数增加
            }

            if (isMotion)
            {
                // Recorded after any wrap, so an emoticon that starts a new line gets that line's
                // index and an offset of 0.
                string motionInfo = motionId + "|" + lineIndex + "|" + lineContentWith;
                motionList.Add(motionInfo);
            }
            lineContent += words;
            lineContentWith += contentWidth;
        }

        // A final non-empty line is kept; empty input gives no lines.
        if (!string.IsNullOrEmpty(lineContent))
        {
            lineContents.Add(lineContent);
        }
        // -1 marks either more than one line or none.
        m_FirstRowWidth = lineContents.Count == 1 ? lineContentWith : -1;
        return new List<string>[] {lineContents, motionList};
    }
}

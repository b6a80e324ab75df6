/// <summary>
/// 聊天panel 带滚动列表
/// 2014-7-10
/// </summary>

using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Text;
using UnityEngine;

/// <summary>
/// Keeps a pool of chat item objects split between m_UsedList and m_UnusedList. Each refresh
/// returns every item to the unused list, takes one item per message and lays out its text, emote
/// sprites, VIP badge, voice bubble and horn frame. It then stacks the used items vertically and
/// hides the rest.
/// </summary>
public class ChatUI_ScreenList : MonoBehaviour
{

    [SerializeField]
    private GameObject chatItemPrefab;

    [SerializeField]
    private FriendUI_OptionList friendOptionList;

    [SerializeField]
    private ChatPanelType chatPanelType = ChatPanelType.BigWindow;

    [SerializeField]
    private ChatType m_ChatType = ChatType.Up;

    /// <summary>
    /// Holds a wrapped-line width from the most recent ParseText call. RefreshList passes it to
    /// SetHornEffect for the same message, so a message's horn frame must be set up after that
    /// message is parsed and before the next one is.
    /// </summary>
    private float m_ContentLength = 0;

    /// <summary>
    /// When true, each rebuilt item gets a BoxCollider sized to its text. AddVoice also receives
    /// this flag.
    /// </summary>
    [SerializeField]
    private bool m_NeedItemCollider = true;

    /// <summary>
    /// Holds the items shown by the current refresh, in message order. HandleUsedItems places the
    /// last one at the start position and stacks the earlier ones away from it.
    /// </summary>
    private List<ChatUI_ContentItem> m_UsedList = new List<ChatUI_ContentItem>();

    /// <summary>
    /// Holds idle items, which HandleUnusedItems hides. GetOneItem takes from here and instantiates
    /// the prefab only when this list is empty.
    /// </summary>
    private List<ChatUI_ContentItem> m_UnusedList = new List<ChatUI_ContentItem>();

    /// <summary>
    /// Static, so it is loaded from StaticData on the first refresh of any instance and then
    /// shared. ParseText and AddMotion both check emote ids against it.
    /// </summary>
    static List<short> m_MotionIDList = null;

    void Awake()
    {
        // Pre-creates 20 hidden items, the same count RefreshList keeps at most, so a normal
        // refresh does not instantiate anything.
        for (int i = 0; i < 20; i++)
        {
            GameObject chatObj = NGUITools.AddChild(gameObject, chatItemPrefab);
            ChatUI_ContentItem cuI = chatObj.GetComponent<ChatUI_ContentItem>();
            m_UnusedList.Add(cuI);
            cuI.gameObject.SetActive(false);
        }        
    }
    /// <summary>
    /// 刷新大聊天窗口
    /// </summary>
    public void RefreshBigWindowList(ChatChannel channelID)
    {
        if (chatItemPrefab == null)
        {
            Debug.LogError("ChatPanelType or chatPrefab can not be null!");
            return;
        }
        // Big window layout: items start at Y 0, lines are 650 units wide, the font is 24 and
        // items are 3 units apart.
        RefreshList(ChatData.GetChatsBigWindow(channelID), 0, 3, 650, 24);
    }
    /// <summary>
    /// 刷新小喇叭窗口
    /// </summary>
    public void RefreshHornWindowList()
    {
        if (chatItemPrefab == null)
        {
            Debug.LogError("ChatPanelType or chatPrefab can not be null!");
            return;
        }
        // Horn window layout: 320-unit lines, font 18 and a wider 8-unit gap between items.
        RefreshList(ChatData.GetSmallWindChatsHorn(), 0, 8, 320, 18);
    }
    /// <summary>
    /// 刷新高空聊天窗口
    /// </summary>
    public void RefreshSmallWindowList()
    {
        if (chatItemPrefab == null)
        {
            Debug.LogError("ChatPanelType or chatPrefab can not be null!");
            return;
        }
        // Small window layout: the same line width and font as the horn window, but only 3 units
        // between items.
        RefreshList(ChatData.GetSmallWindChats(), 0, 3, 320, 18);
    }  

    /// <summary>
    /// 刷新列表
    /// </summary>
    /// <param name="list"></param>
    /// <param name="startPosY">起始位置Y</param>
    /// <param name="spacing">间距</param>
    /// <param name="screenWidth">屏幕宽度</param>
    /// <param name="fontScale">字大小</param>
    private void RefreshList(List<ChatInfo> list, float startPosY, float spacing, float screenWidth, int fontScale)
    {
        if (m_MotionIDList == null)
        {
            m_MotionIDList = StaticData.ChatMotionMgr.GetMotionIDs();
        }
        // Shortens the list object it is given, removing from the front until 20 entries remain.
        // No copy is made here.
        while (list.Count > 20)
        {
            list.RemoveAt(0);
        }

        // Every item goes back to the unused list first, so GetOneItem can hand back the item that
        // already shows a given message.
        ResetAllItems();
        foreach (ChatInfo info in list)
        {
            ChatUI_ContentItem cuI = GetOneItem(info);
            // An item that still holds this message keeps its existing layout and skips the
            // rebuild. It is still repositioned by HandleUsedItems.
            if(cuI.CurChatInfo == null || cuI.CurChatInfo != info)
            {
                string txt = info.Txt;
                float realScreenWidth = screenWidth;
                // Global and World messages lose ChatParam.BigHornScale.x from each line's width.
                if (info.Channel == (int)ChatChannel.Global || info.Channel == (int)ChatChannel.World)
                {
                    realScreenWidth -= ChatParam.BigHornScale.x;
                }
                // Returns four lists: the wrapped lines, then the emote, VIP and voice entries.
                List<string>[] results = ParseText(txt, realScreenWidth, fontScale, info);

                List<string> lines = results[0];
                cuI.InitData(info, lines, fontScale);
                // Only the big window gives its items the friend option list.
                if ((int)chatPanelType == (int)ChatPanelType.BigWindow)
                {
                    cuI.m_FriendOptionList = friendOptionList;
                }
                AddText(cuI.ContentLabel, lines, info, fontScale);
                if (m_NeedItemCollider)
                {
                    BoxCollider boxCollider = cuI.gameObject.GetComponent<BoxCollider>();
                    if (boxCollider != null)
                    {
                        // Uses the full screenWidth rather than the reduced width. Height is lines
                        // × font + spacing/2; for example, 2 lines at font 24 with spacing 3 give
                        // 49.5.
                        boxCollider.center = new Vector3(screenWidth / 2f, 0, -0.25f);
                        boxCollider.size = new Vector3(screenWidth, lines.Count * fontScale + spacing / 2f, 0);
                    }
                    else
                    {
                        // If there is no BoxCollider yet, NGUI's helper adds a widget collider
                        // instead of sizing one here.
                        NGUITools.AddWidgetCollider(cuI.gameObject);
                    }
                }
                List<string> listMotion = results[1];
                AddMotion(cuI, lines, listMotion, fontScale);
                List<string> listVIP = results[2];
                AddVIP(cuI, lines, listVIP, fontScale);

                // The horn frame appears only for World messages whose horn type has a content
                // effect. All other messages have the three horn sprites hidden, so a reused item
                // does not keep an earlier frame.
                if (info.Channel == (int)ChatChannel.World)
                {
                    ChatHornInfo hornInfo = StaticData.EffectInfoMgr.GetChatHornInfoByType(info.HornType);
                    if (hornInfo != null && !string.IsNullOrEmpty(hornInfo.m_HornContentEffect))
                    {
                        SetHornEffect(cuI, hornInfo.m_HornContentEffect, m_ContentLength, fontScale, lines.Count);
                    }
                    else
                    {
                        cuI.HornContentSprite.gameObject.SetActive(false);
                        cuI.HornContent_TL.gameObject.SetActive(false);
                        cuI.HornContent_BR.gameObject.SetActive(false);
                    }
                }
                else
                {
                    cuI.HornContentSprite.gameObject.SetActive(false);
                    cuI.HornContent_TL.gameObject.SetActive(false);
                    cuI.HornContent_BR.gameObject.SetActive(false);
                }

                List<string> listVoice = results[3];
                AddVoice(cuI, lines, listVoice, fontScale, m_NeedItemCollider);
            }            
        }
        // Runs for every used item, including those not rebuilt above, because an item's place in
        // the list can change between refreshes.
        HandleUsedItems(startPosY, spacing, fontScale);
        HandleUnusedItems();
    }

    /// <summary>
    /// 表情处理
    /// </summary>
    /// <param name="item"></param>
    /// <param name="lineContents"></param>
    /// <param name="motions"></param>
    private void AddMotion(ChatUI_ContentItem item, List<string> lineContents, List<string> motions, float fontScale)
    {
        item.DisableAll();
        // Each entry is "id|line|x" from ParseText. The id is checked again here because ParseText
        // records any numeric #…# token, even one missing from m_MotionIDList.
        foreach (string info in motions)
        {
            string[] splitInfo = info.Split(new char[1] { '|' });
            string motionIDStr = splitInfo[0];
            int line = string.IsNullOrEmpty(splitInfo[1]) ? 0 : int.Parse(splitInfo[1]);
            float posX = string.IsNullOrEmpty(splitInfo[2]) ? 0 : float.Parse(splitInfo[2]);

            short motionID;
            if (!short.TryParse(motionIDStr, out motionID) || !m_MotionIDList.Contains(motionID))
            {
                Debug.LogError("Can not find motion id," + motionIDStr);
                continue;
            }
            CChatMotionInfo motionInfo = StaticData.ChatMotionMgr.GetMotionByID(motionID);
            if (motionInfo == null)
            {
                Debug.LogError("motionInfo can not be null");
                continue;
            }
            UIAtlas atlas = UIAtlasLoader.GetUIAtlas(motionInfo.AtlasName);
            if (atlas == null)
            {
                Debug.LogError("Atlas: " + motionInfo.AtlasName + " not exist");
                continue;
            }
            UISprite sprite = null;
            // Reuses the item's sprites in order through m_OccupyCount and adds a new sprite only
            // when all existing ones are taken.
            if (item.m_ItemSprites.Count > 0 && item.m_OccupyCount < item.m_ItemSprites.Count)
            {
                sprite = item.m_ItemSprites[item.m_OccupyCount++];
                sprite.atlas = atlas;
                sprite.spriteName = motionInfo.SpriteName;
                sprite.gameObject.SetActive(true);
            }
            else
            {
                sprite = NGUITools.AddSprite(item.gameObject, atlas, motionInfo.SpriteName);
                item.m_ItemSprites.Add(sprite);
                item.m_OccupyCount++;
            }


            sprite.transform.localPosition = new Vector3(posX + fontScale / 2f + item.ContentLabel.transform.localPosition.x, 
                                                         (lineContents.Count - 1) * fontScale / 2f - line * fontScale, -1);
            sprite.transform.localScale = new Vector3(fontScale, fontScale, 1);
            sprite.pivot = UIWidget.Pivot.Center;

        }
    }
    /// <summary>
    /// 文字处理
    /// </summary>
    /// <param name="label"></param>
    /// <param name="lineContents"></param>
    /// <param name="info"></param>
    /// <param name="fontScale"></param>
    private void AddText(UILabel label, List<string> lineContents, ChatInfo info, float fontScale)
    {
        label.font = GlobalValue.s_UIFont;
        label.transform.localScale = new Vector3(fontScale, fontScale, 1f);
        StringBuilder sb = new StringBuilder();
        // Joins the lines with '\n', so the label shows exactly the wrapping ParseText computed.
        for (int i = 0; i < lineContents.Count; i++)
        {
            if (i == 0)
            {
                sb.Append(lineContents[i]);
            }
            else
            {
                sb.Append('\n' + lineContents[i]);
            }
        }
        label.text = sb.ToString();
    }
    /// <summary>
    /// 分析聊天框编码
    /// </summary>
    /// <param name="chatContent"></param>
    /// <param name="screenWidth"></param>
    /// <returns></returns>
    private List<string>[] ParseText(string chatContent, float screenWidth, float fontScale, ChatInfo info)
    {
        string strVoiceSec = string.Empty;
        string strVoiceUrl = string.Empty;
        // For voice messages, the regex captures the URL after "@12345@" and the seconds after
        // "&voiceSecond=". The text is cut where the URL begins, which keeps the marker, and "
        // <sec>''" is appended. For example, "hi@12345@u&voiceSecond=5" becomes "hi@12345@ 5''".
        if (info.m_nIsVoice)
        {
            Regex esrListVoice = new Regex("@12345@(?<url>.+)&voiceSecond=(?<sec>.+)");
            Match match = esrListVoice.Match(chatContent);
            string url = match.Groups["url"].Value;
            strVoiceSec = match.Groups["sec"].Value;
            strVoiceUrl = url;
            int mark = chatContent.IndexOf(url);
            // If the regex does not match, url is empty and IndexOf returns 0, so the text is left
            // uncut.
            if (mark != -1 && mark != 0)
                chatContent = chatContent.Substring(0, mark);
            chatContent = chatContent + " " + strVoiceSec + "''";
        }
        List<string> lines = new List<string>();
        List<string> listMotion = new List<string>();
        List<string> listVIP = new List<string>();
        List<string> listVoice = new List<string>();
        string oneLine = string.Empty;
        float lineWidth = 0;
        int line = 0;        
        int index = 0;
        string strVip = string.Empty;
        m_ContentLength = 0;
        // Each pass consumes one character or one whole token, measures its width and wraps before
        // it if it does not fit in screenWidth.
        while (index < chatContent.Length)
        {
            float charWidth = 0;
            bool isMatchMotion = false;
            short motionID = 0;
            bool isMatch = false;
            ushort juese_vip_level = 0;
            int beginIndex = index;
            bool isMatchVoice = false;
            ushort voicemark = 0;
            string str = chatContent[index].ToString();
            string checkStr = chatContent[index].ToString();

            // A "#digits#" token is an emote. checkStr is widened to the whole token so that index
            // can skip past it.
            if (checkStr == '#'.ToString() && index + 1 < chatContent.Length)
            {
                int indexEnd = chatContent.IndexOf('#', index + 1);
                if (indexEnd != -1)
                {
                    string shortMotionID = chatContent.Substring(index + 1, indexEnd - index - 1);
                    isMatchMotion = short.TryParse(shortMotionID, out motionID);
                    checkStr = chatContent.Substring(index, indexEnd - index + 1);
                }
            }
            else if (checkStr == '&'.ToString() && index + 1 < chatContent.Length)
            {
                // A "&n&" token is read only when info.NeedShowVIP accepts strVip, the raw text
                // consumed so far.
                bool isYourVip = info.NeedShowVIP(strVip);
                if (isYourVip)
                {
                    int indexEnd = chatContent.IndexOf('&', index + 1);
                    if (indexEnd != -1)
                    {
                        string shortJueSeVipLevel = chatContent.Substring(index + 1, indexEnd - index - 1);
                        isMatch = ushort.TryParse(shortJueSeVipLevel, out juese_vip_level);
                        if (isMatch)
                        {
                            // The parsed number minus 12345 must fall between 1 and
                            // VIPData.Instance.VIPMaxLevel. Otherwise the '&' is treated as a
                            // plain character.
                            juese_vip_level -= 12345;
                            checkStr = chatContent.Substring(index, indexEnd - index + 1);
                            if (juese_vip_level <= 0 || juese_vip_level > VIPData.Instance.VIPMaxLevel)
                            {
                                isMatch = false;
                            }
                        }
                    }
                }
            }
            else if (checkStr == '@'.ToString() && index + 1 < chatContent.Length && strVoiceSec != string.Empty && info.m_nIsVoice)
            {
                int indexEnd = chatContent.IndexOf('@', index + 1);
                if (indexEnd != -1)
                {
                    string shortVoiceMark = chatContent.Substring(index + 1, indexEnd - index - 1);
                    isMatchVoice = ushort.TryParse(shortVoiceMark, out voicemark);
                    checkStr = chatContent.Substring(index, indexEnd - index + 1);
                }
            }
            
            // A recognised token is replaced in the line by a placeholder string that reserves
            // room for the sprite drawn over it. Emotes use ChatParam.MotionStr. VIP badges fill
            // 68 units and voice bubbles fill GetVoiceBgWidth(seconds); both are scaled by
            // fontScale.
            if (isMatchMotion && m_MotionIDList.Contains(motionID))//表情处理
            {
                charWidth = ChatParam.MotionStrWidth * fontScale;
                str = ChatParam.MotionStr;
                index += checkStr.Length;
            }
            else if (isMatch)//VIP处理
            {
                ChatParam.CalcNeedFillString(68f, ref str, ref charWidth);
                charWidth *= fontScale;
                index += checkStr.Length;
            }
            else if (isMatchVoice && voicemark == 12345)//语音
            {
                int second = 0;
                int.TryParse(strVoiceSec, out second);
                float voiceWidth = GetVoiceBgWidth(second);
                ChatParam.CalcNeedFillString(voiceWidth, ref str, ref charWidth);
                charWidth *= fontScale;
                index += checkStr.Length;
            }
            else
            {
                // A plain character's width is its uncolored printed width times fontScale.
                charWidth = GlobalValue.s_UIFont.CalculatePrintedSize(chatContent[index].ToString(),
                            false, UIFont.SymbolStyle.Uncolored).x * fontScale;
                ++index;
            }

            float remainWidth = screenWidth - lineWidth;
            // The line wraps when the next piece does not fit. m_ContentLength takes the width of
            // the finished line.
            if (remainWidth < charWidth)
            {
                lines.Add(oneLine);
                oneLine = string.Empty;
                m_ContentLength = lineWidth;
                lineWidth = 0;
                ++line;
            }

            // Records the line index and the x offset where the token starts, after any wrap, as a
            // "|"-joined string. AddMotion, AddVIP and AddVoice parse these strings back.
            if (isMatchMotion)
            {
                string motionInfo = motionID + "|" + line + "|" + lineWidth;
                listMotion.Add(motionInfo);
            }
            else if (isMatch)
            {
                string VIPInfo = juese_vip_level + "|" + line + "|" + lineWidth;
                listVIP.Add(VIPInfo);
            }
            else if (isMatchVoice)
            {
                string voiceInfo = voicemark + "|" + line + "|" + lineWidth + "|" + strVoiceSec +"|"+ strVoiceUrl;
                listVoice.Add(voiceInfo);
            }

            oneLine += str;
            lineWidth += charWidth;
            // Adds the raw consumed text, token included, so later NeedShowVIP checks see the
            // original characters rather than placeholders.
            strVip += chatContent.Substring(beginIndex, index - beginIndex);
            
        }

        // m_ContentLength ends as the width of the last wrapped line, or of the final line if that
        // is wider. For line widths 300, 310 and 100 the result is 310.
        if (lineWidth > m_ContentLength)
        {
            m_ContentLength = lineWidth;
        }
        // Keeps the trailing partial line, if any.
        if (!string.IsNullOrEmpty(oneLine))
        {
            lines.Add(oneLine);
        }        
        return new List<string>[4] {lines, listMotion,listVIP,listVoice};
    }

    #region 管理ChatItem池

    /// <summary>
    /// 重置所以聊天条目至未使用状态
    /// </summary>
    private void ResetAllItems()
    {
        // Pops from the end and inserts at the front, so the unused list keeps the previous
        // display order ahead of the items that were already idle.
        while (m_UsedList.Count > 0)
        {
            ChatUI_ContentItem item = m_UsedList[m_UsedList.Count - 1];
            m_UsedList.RemoveAt(m_UsedList.Count - 1);
            m_UnusedList.Insert(0, item);
        }
    }

    /// <summary>
    /// 获取一个聊天条目
    /// </summary>
    /// <returns></returns>
    private ChatUI_ContentItem GetOneItem(ChatInfo info)
    {
        ChatUI_ContentItem cuI = null;
        if (m_UnusedList.Count > 0)
        {
            // Prefers an item whose CurChatInfo Equals this message, otherwise takes the first
            // unused item.
            foreach(ChatUI_ContentItem item in m_UnusedList)
            {
                if(info.Equals(item.CurChatInfo))
                {
                    cuI = item;
                    break;
                }
            }
            if(cuI == null)
            {
                cuI = m_UnusedList[0];
            }
            m_UnusedList.Remove(cuI);
            m_UsedList.Add(cuI);
            cuI.gameObject.SetActive(true);
        }
        else
        {
            // When the pool is empty, a new item is instantiated and goes straight to the used
            // list, which grows the pool.
            GameObject chatObj = NGUITools.AddChild(gameObject, chatItemPrefab);
            cuI = chatObj.GetComponent<ChatUI_ContentItem>();
            m_UsedList.Add(cuI);
        }
        return cuI;
    }
    /// <summary>
    /// 处理已使用的聊天条目
    /// </summary>
    private void HandleUsedItems(float startPosY, float spacing, int fontScale)
    {
        float lastPosY = 0;
        float lastCount = 0;
        // Walks from the last item to the first, stacking each one away from startPosY.
        for (int i = m_UsedList.Count - 1; i >= 0; i--)
        {
            ChatUI_ContentItem item = m_UsedList[i];
            float curPosY = 0;
            if (i == (m_UsedList.Count - 1))
            {
                // Uses integer division, which is exact for the even font sizes used here. For
                // example, 2 lines at font 24 with startPosY 0 give y 24.
                curPosY = startPosY + item.m_LineContents.Count * fontScale / 2;
            }
            else
            {
                // The distance between centers is the two items' half heights plus spacing.
                // Continuing the example, a 1-line item gives (1+2)·24/2 + 3 + 24 = 63.
                curPosY = (item.m_LineContents.Count + lastCount) * fontScale / 2f + spacing + lastPosY;
            }
            // Up places items at positive y and Down at negative y. Any other ChatType leaves
            // positions unchanged.
            if(m_ChatType == ChatType.Up)
            {
                item.transform.localPosition = Vector3.up * curPosY;
            }
            else if(m_ChatType == ChatType.Down)
            {
                item.transform.localPosition = (-Vector3.up) * curPosY;
            }
            
            lastPosY = curPosY;
            lastCount = item.m_LineContents.Count;
        }
    }

    /// <summary>
    /// 处理未使用的聊天条目
    /// </summary>
    private void HandleUnusedItems()
    {
        foreach (ChatUI_ContentItem item in m_UnusedList)
        {
            item.transform.localPosition = Vector3.zero;
            item.gameObject.SetActive(false);
        }
    }

    #endregion
    private void AddVIP(ChatUI_ContentItem item, List<string> lineContents, List<string> listVIP, float fontScale)
    {
        // Sizes are relative to font 24. At font 18 the scale is 0.75, so the badge is 51×21.
        float scale = fontScale / 24f;
        // Hidden first. Since an item has only one VIPSprite, the last VIP entry wins.
        item.VIPSprite.gameObject.SetActive(false);
        foreach (string info in listVIP)
        {
            string[] sInfo = info.Split(new char[1] { '|' });
            string juese_vip_levelStr = sInfo[0];
            int line = string.IsNullOrEmpty(sInfo[1]) ? 0 : int.Parse(sInfo[1]);
            float posX = string.IsNullOrEmpty(sInfo[2]) ? 0 : float.Parse(sInfo[2]);

            ushort juese_vip_level = 0;
            bool isMatch = ushort.TryParse(juese_vip_levelStr, out juese_vip_level);
            if (isMatch && juese_vip_level > 0)
            {
                item.VIPSprite.gameObject.SetActive(true);
                item.VIPSprite.spriteName = VIPData.GetVIPSpriteName(true, juese_vip_level);

                // Centers the badge over its 68-unit placeholder, using the same line y formula as
                // AddMotion.
                item.VIPSprite.transform.localPosition = new Vector3(posX + (68f * scale) / 2f + item.ContentLabel.transform.localPosition.x,
                                                                     (lineContents.Count - 1) * fontScale / 2f - (line * fontScale), -1);
                item.VIPSprite.transform.localScale = new Vector3(68f * scale, 28 * scale, 1);
                item.VIPSprite.pivot = UIWidget.Pivot.Center;

                item.SetVIPParticle(juese_vip_level);
            }

        }
    }

    /// <summary>
    /// 语音播放
    /// </summary>
    /// <param name="item"></param>
    /// <param name="lineContents"></param>
    /// <param name="listVoice"></param>
    private void AddVoice(ChatUI_ContentItem item, List<string> lineContents, List<string> listVoice, float fontScale, bool needCollider)
    {
        // Uses the same font-24 scaling as AddVIP, with a bubble height of 26 units before
        // scaling.
        float scale = fontScale / 24f;
        foreach (string info in listVoice)
        {
            string[] splitInfo = info.Split(new char[1] { '|' });
            string motionIDStr = splitInfo[0];
            int line = string.IsNullOrEmpty(splitInfo[1]) ? 0 : int.Parse(splitInfo[1]);
            float posX = string.IsNullOrEmpty(splitInfo[2]) ? 0 : float.Parse(splitInfo[2]);
            string second = splitInfo[3];
            string url = splitInfo[4];
            int second_int = 0;
            int.TryParse(second, out second_int);
            item.VoiceBg.gameObject.SetActive(true);
            item.VoiceBg.transform.localPosition = new Vector3(posX + GetVoiceBgWidth(int.Parse(second)) * scale / 2f + item.ContentLabel.transform.localPosition.x,
                (lineContents.Count - 1) * fontScale / 2f - (line * fontScale),0);
            item.VoiceBg.transform.localScale = new Vector3(GetVoiceBgWidth(int.Parse(second)) * scale, 26 * scale,1);
            item.VoiceBg.pivot = UIWidget.Pivot.Center;
            Vector3 spritePos = item.VoiceBg.transform.localPosition;
            // Moves the voice icon and its animation to the bubble's left side: the center x minus
            // half the bubble width plus the icon's width.
            float halfbgW = item.VoiceBg.transform.localScale.x / 2f - item.VoiceSprite.transform.localScale.x;
            spritePos.x = spritePos.x - halfbgW;
            item.VoiceSprite.transform.localPosition = spritePos;
            item.VocieAnimation.transform.localPosition = spritePos;
            // Passes the URL, seconds and collider flag on to the item.
            item.SetVoiceInfo(url, second_int, needCollider);
        }
    }

    private float GetVoiceBgWidth(int second)
    {
        // Seconds are capped at 60. The width is 45 + 2 per second, so 10 s gives 65 and anything
        // over 60 s gives 165.
        if (second > 60)
            second = 60;
        float basewidth = 45;
        return basewidth + second * 2f;
    }

    // 设置喇叭特效
    private void SetHornEffect(ChatUI_ContentItem item, string spritename, float length, float fontscale, int linecount)
    {
        if (null != item && !string.IsNullOrEmpty(spritename))
        {
            item.HornContentSprite.gameObject.SetActive(true);
            item.HornContent_TL.gameObject.SetActive(true);
            item.HornContent_BR.gameObject.SetActive(true);

            item.HornContentSprite.spriteName = spritename;
            item.HornContent_TL.spriteName = spritename + "_1";
            item.HornContent_BR.spriteName = spritename + "_2";

            // Reads the body sprite's natural size from its atlas.
            Vector3 v1 = GlobalFunc.SpriteScale(item.HornContentSprite.atlas, item.HornContentSprite.spriteName);
            float contentheight = fontscale * linecount;
            // The body height is the natural height when the text fits within it, otherwise the
            // text height plus 8. For example, 2 lines at font 24 give 48; with a 40-unit sprite
            // that becomes 56.
            if (contentheight <= v1.y)
            {
                contentheight = v1.y;
            }
            else
            {
                contentheight = contentheight + 8;
            }
            // Makes the body 10 units wider than m_ContentLength.
            item.HornContentSprite.transform.localScale = new Vector3(length + 10, contentheight, 1);
            item.HornContent_TL.transform.localScale = GlobalFunc.SpriteScale(item.HornContent_TL.atlas, item.HornContent_TL.spriteName);
            item.HornContent_BR.transform.localScale = GlobalFunc.SpriteScale(item.HornContent_BR.atlas, item.HornContent_BR.spriteName);

            //背景的坐标
            Vector3 pos = item.HornContentSprite.transform.localPosition;
            pos.x = item.HornSprite.transform.localPosition.x - 5;
            pos.y = 0;
            item.HornContentSprite.transform.localPosition = pos;

            // 上部
            Vector3 pos_tl = pos;
            // Puts the "_1" corner half its width left of the body's x, flush with the lower edge.
            pos_tl.x = pos.x - item.HornContent_TL.transform.localScale.x / 2;
            pos_tl.y = -(item.HornContentSprite.transform.localScale.y / 2 - item.HornContent_TL.transform.localScale.y / 2);
            item.HornContent_TL.transform.localPosition = pos_tl;

            // 下部
            Vector3 pos_br = pos;
            // Puts the "_2" corner past the body's full width, flush with the upper edge.
            pos_br.x = pos.x + item.HornContentSprite.transform.localScale.x + item.HornContent_BR.transform.localScale.x / 2;
            pos_br.y = item.HornContentSprite.transform.localScale.y / 2 - item.HornContent_BR.transform.localScale.y / 2;
            item.HornContent_BR.transform.localPosition = pos_br;

            // label处理
            item.ContentLabel.effectStyle = UILabel.Effect.Outline;
            item.ContentLabel.effectColor = GetColorHelp(0, 5, 217);
            item.ContentLabel.color = Color.white;

        }
        else
        {
            item.HornContentSprite.gameObject.SetActive(false);

            // label处理
            item.ContentLabel.effectStyle = UILabel.Effect.None;
            item.ContentLabel.color = GetColorHelp(88, 199, 255);
        }
    }

    /// <summary>
    /// Converts 0–255 components to Unity's 0–1 range with full alpha; for example, 88 becomes
    /// about 0.345.
    /// </summary>
    private Color GetColorHelp(float r, float g, float b)
    {
        float newR = r / 255f;
        float newG = g / 255f;
        float newB = b / 255f;

        return new Color(newR, newG, newB, 1f);
    }

    /// <summary>
    /// Only items in the used list are told to end their voice.
    /// </summary>
    public void StopAllVoice()
    {
        for(int i=0; i<m_UsedList.Count; i++)
        {
            m_UsedList[i].EndVoice();
        }
    }

    /// <summary>
    /// Only BigWindow is compared in the shown code.
    /// </summary>
    private enum ChatPanelType
    {
        BigWindow = 0,
        HornWindow = 1,
        SmallWindow = 2,
    }
}

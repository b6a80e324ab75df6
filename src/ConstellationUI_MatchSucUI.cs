/*
 * Fills the constellation match-success panel for both players, loads both portraits, and after a
 * delay asks the server to enter the constellation room. InitMatchData is a coroutine. It writes
 * the other player's data from the ConstellationMatchSucInfo and the local player's data from
 * NewPlayer.MainPlayer. It then drives SetImage for the other role and afterwards for itself. The
 * two role-id fields are shared with ReleaseTexture, which frees the small textures of the pair
 * loaded last time, so they are released before the new ids are stored. Finally the enter-room
 * request is restarted by name with a six-second delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
///塔罗牌匹配完成界面
/// </summary>
public class ConstellationUI_MatchSucUI : MonoBehaviour {
    [SerializeField]
    UITexture m_selfPic;
    [SerializeField]
    UILabel m_selfName;
    [SerializeField]
    UILabel m_selfLevel;
    [SerializeField]
    UILabel m_selfConstellation;
    [SerializeField]
    UISprite m_selfSprite;
    [SerializeField]
    GameObject m_selfLoading;

    [SerializeField]
    UITexture m_otherPic;
    [SerializeField]
    UILabel m_otherName;
    [SerializeField]
    UILabel m_otherLevel;
    [SerializeField]
    UILabel m_otherConstellation;
    [SerializeField]
    UISprite m_otherSprite;
    [SerializeField]
    GameObject m_otherLoading;

    [SerializeField]
    UISprite m_matchRateGe;
    [SerializeField]
    UISprite m_matchRateShi;
    [SerializeField]
    UISprite m_matchRateBai;

    [SerializeField]
    UILabel m_monologue;

    

    uint m_otherRoleId;
    uint m_selfRoleId;

    /// <summary>
    /// Tip keys for the twelve constellations, indexed directly by the 0-based constellation value;
    /// a value outside 0 to 11 throws IndexOutOfRangeException where it is used.
    /// </summary>
    private string[] constell = { "All_Constell_1", "All_Constell_2", "All_Constell_3", "All_Constell_4", "All_Constell_5", "All_Constell_6", "All_Constell_7", "All_Constell_8", "All_Constell_9", "All_Constell_10", "All_Constell_11", "All_Constell_12" };

    /// <summary>
    /// Uses the ids stored by the previous InitMatchData; before any run both fields are 0.
    /// </summary>
    public void ReleaseTexture()
    {
        PhotoLoader.ReleaseLocalTexture(m_otherRoleId, PhotoType.Small);
        PhotoLoader.ReleaseLocalTexture(m_selfRoleId, PhotoType.Small);
    }

    /// <summary>
    /// Must be driven as a coroutine by the caller; if MainPlayer or its RoleAttr is null nothing
    /// is shown and only an error is logged.
    /// </summary>
    public IEnumerator InitMatchData(ConstellationMatchSucInfo info)
    {
        // Releases the previous pair first, while m_otherRoleId and m_selfRoleId still hold the
        // old ids; both are overwritten further down.
        ReleaseTexture();

        NewPlayer player = NewPlayer.MainPlayer;

        if (player != null && player.RoleAttr != null)
        {
            //对方
            m_otherName.text = info.m_strRoleName;
            m_otherLevel.text = info.m_nLevel.ToString();
            m_otherConstellation.text = SystemTips.GetTipsContent(constell[(int)info.m_nConstellation]);

            //自己
            m_selfName.text = player.RoleAttr.RoleName;
            m_selfLevel.text = player.RoleAttr.Level.ToString();
            m_selfConstellation.text = SystemTips.GetTipsContent(constell[(int)player.RoleAttr.Constellation]);

            //匹配度设置
            int rate = info.m_nMatchRate;

            // The rate is drawn with digit sprites named by their value. For 87 the ones sprite
            // gets zudui_shuzi_7, the tens sprite zudui_shuzi_8 and the hundreds sprite is hidden;
            // for 5 the tens sprite shows 0. Exactly 100 shows a 1 in the hundreds sprite and two
            // zeros. Above 100 only an error is logged and the sprites keep what they showed
            // before.
            if (rate > 100)
            {
                Debug.LogError("rate is bigger than 100%");
            }
            else if (rate == 100)
            {
                m_matchRateGe.spriteName = "zudui_shuzi_0";
                m_matchRateShi.spriteName = "zudui_shuzi_0";

                m_matchRateBai.gameObject.SetActive(true);
                m_matchRateBai.spriteName = "zudui_shuzi_1";
            }
            else
            {
                m_matchRateGe.spriteName = "zudui_shuzi_" + rate % 10;
                m_matchRateShi.spriteName = "zudui_shuzi_" + rate / 10;

                m_matchRateBai.gameObject.SetActive(false);
            }

            //独白
            m_monologue.text = info.m_strWishWords;

            //对方图像
            m_otherRoleId = info.m_nRoleID;
            // Steps the nested enumerator by hand, one step per frame; values it yields are not
            // passed on, so this loop only paces it frame by frame. The self image starts only
            // after the other one has finished.
            IEnumerator itor = SetImage(m_otherRoleId, m_otherPic, m_otherSprite, m_otherLoading);
            while (itor.MoveNext())
            {
                yield return null;
            }

            //自己图像
            m_selfRoleId = player.RoleAttr.RoleID;
            itor = SetImage(m_selfRoleId, m_selfPic, m_selfSprite, m_selfLoading);

            while (itor.MoveNext())
            {
                yield return null;
            }
            // Stopping by name first cancels a pending request from an earlier InitMatchData, so
            // one run leaves at most one delayed enter-room message; the string must match the one
            // given to StartCoroutine.
            StopCoroutine("RequestTryEnterRoom");
            StartCoroutine("RequestTryEnterRoom", 6f);
        }
        else
        {
            Debug.LogError("Init constellation ui failed.MainPlayer can not be null.");
        }
    }

    //请求进入塔罗牌房间
    IEnumerator RequestTryEnterRoom(float time)
    {
        // The match flag is set only after the delay, right before the enter-room message is sent.
        yield return new WaitForSeconds(time);

        ConstellationLobbyData.m_isMatchSuc = true;

        //尝试进入塔罗牌房间
        GameMsg_C2S_EnterConstellationRoom msg = new GameMsg_C2S_EnterConstellationRoom();

        MainLogic.SendMsg(msg);
    }


    #region logic

    public IEnumerator SetImage(uint roleId, UITexture m_PhotoTexture, UISprite m_PhotoSprite, GameObject m_PhotoLoading)
    {
        // Each call starts in the placeholder state: sprite on, texture off, loading indicator on;
        // the indicator is turned off at the end on every path.
        m_PhotoSprite.gameObject.SetActive(true);
        m_PhotoTexture.gameObject.SetActive(false);
        m_PhotoLoading.SetActive(true);
        IEnumerator itor = null;
        // The digest comes from the cached file named after the Big photo type (role 42 gives 42_
        // plus that type's byte value and .lwp), while the download and the lookups below use the
        // Small type.
        string imageName = roleId + "_" + (byte)PhotoType.Big;
        PhotoLoader downloadBig = new PhotoLoader();
        string strMd5 = XQMD5.GetFileMd5String(GlobalValue.s_ImageDir + imageName + ".lwp");
        itor = downloadBig.DownloadPhoto(roleId, PhotoType.Small, strMd5);

        while (itor.MoveNext())
        {
            yield return null;
        }

        // If no small texture exists locally after the download, or loading it yields no
        // PhotoInfo, the placeholder sprite stays.
        if (PhotoLoader.JudgeHasTextureLocal(roleId, PhotoType.Small))
        {
            itor = PhotoLoader.LoadTextureLocal(roleId, PhotoType.Small);
            while (itor.MoveNext())
            {
                yield return null;
            }
            PhotoInfo smallInfo = PhotoLoader.GetLocalTexture(roleId, PhotoType.Small);
            if (smallInfo != null)
            {
                m_PhotoSprite.gameObject.SetActive(false);
                m_PhotoTexture.gameObject.SetActive(true);
                m_PhotoTexture.mainTexture = smallInfo.m_Texture;
                m_PhotoTexture.MakePixelPerfect();
            }
            else
            {
                m_PhotoSprite.gameObject.SetActive(true);
                m_PhotoTexture.gameObject.SetActive(false);
            }
        }
        else
        {
            m_PhotoSprite.gameObject.SetActive(true);
            m_PhotoTexture.gameObject.SetActive(false);
        }
        m_PhotoLoading.SetActive(false);
    }

    #endregion
}

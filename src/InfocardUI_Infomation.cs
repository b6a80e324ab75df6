using UnityEngine;
using System.Collections;

public class InfocardUI_Infomation : MonoBehaviour
{
    [SerializeField]
    InfocardUI_Control      m_Control = null;

    [SerializeField]
    UILabel                 m_PlayerConstellation = null;
    [SerializeField]
    UILabel                 m_PlayerLev = null;
    [SerializeField]
    UILabel                 m_PlayerLoc = null;
    [SerializeField]
    UILabel                 m_PlayerSign = null;
    [SerializeField]
    UILabel                 m_DanceGroup = null;
    [SerializeField]
    UILabel                 m_CoupleName = null;
    [SerializeField]
    UILabel                 m_CoupleDate = null;
    [SerializeField]
    UILabel                 m_CoupleWord = null;
	[SerializeField]
	UILabel					m_CoupleDateWord = null;
	[SerializeField]
    UISprite                m_ConsIcon = null;
    [SerializeField]
    UISprite                m_ExpBar = null;

    [SerializeField]
    UISprite                m_PhotoSprite = null;
    [SerializeField]
    UITexture               m_PhotoTexture = null;
    [SerializeField]
    GameObject              m_PhotoLoading = null;

    /// <summary>
    /// Set by InitInfo and read by the click handlers, so they stay zero until a card has been
    /// filled.
    /// </summary>
    uint                    m_PlayerID = 0;
    uint                    m_DanceGroupID = 0;
    uint                    m_CoupleID = 0;

    public void InitInfo(PlayerCardInfo info)
    {
        m_PlayerID              = info.m_nRoleID;
        m_PlayerConstellation.text = SystemTips.GetTipsContent( NewPlayer.MainPlayer.RoleAttr.GetConstellationByID( info.m_nConstellation ) );
        // The sprite suffix is the constellation ID plus 2, so ID 3 gives "xingzuo_5".
        m_ConsIcon.spriteName = "xingzuo_" + (info.m_nConstellation+2).ToString();
        m_PlayerLev.text        = "Lv " + info.m_nLev.ToString();
        SetExpBarLength((float)info.m_nExp, NewPlayer.MainPlayer.RoleAttr.GetTotalExpByLev(info.m_nLev));
        SetLocation(info.m_strLineName, info.m_nRoomId, info.m_nState);
        m_PlayerSign.text = info.m_strSign;
        m_DanceGroupID          = info.m_nDanceGroupId;
        // A dance group ID of 0 means no group, and the label is cleared.
        if (m_DanceGroupID != 0)
        {
            m_DanceGroup.text       = info.m_strDanceGroup;
        }
        else
        {
            m_DanceGroup.text       = string.Empty;
        }
        
        m_CoupleID              = info.m_nCoupleRoleId;
        if (m_CoupleID != 0)
        {
            m_CoupleName.text       = info.m_strCoupleRoleName;
            // A positive wedding date selects the married texts and shows that date. Otherwise the
            // couple date is shown with the not-married texts. Either value goes through
            // GlobalFunc.GetDateTimeByInt32From1970 and is formatted as yyyy-MM-dd.
            if (info.m_nWeddingDate > 0)
            {
		        m_CoupleWord.text = SystemTips.GetTipsContent( "Couple_WordHasMarried" );
				m_CoupleDateWord.text = SystemTips.GetTipsContent( "Couple_DateHasMarried" );
				m_CoupleDate.text	    = GlobalFunc.GetDateTimeByInt32From1970((int)info.m_nWeddingDate).ToString("yyyy-MM-dd");
            }
            else
            {
		        m_CoupleWord.text = SystemTips.GetTipsContent( "Couple_WordNotMarry" );
				m_CoupleDateWord.text = SystemTips.GetTipsContent( "Couple_DateNotMarry" );
				m_CoupleDate.text	    = GlobalFunc.GetDateTimeByInt32From1970((int)info.m_nCoupleDate).ToString("yyyy-MM-dd");
            }
        }
        else
        {
            m_CoupleName.text       = string.Empty;
            m_CoupleDate.text       = string.Empty;
		    m_CoupleWord.text = SystemTips.GetTipsContent( "Couple_WordNotMarry" );
			m_CoupleDateWord.text = SystemTips.GetTipsContent( "Couple_DateNotMarry" );
		}

        StartCoroutine(SetImage(m_PlayerID));
    }

    void SetExpBarLength(float exp, float totalExp)
    {
        float newScaleX = 0;
        // Zero experience hides the bar and keeps a small nonzero width instead of 0.
        if (exp == 0)
        {
            newScaleX = 0.01f;
            m_ExpBar.gameObject.SetActive(false);
        }
        else
        {
            m_ExpBar.gameObject.SetActive(true);
            // Experience is capped at the level total, so the width stays between 0 and 90.
            // Example: 300 of 1200 gives 300/1200*90 = 22.5.
            if (exp > totalExp)
            {
                exp = totalExp;
            }
            newScaleX = exp/totalExp*90;
        }
        m_ExpBar.transform.localScale = new Vector3(newScaleX, 5, 1);
    }

    void SetLocation(string lineName, int room, byte state)
    {
        string numRoom = string.Empty;
		string roomState = string.Empty;
        // The room number is padded to three digits (7 becomes "007") and followed by a state
        // text: state 3 picks the gaming text and any other value the waiting text. A room of 0 or
        // less leaves only the line name.
        if ( room > 0 )
        {
            numRoom = room.ToString( "D3" );
            if ( state == 3 )
            {
                roomState = SystemTips.GetTipsContent( "All_Gaming" );
			}
			else
			{
				roomState = SystemTips.GetTipsContent( "All_Waiting" );
			}
		}
        m_PlayerLoc.text = lineName + numRoom + roomState;
    }

    /// <summary>
    /// Shows the default sprite and the loading marker, then runs the small-photo download with the
    /// MD5 of the local file. If a local small texture exists it is loaded. The texture replaces
    /// the sprite only when loading returned one. The loading marker is hidden at the end on every
    /// path.
    /// </summary>
    public IEnumerator SetImage(uint roleId)
    {
        m_PhotoSprite.gameObject.SetActive(true);
        m_PhotoTexture.gameObject.SetActive(false);
        m_PhotoLoading.SetActive(true);

        var itor = null as IEnumerator;
        // The local file name is the role ID, an underscore and 0; role 1234 gives "1234_0", read
        // with the ".lwp" suffix.
        string imageName    = roleId.ToString() + "_" + ((byte)0).ToString(); 

        PhotoLoader downloadBig  = new PhotoLoader();
        
        var strMd5          = XQMD5.GetFileMd5String(GlobalValue.s_ImageDir + imageName + ".lwp");
        itor                = downloadBig.DownloadPhoto(roleId, PhotoType.Small, strMd5);
        while(itor.MoveNext())
        {
            yield return null;
        }

        if (PhotoLoader.JudgeHasTextureLocal(roleId, PhotoType.Small))
        {
         // Load Small Texture
            itor = PhotoLoader.LoadTextureLocal(roleId, PhotoType.Small);
            while(itor.MoveNext())
            {
                yield return null;
            }

            var smallInfo       = PhotoLoader.GetLocalTexture(roleId, PhotoType.Small);
            if (smallInfo != null)
            {
                m_PhotoSprite.gameObject.SetActive(false);
                m_PhotoTexture.gameObject.SetActive(true);
                m_PhotoTexture.mainTexture = smallInfo.m_Texture;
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

    public void ReleaseImage(uint roleId)
    {
        PhotoLoader.ReleaseLocalTexture(roleId, PhotoType.Small);
    }


    void OnClickFindBtn()
    {
        m_Control.RequestFindPlayer(m_PlayerID);
    }

    void OnClickDanceGroup()
    {
        // Dance group requests are sent only when the card has a group.
        if (m_DanceGroupID != 0)
        {
            m_Control.RequestShowDanceGroup(m_DanceGroupID);
        }
    }

    void OnShowImageClickEvent()
    {
        // Opens the photo view for the player whose card is shown.
        UIMgr.ShowUISync(UIFlag.UI_PhotoScan, m_PlayerID);
    }
}

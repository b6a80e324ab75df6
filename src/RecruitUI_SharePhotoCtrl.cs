/*
 * Fills the share poster with the main player's name, a fixed area text, the server name (or a
 * fallback text when it is empty) and the invite code. It then loads the background texture by
 * name through ExtraLoader, step by step. With no main player, nothing is filled and no texture is
 * loaded. It also exposes the poster camera and the world positions of two dock transforms, which
 * RecruitUI_Ctrl passes to the capture as its corner points.
 */
using UnityEngine;
using System.Collections;

public class RecruitUI_SharePhotoCtrl : MonoBehaviour
{
    [SerializeField]
    private UILabel m_NameLabel;
    [SerializeField]
    private UILabel m_AreaLabel;
    [SerializeField]
    private UILabel m_ServerLabel;
    [SerializeField]
    private UILabel m_InvitationCodeLabel;
    [SerializeField]
    private UITexture m_BGTexture;
    [SerializeField]
    private Camera m_SharePhotoCamera;
    [SerializeField]
    private Transform m_RoleCameTLDock;
    [SerializeField]
    private Transform m_RoleCamBRDock;

    private string mstrBGName = "jihuomahaibao";

    public void ReleaseBGTexture()
    {
        // Clears the texture reference before ExtraLoader releases it, so the UI no longer points
        // at the released texture.
        m_BGTexture.mainTexture = null;
        ExtraLoader.ReleaseLoadingTexture(mstrBGName);
    }

    public IEnumerator InitSharePhoto()
    {
        NewPlayer player = NewPlayer.MainPlayer;
        if (player != null)
        {
            m_NameLabel.text = player.RoleAttr.RoleName;

            m_AreaLabel.text = SystemTips.GetTipsContent("Recruit_Area_Android");

            string serverName = player.RoleAttr.PlayerServerName;
            m_ServerLabel.text = string.IsNullOrEmpty(serverName) ?
                SystemTips.GetTipsContent("Recruit_Server_Other") : serverName;

            m_InvitationCodeLabel.text = RecruitData.m_strInviteCode;

            IEnumerator itor = ExtraLoader.LoadLoadingTexture(mstrBGName);
            while (itor.MoveNext())
            {
                yield return null;
            }

            Texture tex = ExtraLoader.GetLoadingTexture(mstrBGName);
            // The background is set only if loading produced a texture; otherwise the previous
            // texture stays.
            if (tex != null)
            {
                m_BGTexture.mainTexture = tex;
            }
        }
    }

    public Camera GetSharePhotoCamera()
    {
        return m_SharePhotoCamera;
    }

    public Vector3 GetRoleCamTopLeftDock()
    {
        return m_RoleCameTLDock.position;
    }

    public Vector3 GetRoleCamBottomRightDock()
    {
        return m_RoleCamBRDock.position;
    }
}

/*
 * Shows one achievement icon from the icon_chengjiu atlas, using the plain icon name when earned
 * and the name with "_1" appended when not, then rescales the sprite object. It remembers the last
 * ID and earned flag and does nothing when asked for the same pair again, so pooled items are
 * cheap to refresh.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InfocardUI_AchieveItem : MonoBehaviour 
{
    [SerializeField]
    private UISprite m_AchieveIcon;

    private ushort m_AchieveID;

    private bool m_AchieveGet;

    public IEnumerator SetAchieveItemInfo(ushort achieveID,bool achGet)
    {    
        // An ID of 0 never counts as cached, because 0 is also the field's unset default.
        if(m_AchieveID == 0 || m_AchieveID != achieveID || m_AchieveGet != achGet)
        {
            // The pair is stored before the lookup, so a repeat call with the same values does
            // nothing even if this call found no data or no atlas.
            m_AchieveID = achieveID;
            m_AchieveGet = achGet;

            CAchieveInfo info = StaticData.AchieveInfoMgr.GetByID(achieveID);
            if (info != null)
            {       
                // The atlas load is stepped to completion, yielding a frame per step, before the
                // atlas is fetched.
                var itor = UIAtlasLoader.LoadUIAtlasAsync("icon_chengjiu");
                while (itor.MoveNext())
                    yield return null;

                UIAtlas achieveAtlas = UIAtlasLoader.GetUIAtlas("icon_chengjiu");
                if (achieveAtlas != null)
                {
                    m_AchieveIcon.atlas = achieveAtlas;
                    if(achGet)
                    {
                        m_AchieveIcon.spriteName = info.m_strIcon;
                    }
                    else
                    {
                        // Unearned achievements use a separate sprite whose name is the icon name
                        // with the suffix _1.
                        m_AchieveIcon.spriteName = info.m_strIcon +"_1";
                    }
                
                    var spriteScale = GlobalFunc.SpriteScale(m_AchieveIcon.atlas, m_AchieveIcon.spriteName);
                    m_AchieveIcon.gameObject.transform.localScale = spriteScale;
                }
                else
                {
                    Debug.LogError("Atlas: icon_chengjiu not exist");
                }
            }
        }
    }
}

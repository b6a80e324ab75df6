/*
 * Shows an item icon for an announcement picture. The string is parsed as an item id, the item's
 * atlas is loaded asynchronously one step per frame, and the sprite is scaled with
 * GlobalFunc.SpriteScale.
 */
using UnityEngine;
using System.Collections;

public class AnnounPicture : MonoBehaviour 
{
    [SerializeField]
    private UISprite m_Icon;
	
    public IEnumerator SetIcon(string iconName)
    {
        int id = 0;
        // A non-numeric name, or an id for which GetByID returns null, leads to the hide branch,
        // which yields nothing and finishes at once.
        bool res = int.TryParse(iconName, out id);
        CItemInfo itemInfo = new CItemInfo();
        if (res)
        {
            itemInfo = StaticData.ItemDataMgr.GetByID((ushort)id);
        }
        else
        {
            itemInfo = null;
        }

        if (m_Icon != null && itemInfo != null)
        {
            var itor = UIAtlasLoader.LoadUIAtlasAsync(itemInfo.m_strAtlas);
            while (itor.MoveNext())
            {
                yield return null;
            }
            UIAtlas picAtlas = UIAtlasLoader.GetUIAtlas(itemInfo.m_strAtlas);
            if (picAtlas != null)
            {
                m_Icon.atlas = picAtlas;
                m_Icon.spriteName = itemInfo.m_strIcon;
                Vector3 sc = GlobalFunc.SpriteScale(m_Icon.atlas, m_Icon.spriteName);
                m_Icon.transform.localScale = sc;
            }
            else
            {
                Debug.LogError("Atlas: " + itemInfo.m_strAtlas + " not exist");
            }
            // The icon is made visible even when the atlas was missing, keeping whatever sprite it
            // had before.
            m_Icon.gameObject.SetActive(true);
        }
        else
        {
            m_Icon.gameObject.SetActive(false);
        }
    }
}

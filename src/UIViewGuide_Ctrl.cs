/*
 * A guide panel that closes by deactivating itself. Each ViewGuideItem, when clicked, switches to
 * the guide for its serialized song mode on MainGame.maingame.
 */
using UnityEngine;

public class UIViewGuide_Ctrl : MonoBehaviour
{
    private void OnClick_Close()
    {
        ShowGameSetting(false);
    }
    
    public void ShowGameSetting(bool bShow)
    {
        gameObject.SetActive(bShow);
    }
}


public class ViewGuideItem : MonoBehaviour
{
    [SerializeField]
    SongMode m_SongMode;

    private void OnClick()
    {
        MainGame.maingame.StartCoroutine(MainLogic.SwitchToGuide(m_SongMode));
    }
}

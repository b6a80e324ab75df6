/*
 * Holds one player's slot on the stage loading panel: a name label and a fill sprite that shows
 * progress.
 */
using UnityEngine;

public class Loading_StageItem : MonoBehaviour
{
    [SerializeField]
    private UILabel m_NameLabel;
    [SerializeField]
    private UISprite m_ProgressSprite;

    [HideInInspector]
    public byte m_CurProgressVal;

	void Start()
	{
		GlobalFunc.SetFont (gameObject);
		
        //设置初始进度为0%
        m_ProgressSprite.fillAmount = 0f;
	}

    public void RefreshProgress(byte progressVal)
    {
        // Progress is a percent, so a value of 45 gives a fill of 0.45.
        m_ProgressSprite.fillAmount = progressVal / 100f;
        m_CurProgressVal = progressVal;
    }

    public void RefreshName(string strName)
    {
        m_NameLabel.text = strName;
    }

    public void ResetData()
    {
        // Reactivates a slot that Hide may have turned off earlier.
        gameObject.SetActive(true);
        m_NameLabel.text = string.Empty;
        m_ProgressSprite.fillAmount = 0;

    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}

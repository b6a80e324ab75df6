/*
 * Search popup for mall goods. Confirming hides it and passes the typed text to
 * UIMallControl.ProcSearchGoodsName. Cancelling clears the text first, so the mall receives an
 * empty string.
 */
using UnityEngine;

public class UIMall_SearchGoods: MonoBehaviour {
	
	[SerializeField] UIMallControl m_UIMallCtrl;
	[SerializeField] UIInput m_inputText;

	
	// Use this for initialization
	void Start () {
		GlobalFunc.SetFont(this.gameObject);
	}
	
	void InitWnd()
	{
		m_inputText.text = string.Empty;
	}
	
	void OnConfirmClick(GameObject obj)
	{
		gameObject.SetActive(false);
		OnHideUI();
	}
	
	void OnCancelClick(GameObject obj)
	{
		m_inputText.text = string.Empty;
		gameObject.SetActive(false);
		OnHideUI();
	}
	
	void OnHideUI()
	{
		m_UIMallCtrl.ProcSearchGoodsName( m_inputText.text);
	}
}

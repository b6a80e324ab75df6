/*
 * Shows a good's item name and its count or duration label from MallUtil.GetStrSelIndex, filled in
 * by the Init coroutine one frame after it starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class RowGoods : MonoBehaviour
{

    [SerializeField]
	UILabel  goodsName;    
	[SerializeField]
	UILabel  number;

	public IEnumerator Init(MallGood goods){
		yield return null;
		goodsName.text = goods.m_ItemInfo.m_strName;
		number.text = MallUtil.GetStrSelIndex(goods);
	}

	void Start () {		
		GlobalFunc.SetFont(this.gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

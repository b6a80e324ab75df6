 /*
  * Lists a reward row for each cached level and updates a row when a claim succeeds. OnShowWnd
  * rebuilds the list through InitUI, which hides every pooled row and hands rows out again in key
  * order through OccupyItem, so old rows are reused before new ones are cloned. Handlers
  * registered in Start take the claim replies sent from UCVIPRewardItem: success refreshes the
  * matching row, and failure shows a tip box.
  */
 using System.Collections.Generic;
 using UnityEngine;

 public class UI_UCVIPControl : UIWnd
 {
         [SerializeField] private UISimpleGrid mGrid;
         [SerializeField] private GameObject UCVIP_Item;
         /// <summary>
         /// Number of pooled rows handed out since the last HideAll. Rows at or above this index
         /// are free.
         /// </summary>
         private int mOccupyCount = 0;
         private List<UCVIPRewardItem> mItemList = new List<UCVIPRewardItem>();
         [SerializeField] private UILabel mcurrentLevel;
         
         void Start()
         {
             NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GainUCVIPRewardSuc, OnGetUCVIPExpRewardSuc);
             NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GainUCVIPRewardFail, OnGetUCVIPExpRewardFail);
         }

         public override void OnShowWnd(WndData wndData)
         {
             InitUI();
             mcurrentLevel.text = UCVIPData.getInstance().UCVIPLevel + string.Empty;
             base.OnShowWnd(wndData);
         }

         private void HideAll()
         {
             foreach (var VARIABLE in mItemList)
             {
                 VARIABLE.gameObject.SetActive(false);
             }
             mOccupyCount = 0;
         }

         void InitUI()
         {
             HideAll();
             SortedDictionary<int, UCVIPInfo> dic = UCVIPData.getInstance().UCVIPCacheDic;
             // SortedDictionary yields keys in ascending order. With levels 3, 1 and 2, the first
             // pooled row gets level 1, the second gets level 2 and the third gets level 3.
             foreach (var i in dic.Keys)
             {
                 UCVIPInfo info = dic[i];
                 if (info != null)
                 {
                     UCVIPRewardItem item = OccupyItem();
                     item.gameObject.SetActive(true);
                     if (item != null)
                     {
                         item.InitUI(info.mLevel,info.mStatus);
                     }
                 }
                 else
                 {
                     // A null entry logs its key and uses up no row.
                     Debug.LogError("cant find UCVIPInfo,level = "+i);
                 }
             }
         }
    
         UCVIPRewardItem OccupyItem()
         {
             UCVIPRewardItem ret = null;
             // Reuses the next free pooled row. Once all are taken, the template row is cloned at
             // the template's position and rotation.
             if (mItemList.Count > 0 && mOccupyCount < mItemList.Count)
             {
                 ret = mItemList[mOccupyCount];
                 mOccupyCount++;
             }
             else
             {
                 GameObject objItem = (GameObject)UnityEngine.Object.Instantiate(UCVIP_Item, UCVIP_Item.transform.position, UCVIP_Item.transform.rotation);
                 if (objItem != null)
                 {
                     UCVIPRewardItem item = objItem.GetComponent<UCVIPRewardItem>();
                     if (item != null)
                     {
                         ret = item;
                         mGrid.AddItemToGrid(objItem);
                         GlobalFunc.SetFont(objItem);
                         mItemList.Add(item);
                         mOccupyCount++;
                     }
                     else
                     {
                         // A clone without the row component is destroyed and null is returned,
                         // and neither the pool nor the count grows.
                         GameObject.Destroy(objItem.gameObject);
                     }
                 }
             }
             return ret;
         }
         
         #region ====================消息回调===============

         void OnGetUCVIPExpRewardSuc(GameMsgBase msg)
         {
             GameMsg_S2C_GetUCVIPRewardSuc  reward = (GameMsg_S2C_GetUCVIPRewardSuc)msg;
             foreach (var VARIABLE in mItemList)
             {
                 // Hidden pooled rows can still hold levels from an earlier build, so only active
                 // rows are matched. The status is reread from UCVIPData, and the loop stops after
                 // the first row it refreshes.
                 if (VARIABLE.gameObject.activeSelf && reward.mLevel == VARIABLE.Level)
                 {
                     UCVIPInfo info = UCVIPData.getInstance().GetUCVIPInfo(VARIABLE.Level);
                     if (info != null)
                     {
                         VARIABLE.RefreshItem(info.mStatus);
                         break;
                     }
                 }
             }
         }
         void OnGetUCVIPExpRewardFail(GameMsgBase msg)
         {
             GameMsg_S2C_GetUCVIPRewardFail fail = (GameMsg_S2C_GetUCVIPRewardFail)msg;
             // For this one error key, the OK button also leads to the first-recharge window.
             // Every other error just shows its tip text.
             if (fail.errorStr.Equals("Did_not_complete_the_first_recharge_can_not_receive_awards"))
             {
                 TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(fail.errorStr), OnClickTipsOK);
             }
             else
             {
                 TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(fail.errorStr));
             }
         }

         void OnClickTipsOK()
         {
             // Opens the first-recharge window, then hides this one by its own UIID.
             UIMgr.ShowUISync(UIFlag.UI_FirstRecharge);
             UIMgr.HideUI(UIID);
         }
    
         #endregion
         
         void OnClickClose()
         {
             UIMgr.HideUI(UIID);
         }
 }

/*
 * Reminder window whose buttons close it, or open the chat mall cart with one goods type and close
 * it.
 */
using System.Collections.Generic;

public class PersonalBoard_CoupleRemind: UIWnd
{
    void OnClickCloseButton()
    {
        UIMgr.HideUI(UIID);
    }

    void OnClickNowGo()
    {
        List<ushort> goodsType = new List<ushort>();
        goodsType.Add(31017);

        CartControl.CallMallCart(CartControl.CartType.Chat, goodsType);
        UIMgr.HideUI(UIID);
    }
}

/*
 * Looks up system tip text by id through SystemTipsMgr. In the overload that takes parameters,
 * placeholders {#1}, {#2} and so on are replaced with the matching array element. Element 0 is
 * never used, and a null element leaves its placeholder unchanged.
 */
using System;
using UnityEngine;


public class SystemTips
{
    public SystemTips()
    {
    }

    public static string GetTipsContent(string id)
    {
        return SystemTipsMgr.GetSysTip(id);
    }

    public static string GetTipsContent(string id, params string[] arParam)
    {
        string sContent = SystemTipsMgr.GetSysTip(id);

        if (arParam != null)
        {
            for (int i = 1; i < arParam.Length; i++)
            {
                if (arParam[i] != null)
                {
                    string tempStr = "{#" + i.ToString() + "}";
                    sContent = sContent.Replace(tempStr, arParam[i]);
                }
            }
        }
        return sContent;
    }
}

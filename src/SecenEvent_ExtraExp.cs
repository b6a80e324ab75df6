/*
 * Shows an experience-gain effect over the title of the amusement player named by the event's role
 * ID, if that player exists.
 */
using UnityEngine;

public class SecenEvent_ExtraExp : MonoBehaviour 
{
    #region Public 
    public void OnAddExtraExp( AmusementEventParam_ExtraExp param )
    {
        NewPlayer player = AmusementData.GetAmusementPlayerById(param.m_RoleID);
        if (player != null && player.RoleTitle != null)
        {
            player.RoleTitle.AddExpEffect(param.m_Exp);
        }
    }
    #endregion
}

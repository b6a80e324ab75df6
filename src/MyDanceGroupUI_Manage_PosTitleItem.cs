/*
 * Labels itself with the title of the position chosen in the Inspector and exposes that position
 * to callers.
 */
using UnityEngine;

public class MyDanceGroupUI_Manage_PosTitleItem : MonoBehaviour {

    [SerializeField]
    private UILabel m_PosTitle = null;
    [SerializeField]
    private PositionLev m_Position;

#region 其它

    public PositionLev Position {
        get {
            return this.m_Position;
        }
    }

    public void SetPosTitle() 
    {
        // The enum is cast to byte because GetPositionTitle takes the byte position code, the same
        // kind of value members carry in m_nPosition.
        this.m_PosTitle.text = MyDanceGroupData.GetPositionTitle((byte)this.m_Position);
    }

#endregion
	
	
}

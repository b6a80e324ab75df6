/*
 * Decodes hot-recommendation groups from a network buffer and keeps them in a static map keyed by
 * sex. Each group is a name plus a list of goods ids. SerializeData empties the map, then reads
 * two blocks in a fixed order, Male first and Female second. Each block is a ushort count followed
 * by that many groups. GetNextHotCommend walks one sex's groups in a cycle by moving an index that
 * the caller owns.
 */
using System.Collections.Generic;

public class CHotCommend
{
    //组合名字
    private string m_strName = string.Empty;

    //商品列表（该组合下的所有商品有限列表）
    private List<ushort> m_listGoods = new List<ushort>();

    public CHotCommend()
    {
    }

    public string CommendName 
    {
        get 
        {
            return m_strName;
        }
        set 
        {
            m_strName = value;
        }
    }

    public List<ushort> ListGoods
    {
        get{ return m_listGoods; }
    }

    public void ClearData()
    {
        m_strName = string.Empty;
        m_listGoods.Clear();
    }

    /// <summary>
    /// Returns false only for a null buffer. Ids are appended to whatever ListGoods already holds,
    /// so the list is not reset here; SerializeData always decodes into a new instance.
    /// </summary>
    public bool doDecode(NetReadBuffer DataIn)
    {
        if (DataIn == null)
        {
            return false;
        }

        this.m_strName = DataIn.GetPerfixString();

        ushort count = DataIn.GetUShort();
        // Counts down from the ushort count but reads exactly count ids, and Add keeps them in
        // stream order. A count of 0 reads no ids.
        for (ushort i = count; i > 0; i--)
        {
            ushort id_Item = DataIn.GetUShort();
            ListGoods.Add(id_Item);
        }
        return true;
    }
}

public class CMallCommendData
{
    public CMallCommendData()
    {
    }


    //推荐信息
    private static Dictionary<Sex_Type, Dictionary<ushort, CHotCommend>> s_dicHotCommendGoods = new Dictionary<Sex_Type, Dictionary<ushort, CHotCommend>>();

    public bool HasData(Sex_Type sexType)
    {
        if (!s_dicHotCommendGoods.ContainsKey(sexType))
        {
            return false;
        }
        Dictionary<ushort, CHotCommend> dic = s_dicHotCommendGoods[sexType];
        if (dic.Count == 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// ClearData must run first, because Dictionary.Add at the two sex keys throws
    /// ArgumentException when the key is still present from an earlier call.
    /// </summary>
    public static void SerializeData(NetReadBuffer DataIn)
    {
        //先清除数据
        ClearData();
        
        //两类性别相关信息
        Dictionary<ushort , CHotCommend> pro_basic = new Dictionary<ushort,CHotCommend>();
        ushort count_basic = DataIn.GetUShort();
        for (ushort i = 0; i < count_basic; i++)
        {
            CHotCommend proMessage = new CHotCommend();
            proMessage.doDecode(DataIn);
            // Keys are 0..count-1 in the order the groups were read, which lets GetNextHotCommend
            // index the groups directly by position.
            pro_basic.Add(i, proMessage);
        }
        s_dicHotCommendGoods.Add(Sex_Type.Male , pro_basic);

        Dictionary<ushort , CHotCommend> pro_destroyer = new Dictionary<ushort,CHotCommend>();
        count_basic = DataIn.GetUShort();
        for (ushort i = 0; i < count_basic; i++)
        {
            CHotCommend proMessage = new CHotCommend();
            proMessage.doDecode(DataIn);
            pro_destroyer.Add(i, proMessage);
        }
        s_dicHotCommendGoods.Add(Sex_Type.Female, pro_destroyer);
    }

	//index need a copy
    public static CHotCommend GetNextHotCommend(Sex_Type sexType , ref ushort usIndex)
    {
        if (!s_dicHotCommendGoods.ContainsKey(sexType))
        {
            return null;
        }
        Dictionary<ushort, CHotCommend> dic = s_dicHotCommendGoods[sexType];
        if (dic.Count == 0)
        {
            return null;
        }
        // The index is advanced before the lookup and wraps to 0 past the end. With 3 groups:
        // index 0 returns group 1, and index 2 becomes 3, which is >= Count, so it wraps and
        // returns group 0. An index of 65535 also wraps to 0 through the ushort cast.
        usIndex = (ushort)(usIndex + 1);
        if ( usIndex < 0 || usIndex >= dic.Count )
        {
            usIndex = 0;
        }
        return dic[usIndex];
    }
    public static void DestroyData()
    {
		ClearData();
    }

	/// <summary>
	/// Empties each group's own name and goods before dropping the map itself.
	/// </summary>
	private static void ClearData()
	{
		foreach (Dictionary<ushort, CHotCommend> dic in s_dicHotCommendGoods.Values)
		{
			foreach (CHotCommend culture in dic.Values)
			{
				culture.ClearData();
			}
		}
		s_dicHotCommendGoods.Clear();
	}
}

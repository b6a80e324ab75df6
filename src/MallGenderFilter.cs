/*
 * Holds one gender filter in static state, shared by all callers, where Sex_Type.None means no
 * filtering.
 */
using UnityEngine;

public class MallGenderFilter {
	//属性
	private static Sex_Type						s_GenderFilter;
	public static Sex_Type GenderFilter
	{
		get { return s_GenderFilter; }
		set { s_GenderFilter = value; }
	}

	//接口
	public static void ClearGenderFilter()
	{
		s_GenderFilter = Sex_Type.None;
	}

	public static bool IsCurrentSexGood( Sex_Type nGoodSexType )
	{
		if ( GenderFilter == Sex_Type.None )
		{
			return true;
		}
		
		// Goods marked None pass any filter.
		if ( nGoodSexType == Sex_Type.None || nGoodSexType == GenderFilter )
		{
			return true;
		}
		
		return false;
	}
}

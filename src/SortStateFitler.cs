/*
 * Keeps one sort state in static storage; ResetDefault sets it back to SortType_Begin.
 */
using UnityEngine;

public class SortStateFitler {
	//属性
	private static SortType						s_SortState;
	public static SortType SortState
	{
		get { return s_SortState; }
		set { s_SortState = value; }
	}

	//接口
	public static void ResetDefault()
	{
		s_SortState = SortType.SortType_Begin;
	}
}

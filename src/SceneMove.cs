using UnityEngine;

public enum SceneMove
{
	None = -1,
	WeddingOut = 0,			//婚礼场景
	/// <summary>
	/// Amusement and WaitingRoom take 1 and 2 implicitly, so inserting a member above them
	/// renumbers both.
	/// </summary>
	Amusement,				//节目休闲场景
	WaitingRoom,			//准备房(3,4,5,6人组队中)
}

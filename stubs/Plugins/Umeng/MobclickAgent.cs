// Replacement for the Umeng analytics SDK's MobclickAgent: nothing is reported here.
using UnityEngine;

public class MobclickAgent : MonoBehaviour
{
	public static void onEvent(string eventId)
	{
	}
}

// Replacement for NGUI's UIDrawCall: only its clipping modes are used.
using UnityEngine;

public class UIDrawCall : MonoBehaviour
{
	public enum Clipping
	{
		None,
		HardClip,
		AlphaClip,
		SoftClip,
	}
}

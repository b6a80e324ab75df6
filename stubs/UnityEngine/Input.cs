// Stand-in for the Unity engine: Input, whose state the example and the tests set.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Escape = 27
	}

	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Stationary = 2,
		Ended = 3,
		Canceled = 4
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		// Keys pressed in the current frame; EngineLoop.RunFrame empties it at the end of the frame.
		public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static Touch[] touches { get; set; } = new Touch[0];

		public static int touchCount
		{
			get { return touches.Length; }
		}

		public static Touch GetTouch(int index)
		{
			return touches[index];
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return keysDown.Contains(key);
		}
	}
}

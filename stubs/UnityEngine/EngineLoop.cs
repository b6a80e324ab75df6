// Stand-in for the Unity engine (not a Unity type): the frame loop that the example and the tests drive.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class EngineLoop
	{
		private struct PendingDestroy
		{
			public Object m_target;
			public float m_time;
		}

		internal static readonly List<GameObject> s_gameObjects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		private static readonly List<PendingDestroy> s_destroys = new List<PendingDestroy>();
		internal static bool s_inEndOfFrame;

		// Seconds one frame lasts.
		public static float Step = 1f / 30f;

		// One frame: pending Starts, Updates, coroutines, LateUpdates, audio and animation clocks, end-of-frame coroutines, then queued destroys.
		public static void RunFrame()
		{
			Time.Advance(Step);
			foreach (MonoBehaviour mb in s_behaviours.ToArray())
			{
				if (!mb.m_destroyed && mb.m_onEnabled && !mb.m_started)
				{
					mb.DoStart();
				}
			}
			CallAll("Update");
			StepCoroutines(false);
			CallAll("LateUpdate");
			AudioSource.AdvanceAll(Time.deltaTime);
			Animation.AdvanceAll(Time.deltaTime);
			s_inEndOfFrame = true;
			StepCoroutines(true);
			s_inEndOfFrame = false;
			Input.keysDown.Clear();
			foreach (PendingDestroy d in s_destroys.ToArray())
			{
				if (d.m_time <= Time.time)
				{
					s_destroys.Remove(d);
					DestroyNow(d.m_target);
				}
			}
		}

		// Destroys every object and starts the clock again (for tests).
		public static void Reset()
		{
			foreach (GameObject go in s_gameObjects.ToArray())
			{
				if (go.transform.parent == null)
				{
					DestroyNow(go);
				}
			}
			s_gameObjects.Clear();
			s_behaviours.Clear();
			s_coroutines.Clear();
			s_destroys.Clear();
			Time.Reset();
		}

		private static void CallAll(string message)
		{
			foreach (MonoBehaviour mb in s_behaviours.ToArray())
			{
				if (!mb.m_destroyed && mb.m_onEnabled && mb.m_started)
				{
					mb.CallMessage(message, null, false);
				}
			}
		}

		// Each coroutine moves at most once a phase; one waiting on another that ends in the phase moves in it too.
		private static void StepCoroutines(bool endOfFrame)
		{
			HashSet<Coroutine> moved = new HashSet<Coroutine>();
			bool again = true;
			while (again)
			{
				again = false;
				foreach (Coroutine c in s_coroutines.ToArray())
				{
					if (!moved.Contains(c) && c.IsReady(endOfFrame))
					{
						moved.Add(c);
						c.Advance();
						again = true;
					}
				}
			}
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine c in s_coroutines.ToArray())
			{
				if (c.m_owner == owner)
				{
					c.Stop();
				}
			}
		}

		internal static void QueueDestroy(Object target, float delay)
		{
			PendingDestroy d;
			d.m_target = target;
			d.m_time = Time.time + delay;
			s_destroys.Add(d);
		}

		internal static void DestroyNow(Object target)
		{
			if (ReferenceEquals(target, null) || target.m_destroyed)
			{
				return;
			}
			GameObject go = target as GameObject;
			if (go != null)
			{
				go.SetActive(false);
				if (go.transform.parent != null)
				{
					go.transform.SetParent(null, false);
				}
				DestroyTree(go);
				return;
			}
			if (target is Transform)
			{
				Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
				return;
			}
			Component c = target as Component;
			if (c != null)
			{
				DestroyComponent(c);
				c.m_gameObject.m_components.Remove(c);
				return;
			}
			target.m_destroyed = true;
		}

		private static void DestroyTree(GameObject go)
		{
			foreach (Transform child in go.transform.GetChildren())
			{
				DestroyTree(child.gameObject);
			}
			foreach (Component c in go.m_components.ToArray())
			{
				DestroyComponent(c);
			}
			go.m_destroyed = true;
			s_gameObjects.Remove(go);
		}

		private static void DestroyComponent(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				mb.Deactivate();
				StopCoroutines(mb);
				if (mb.m_awoken)
				{
					mb.CallMessage("OnDestroy", null, false);
				}
				s_behaviours.Remove(mb);
			}
			c.m_destroyed = true;
		}

		// Application.LoadLevel: every object not kept by DontDestroyOnLoad goes; the level's objects are the example's part.
		internal static void UnloadLevel()
		{
			foreach (GameObject go in s_gameObjects.ToArray())
			{
				if (go.transform.parent == null && !go.m_dontDestroyOnLoad)
				{
					DestroyNow(go);
				}
			}
		}
	}
}

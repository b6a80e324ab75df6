// Stand-in for the Unity engine: MonoBehaviour, its messages called by name, and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		private static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> s_methods = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();

		internal bool m_awoken;
		internal bool m_onEnabled;
		internal bool m_started;
		private int m_enabledFrame = int.MaxValue;

		internal void Activate()
		{
			if (!m_awoken)
			{
				m_awoken = true;
				CallMessage("Awake", null, false);
			}
			if (m_enabled && !m_onEnabled && !m_destroyed && m_gameObject.m_activeCached)
			{
				m_onEnabled = true;
				CallMessage("OnEnable", null, false);
				// A Start missed because the object was hidden through the frame after it was first
				// enabled runs as it is enabled again, before the caller goes on to use it.
				if (!m_started && m_enabledFrame < Time.frameCount)
				{
					DoStart();
				}
				m_enabledFrame = Math.Min(m_enabledFrame, Time.frameCount);
			}
		}

		internal void Deactivate()
		{
			if (m_onEnabled)
			{
				m_onEnabled = false;
				CallMessage("OnDisable", null, false);
			}
		}

		internal void DoStart()
		{
			m_started = true;
			object result = CallMessageResult("Start", null, false);
			if (result is IEnumerator)
			{
				StartCoroutine((IEnumerator)result);
			}
		}

		#region Messages
		private static MethodInfo[] FindMethods(Type type, string methodName)
		{
			Dictionary<string, MethodInfo[]> byName;
			if (!s_methods.TryGetValue(type, out byName))
			{
				byName = new Dictionary<string, MethodInfo[]>();
				s_methods[type] = byName;
			}
			MethodInfo[] found;
			if (!byName.TryGetValue(methodName, out found))
			{
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (m.Name == methodName && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters)
						{
							list.Add(m);
						}
					}
				}
				found = list.ToArray();
				byName[methodName] = found;
			}
			return found;
		}

		// Calls the method of that name (any visibility, 0 or 1 parameter); false when there is none.
		internal bool CallMessage(string methodName, object value, bool withValue)
		{
			bool found;
			CallMessage(methodName, value, withValue, out found);
			return found;
		}

		private object CallMessageResult(string methodName, object value, bool withValue)
		{
			bool found;
			return CallMessage(methodName, value, withValue, out found);
		}

		private object CallMessage(string methodName, object value, bool withValue, out bool found)
		{
			MethodInfo[] methods = FindMethods(GetType(), methodName);
			found = methods.Length > 0;
			if (!found)
			{
				return null;
			}
			MethodInfo method = null;
			foreach (MethodInfo m in methods)
			{
				ParameterInfo[] ps = m.GetParameters();
				bool fits = ps.Length == 0 ? value == null : (value == null ? !ps[0].ParameterType.IsValueType || withValue : ps[0].ParameterType.IsInstanceOfType(value));
				if (fits)
				{
					method = m;
					break;
				}
			}
			if (method == null)
			{
				method = methods[0];
			}
			object[] args = null;
			if (method.GetParameters().Length == 1)
			{
				Type pt = method.GetParameters()[0].ParameterType;
				args = new object[] { value ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null) };
			}
			try
			{
				return method.Invoke(this, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			catch (ArgumentException e)
			{
				Debug.LogError("Failed to call function " + methodName + " of class " + GetType().Name + ": " + e.Message);
			}
			return null;
		}
		#endregion

		#region Coroutines
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return StartCoroutine(routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			bool found;
			IEnumerator routine = CallMessage(methodName, value, value != null, out found) as IEnumerator;
			if (routine == null)
			{
				if (!found)
				{
					Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				}
				return null;
			}
			return StartCoroutine(routine, methodName);
		}

		private Coroutine StartCoroutine(IEnumerator routine, string methodName)
		{
			if (routine == null)
			{
				return null;
			}
			if (m_gameObject == null || !m_gameObject.m_activeCached)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(this, routine, methodName);
			EngineLoop.s_coroutines.Add(c);
			c.Advance();
			return c;
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in EngineLoop.s_coroutines.ToArray())
			{
				if (c.m_owner == this && c.m_methodName == methodName)
				{
					c.Stop();
				}
			}
		}

		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine c in EngineLoop.s_coroutines.ToArray())
			{
				if (c.m_owner == this && c.m_routine == routine)
				{
					c.Stop();
				}
			}
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null && routine.m_owner == this)
			{
				routine.Stop();
			}
		}

		public void StopAllCoroutines()
		{
			EngineLoop.StopCoroutines(this);
		}
		#endregion
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;

		public WaitForSeconds(float seconds)
		{
			m_Seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	// A running coroutine: a stack of nested enumerators and what the top one waits for.
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour m_owner;
		internal readonly IEnumerator m_routine;
		internal readonly string m_methodName;
		private readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
		private object m_wait;
		private float m_resumeTime;
		private int m_resumeFrame;
		internal bool m_done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			m_owner = owner;
			m_routine = routine;
			m_methodName = methodName;
			m_stack.Push(routine);
		}

		internal void Stop()
		{
			m_done = true;
			m_stack.Clear();
			EngineLoop.s_coroutines.Remove(this);
		}

		// Runs the routine until its next yield; the wait decides when the loop resumes it.
		internal void Advance()
		{
			while (m_stack.Count > 0 && !m_done)
			{
				IEnumerator top = m_stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					Stop();
					return;
				}
				if (m_done)
				{
					return;
				}
				if (!moved)
				{
					m_stack.Pop();
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator)
				{
					m_stack.Push((IEnumerator)y);
					continue;
				}
				m_wait = y;
				if (y is WaitForSeconds)
				{
					m_resumeTime = Time.time + ((WaitForSeconds)y).m_Seconds;
				}
				m_resumeFrame = y is WaitForEndOfFrame && !EngineLoop.s_inEndOfFrame ? Time.frameCount : Time.frameCount + 1;
				return;
			}
			Stop();
		}

		internal bool IsReady(bool endOfFrame)
		{
			if (m_done || (m_wait is WaitForEndOfFrame) != endOfFrame || Time.frameCount < m_resumeFrame)
			{
				return false;
			}
			if (m_wait is WaitForSeconds)
			{
				return Time.time >= m_resumeTime;
			}
			if (m_wait is Coroutine)
			{
				return ((Coroutine)m_wait).m_done;
			}
			if (m_wait is WWW)
			{
				return ((WWW)m_wait).isDone;
			}
			// Any other yielded object, such as an AsyncOperation, resumes here one frame after
			// the yield without waiting for it, while Unity keeps the coroutine waiting until that
			// operation is done.
			return true;
		}
	}
}

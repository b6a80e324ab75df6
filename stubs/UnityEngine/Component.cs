// Stand-in for the Unity engine: Component and Behaviour, forwarding to their GameObject.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_gameObject;

		public GameObject gameObject
		{
			// A destroyed component still gives the object it was on; Unity throws a
			// MissingReferenceException instead.
			get { return m_gameObject; }
		}

		public Transform transform
		{
			get { return m_gameObject.transform; }
		}

		public override string name
		{
			get { return m_gameObject != null ? m_gameObject.name : base.name; }
			set
			{
				if (m_gameObject != null)
				{
					m_gameObject.name = value;
				}
			}
		}

		public string tag
		{
			get { return m_gameObject.tag; }
			set { m_gameObject.tag = value; }
		}

		#region Components
		public Component GetComponent(Type type)
		{
			return m_gameObject.GetComponent(type);
		}

		public T GetComponent<T>()
		{
			return m_gameObject.GetComponent<T>();
		}

		public Component GetComponent(string type)
		{
			return m_gameObject.GetComponent(type);
		}

		public Component[] GetComponents(Type type)
		{
			return m_gameObject.GetComponents(type);
		}

		public T[] GetComponents<T>()
		{
			return m_gameObject.GetComponents<T>();
		}

		public Component GetComponentInChildren(Type type)
		{
			return m_gameObject.GetComponentInChildren(type);
		}

		public T GetComponentInChildren<T>()
		{
			return m_gameObject.GetComponentInChildren<T>();
		}

		public Component[] GetComponentsInChildren(Type type)
		{
			return m_gameObject.GetComponentsInChildren(type);
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			return m_gameObject.GetComponentsInChildren(type, includeInactive);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return m_gameObject.GetComponentsInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return m_gameObject.GetComponentsInChildren<T>(includeInactive);
		}

		public Collider collider
		{
			get { return m_gameObject.collider; }
		}

		public Renderer renderer
		{
			get { return m_gameObject.renderer; }
		}

		public Animation animation
		{
			get { return m_gameObject.animation; }
		}

		public AudioSource audio
		{
			get { return m_gameObject.audio; }
		}

		public Camera camera
		{
			get { return m_gameObject.camera; }
		}

		public Rigidbody rigidbody
		{
			get { return m_gameObject.rigidbody; }
		}

		public ParticleSystem particleSystem
		{
			get { return m_gameObject.particleSystem; }
		}
		#endregion

		#region Messages
		public void SendMessage(string methodName)
		{
			m_gameObject.SendMessage(methodName);
		}

		public void SendMessage(string methodName, object value)
		{
			m_gameObject.SendMessage(methodName, value);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			m_gameObject.SendMessage(methodName, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			m_gameObject.SendMessage(methodName, value, options);
		}

		public void SendMessageUpwards(string methodName)
		{
			m_gameObject.SendMessageUpwards(methodName);
		}

		public void SendMessageUpwards(string methodName, object value)
		{
			m_gameObject.SendMessageUpwards(methodName, value);
		}

		public void SendMessageUpwards(string methodName, SendMessageOptions options)
		{
			m_gameObject.SendMessageUpwards(methodName, options);
		}

		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
		{
			m_gameObject.SendMessageUpwards(methodName, value, options);
		}

		public void BroadcastMessage(string methodName)
		{
			m_gameObject.BroadcastMessage(methodName);
		}

		public void BroadcastMessage(string methodName, object parameter)
		{
			m_gameObject.BroadcastMessage(methodName, parameter);
		}

		public void BroadcastMessage(string methodName, SendMessageOptions options)
		{
			m_gameObject.BroadcastMessage(methodName, options);
		}

		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			m_gameObject.BroadcastMessage(methodName, parameter, options);
		}
		#endregion
	}

	public class Behaviour : Component
	{
		internal bool m_enabled = true;

		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled == value)
				{
					return;
				}
				m_enabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				// A destroyed behaviour silently keeps the new flag and gets no Activate or
				// Deactivate call, where Unity throws a MissingReferenceException on any access to
				// a destroyed object.
				if (mb != null && m_gameObject != null && m_gameObject.m_activeCached && !m_destroyed)
				{
					if (value)
					{
						mb.Activate();
					}
					else
					{
						mb.Deactivate();
					}
				}
			}
		}
	}
}

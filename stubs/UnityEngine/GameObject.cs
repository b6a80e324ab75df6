// Stand-in for the Unity engine: GameObject, its components, activation and the blank placeholder rule.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		private static readonly List<Type> s_filling = new List<Type>();

		internal readonly List<Component> m_components = new List<Component>();
		internal bool m_activeSelf = true;
		internal bool m_activeCached;
		internal bool m_placeholder;
		internal bool m_isAsset;
		internal bool m_dontDestroyOnLoad;
		private Transform m_transform;

		public int layer;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, true)
		{
		}

		public GameObject(string name, params Type[] components) : this(name, true)
		{
			foreach (Type t in components)
			{
				AddComponent(t);
			}
		}

		internal GameObject(string name, bool active)
		{
			this.name = name;
			m_activeSelf = active;
			m_transform = new Transform();
			m_transform.m_gameObject = this;
			m_components.Add(m_transform);
			EngineLoop.s_gameObjects.Add(this);
			m_activeCached = active;
		}

		// An asset that was asked for and is absent: blank, answering every GetComponent with a blank component.
		internal static GameObject CreatePlaceholderAsset(string name)
		{
			GameObject go = new GameObject(name, true);
			go.m_placeholder = true;
			go.MarkAsset();
			return go;
		}

		private void MarkAsset()
		{
			m_isAsset = true;
			m_activeCached = false;
			EngineLoop.s_gameObjects.Remove(this);
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public Transform transform
		{
			get { return m_transform; }
		}

		public bool activeSelf
		{
			get { return m_activeSelf; }
		}

		public bool activeInHierarchy
		{
			get { return m_activeSelf && (m_transform.parent == null || m_transform.parent.gameObject.activeInHierarchy); }
		}

		public bool active
		{
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}

		public void SetActive(bool value)
		{
			if (m_activeSelf == value || m_destroyed)
			{
				return;
			}
			m_activeSelf = value;
			RefreshActive();
		}

		// Fires Awake/OnEnable/OnDisable where the active-in-hierarchy state of this tree changed.
		internal void RefreshActive()
		{
			bool now = !m_isAsset && !m_destroyed && activeInHierarchy;
			if (now != m_activeCached)
			{
				m_activeCached = now;
				foreach (Component c in m_components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || mb.m_destroyed)
					{
						continue;
					}
					if (now && m_activeCached)
					{
						mb.Activate();
					}
					else if (!now)
					{
						mb.Deactivate();
						EngineLoop.StopCoroutines(mb);
					}
				}
			}
			for (int i = 0; i < m_transform.childCount; i++)
			{
				m_transform.GetChild(i).gameObject.RefreshActive();
			}
		}

		#region Components
		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			return AddComponentInternal(componentType, true);
		}

		internal Component AddComponentInternal(Type componentType, bool fill)
		{
			foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				foreach (Type t in new Type[] { req.m_Type0, req.m_Type1, req.m_Type2 })
				{
					if (t != null && !t.IsAbstract && FindComponent(t) == null)
					{
						AddComponentInternal(t, fill);
					}
				}
			}
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.m_gameObject = this;
			m_components.Add(c);
			// Unity leaves an unassigned object reference null; on a placeholder only, this stub
			// gives null serialized references blank objects instead, so chains of lookups on a
			// missing asset end in blanks rather than null.
			if (fill && m_placeholder)
			{
				FillPlaceholderFields(c);
			}
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				EngineLoop.s_behaviours.Add(mb);
				if (m_activeCached)
				{
					mb.Activate();
				}
			}
			return c;
		}

		private static bool IsStandInType(Type t)
		{
			return t.Assembly == typeof(GameObject).Assembly || t.Assembly.GetName().Name == "Plugins";
		}

		// Null serialized fields of a blank component get blank children (components added the same way).
		private void FillPlaceholderFields(Component c)
		{
			Type type = c.GetType();
			if (s_filling.Contains(type))
			{
				return;
			}
			s_filling.Add(type);
			try
			{
				for (Type t = type; t != null && t.Assembly != typeof(GameObject).Assembly; t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						// A plugin stand-in's fields are filled only where it marks them [SerializeField].
						if (!IsSerialized(f) || f.GetValue(c) != null || (IsStandInType(t) && !f.IsDefined(typeof(SerializeField), false)))
						{
							continue;
						}
						// A checkbox's radio root puts it in a group; a blank root would make a group of one that
						// no click unchecks, so a box is in a group only where its layout or its code sets the root.
						if (f.Name == "radioButtonRoot")
						{
							continue;
						}
						Type ft = f.FieldType;
						if (ft == typeof(GameObject))
						{
							f.SetValue(c, MakePlaceholderChild(f.Name));
						}
						else if (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract)
						{
							// A game script that an enclosing object carries is that one (a part's link back to its window).
							// Other parts sit one level down, in a blank holder, as widgets sit inside their buttons.
							Component owner = IsStandInType(ft) ? null : FindInAncestors(ft);
							f.SetValue(c, owner != null ? owner : MakePlaceholderChild(f.Name).MakePlaceholderChild(f.Name).GetComponent(ft));
						}
						else if (typeof(Object).IsAssignableFrom(ft) && !ft.IsAbstract && ft.GetConstructor(Type.EmptyTypes) != null)
						{
							f.SetValue(c, Activator.CreateInstance(ft));
						}
						else if (ft == typeof(string))
						{
							f.SetValue(c, "");
						}
						else if (ft.IsArray)
						{
							f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
						}
						else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
						{
							f.SetValue(c, Activator.CreateInstance(ft));
						}
					}
				}
			}
			finally
			{
				s_filling.Remove(type);
			}
		}

		private Component FindInAncestors(Type type)
		{
			for (Transform t = m_transform.parent; t != null; t = t.parent)
			{
				Component found = t.gameObject.FindComponent(type);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		internal GameObject MakePlaceholderChild(string childName)
		{
			GameObject child = new GameObject(childName, true);
			child.m_placeholder = true;
			if (m_isAsset)
			{
				child.MarkAsset();
			}
			child.m_transform.SetParent(m_transform, false);
			return child;
		}

		internal Component FindComponent(Type type)
		{
			foreach (Component c in m_components)
			{
				if (type.IsInstanceOfType(c))
				{
					return c;
				}
			}
			return null;
		}

		public Component GetComponent(Type type)
		{
			Component c = FindComponent(type);
			// Where Unity returns null for a type the object lacks, a placeholder adds and fills
			// one on demand, so later calls return that same component; interface and abstract
			// types still give null.
			if (c == null && m_placeholder && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.IsInterface)
			{
				c = AddComponentInternal(type, true);
			}
			return c;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in m_components)
			{
				if (c.GetType().Name == type)
				{
					return c;
				}
			}
			return null;
		}

		public Component[] GetComponents(Type type)
		{
			return m_components.FindAll(c => type.IsInstanceOfType(c)).ToArray();
		}

		public T[] GetComponents<T>()
		{
			return Array.ConvertAll(GetComponents(typeof(T)), c => (T)(object)c);
		}

		public Component GetComponentInChildren(Type type)
		{
			Component c = FindInChildren(type);
			// A placeholder with no match anywhere below it makes the component on itself, where
			// Unity would return null.
			if (c == null && m_placeholder)
			{
				c = GetComponent(type);
			}
			return c;
		}

		private Component FindInChildren(Type type)
		{
			if (activeInHierarchy || m_isAsset)
			{
				Component c = FindComponent(type);
				if (c != null)
				{
					return c;
				}
			}
			for (int i = 0; i < m_transform.childCount; i++)
			{
				Component c = m_transform.GetChild(i).gameObject.FindInChildren(type);
				if (c != null)
				{
					return c;
				}
			}
			return null;
		}

		public T GetComponentInChildren<T>()
		{
			return (T)(object)GetComponentInChildren(typeof(T));
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> found = new List<Component>();
			CollectInChildren(type, includeInactive, found);
			return found.ToArray();
		}

		public Component[] GetComponentsInChildren(Type type)
		{
			return GetComponentsInChildren(type, false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive), c => (T)(object)c);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		private void CollectInChildren(Type type, bool includeInactive, List<Component> found)
		{
			if (!includeInactive && !m_activeSelf)
			{
				return;
			}
			found.AddRange(m_components.FindAll(c => type.IsInstanceOfType(c)));
			for (int i = 0; i < m_transform.childCount; i++)
			{
				m_transform.GetChild(i).gameObject.CollectInChildren(type, includeInactive, found);
			}
		}

		public Collider collider
		{
			get { return GetComponent<Collider>(); }
		}

		public Renderer renderer
		{
			get { return GetComponent<Renderer>(); }
		}

		public Animation animation
		{
			get { return GetComponent<Animation>(); }
		}

		public AudioSource audio
		{
			get { return GetComponent<AudioSource>(); }
		}

		public Camera camera
		{
			get { return GetComponent<Camera>(); }
		}

		public Rigidbody rigidbody
		{
			get { return GetComponent<Rigidbody>(); }
		}

		public ParticleSystem particleSystem
		{
			get { return GetComponent<ParticleSystem>(); }
		}
		#endregion

		#region Messages
		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Deliver(methodName, value) && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		public void SendMessageUpwards(string methodName)
		{
			SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessageUpwards(string methodName, object value)
		{
			SendMessageUpwards(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessageUpwards(string methodName, SendMessageOptions options)
		{
			SendMessageUpwards(methodName, null, options);
		}

		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			for (Transform t = m_transform; t != null; t = t.parent)
			{
				received |= t.gameObject.Deliver(methodName, value);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		public void BroadcastMessage(string methodName)
		{
			BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void BroadcastMessage(string methodName, object parameter)
		{
			BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver);
		}

		public void BroadcastMessage(string methodName, SendMessageOptions options)
		{
			BroadcastMessage(methodName, null, options);
		}

		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			if (!Broadcast(methodName, parameter) && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
			}
		}

		private bool Broadcast(string methodName, object parameter)
		{
			if (!activeInHierarchy)
			{
				return false;
			}
			bool received = Deliver(methodName, parameter);
			foreach (Transform child in m_transform.GetChildren())
			{
				received |= child.gameObject.Broadcast(methodName, parameter);
			}
			return received;
		}

		// As in Unity, an inactive object gets no messages (disabled behaviours on an active one do); a
		// message without a name (a blank button's function) has no receiver.
		private bool Deliver(string methodName, object value)
		{
			bool received = false;
			if (!m_activeCached || string.IsNullOrEmpty(methodName))
			{
				return false;
			}
			foreach (Component c in m_components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.m_destroyed)
				{
					received |= mb.CallMessage(methodName, value, true);
				}
			}
			return received;
		}
		#endregion

		#region Find
		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string path = name.TrimStart('/');
				int slash = path.IndexOf('/');
				string rootName = slash < 0 ? path : path.Substring(0, slash);
				foreach (GameObject go in EngineLoop.s_gameObjects)
				{
					if (go.m_transform.parent == null && go.name == rootName && go.activeInHierarchy)
					{
						if (slash < 0)
						{
							return go;
						}
						Transform t = go.m_transform.Find(path.Substring(slash + 1));
						if (t != null && t.gameObject.activeInHierarchy)
						{
							return t.gameObject;
						}
					}
				}
				return null;
			}
			foreach (GameObject go in EngineLoop.s_gameObjects)
			{
				if (go.name == name && go.activeInHierarchy)
				{
					return go;
				}
			}
			return null;
		}
		#endregion
	}
}

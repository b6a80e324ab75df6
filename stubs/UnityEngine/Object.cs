// Stand-in for the Unity engine: the base of every engine object, with Unity's "destroyed equals null" rule.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		private static int s_nextId = 1;

		private int m_instanceId = s_nextId++;
		private string m_name = "";
		internal bool m_destroyed;

		public virtual string name
		{
			get { return m_name; }
			set { m_name = value; }
		}

		public HideFlags hideFlags { get; set; }

		public int GetInstanceID()
		{
			return m_instanceId;
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		public override bool Equals(object other)
		{
			Object o = other as Object;
			if (o == null && other != null)
			{
				return false;
			}
			return this == o;
		}

		public override int GetHashCode()
		{
			return m_instanceId;
		}

		private static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.m_destroyed;
		}

		public static bool operator ==(Object x, Object y)
		{
			bool xNull = IsNull(x);
			bool yNull = IsNull(y);
			if (xNull || yNull)
			{
				return xNull && yNull;
			}
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !(x == y);
		}

		public static implicit operator bool(Object exists)
		{
			return !IsNull(exists);
		}

		#region Instantiate
		public static Object Instantiate(Object original)
		{
			return Clone(original, false, Vector3.zero, Quaternion.identity);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Clone(original, true, position, rotation);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Clone(original, false, Vector3.zero, Quaternion.identity);
		}

		// Copies the GameObject tree; the copies' components get the serialized fields (public or
		// [SerializeField], as Unity copies) of the originals, references into the tree re-pointed to the copies.
		private static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			if (IsNull(original))
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject srcRoot = original as GameObject;
			if (srcRoot == null && original is Component)
			{
				srcRoot = ((Component)original).gameObject;
			}
			if (srcRoot == null)
			{
				// Any other object is a shallow memberwise copy in this stub, so reference fields
				// such as arrays stay shared with the original. Unity copies such an object's
				// serialized data instead.
				Object copy = (Object)original.MemberwiseClone();
				copy.m_instanceId = s_nextId++;
				copy.m_name = original.m_name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root = CopyTree(srcRoot, null, map);
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component && !(pair.Key is Transform))
				{
					CopyFields(pair.Key, pair.Value, map);
				}
			}
			root.name = srcRoot.name + "(Clone)";
			if (place)
			{
				root.transform.position = position;
				root.transform.rotation = rotation;
			}
			root.SetActive(srcRoot.activeSelf);
			return map[original];
		}

		private static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject dst = new GameObject(src.name, false);
			map[src] = dst;
			map[src.transform] = dst.transform;
			dst.tag = src.tag;
			dst.layer = src.layer;
			dst.m_placeholder = src.m_placeholder;
			dst.hideFlags = src.hideFlags;
			if (parent != null)
			{
				dst.transform.SetParent(parent, false);
				dst.m_activeSelf = src.activeSelf;
			}
			dst.transform.localPosition = src.transform.localPosition;
			dst.transform.localRotation = src.transform.localRotation;
			dst.transform.localScale = src.transform.localScale;
			foreach (Component c in src.m_components)
			{
				if (c is Transform)
				{
					continue;
				}
				Component copy = dst.AddComponentInternal(c.GetType(), false);
				if (c is Behaviour)
				{
					((Behaviour)copy).m_enabled = ((Behaviour)c).m_enabled;
				}
				map[c] = copy;
			}
			for (int i = 0; i < src.transform.childCount; i++)
			{
				CopyTree(src.transform.GetChild(i).gameObject, dst.transform, map);
			}
			return dst;
		}

		private static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != null; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!IsSerialized(f))
					{
						continue;
					}
					f.SetValue(dst, CopyValue(f.GetValue(src), map));
				}
			}
		}

		internal static bool IsSerialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false))
			{
				return false;
			}
			return f.IsPublic || f.IsDefined(typeof(SerializeField), false);
		}

		private static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			if (value is Object)
			{
				Object mapped;
				return map.TryGetValue((Object)value, out mapped) ? mapped : value;
			}
			if (value is Array)
			{
				Array src = (Array)value;
				Array dst = (Array)src.Clone();
				if (dst.Rank == 1)
				{
					for (int i = 0; i < dst.Length; i++)
					{
						dst.SetValue(CopyValue(src.GetValue(i), map), i);
					}
				}
				return dst;
			}
			if (value is System.Collections.IList && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				System.Collections.IList src = (System.Collections.IList)value;
				System.Collections.IList dst = (System.Collections.IList)Activator.CreateInstance(value.GetType());
				foreach (object item in src)
				{
					dst.Add(CopyValue(item, map));
				}
				return dst;
			}
			// A serializable plain class of the game's is copied by value, as the engine serializes it.
			if (value != null && value.GetType().IsClass && value.GetType().IsDefined(typeof(SerializableAttribute), false) && !value.GetType().FullName.StartsWith("System."))
			{
				object dst = Activator.CreateInstance(value.GetType(), true);
				CopyFields(value, dst, map);
				return dst;
			}
			// Any other value is assigned by reference, so the copy shares it with the original;
			// this includes a Dictionary in a public field. Unity does not serialize a Dictionary,
			// so in Unity the copy keeps the value its own initializer gave.
			return value;
		}
		#endregion

		#region Destroy
		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj))
			{
				return;
			}
			EngineLoop.QueueDestroy(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			EngineLoop.DestroyNow(obj);
		}

		/// <summary>
		/// This stub ignores allowDestroyingAssets and destroys the object either way, unlike
		/// Unity, which refuses to destroy an asset unless that flag is true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
		{
			EngineLoop.DestroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (go == null && target is Component)
			{
				go = ((Component)target).gameObject;
			}
			if (go != null)
			{
				go.transform.root.gameObject.m_dontDestroyOnLoad = true;
			}
		}
		#endregion

		#region Find
		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in EngineLoop.s_gameObjects)
			{
				if (!go.activeInHierarchy)
				{
					continue;
				}
				if (type.IsInstanceOfType(go))
				{
					found.Add(go);
				}
				foreach (Component c in go.m_components)
				{
					if (type.IsInstanceOfType(c))
					{
						found.Add(c);
					}
				}
			}
			// As Unity does, the array is of the type asked for, so "as T[]" on it works.
			if (!typeof(Object).IsAssignableFrom(type))
			{
				return found.ToArray();
			}
			Object[] typed = (Object[])Array.CreateInstance(type, found.Count);
			found.CopyTo(typed);
			return typed;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o);
		}

		public static Object[] FindSceneObjectsOfType(Type type)
		{
			return FindObjectsOfType(type);
		}
		#endregion
	}
}

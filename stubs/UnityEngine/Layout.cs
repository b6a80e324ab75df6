// Stand-in for the Unity engine: the plain text layout of a prefab or scene, read in place of the engine's
// bundle format. It holds only what a blank placeholder cannot guess; everything else stays blank.
//
// One statement a line, '#' starts a comment. A path starts at the asset's root object; each step is a
// component type (on an object), a child's name (on an object; "/Name" where the name is also a type's), a
// field or property (on a component or value) or an index (on an array or list):
//   path : Type     the object at path (made as a blank child where the field is empty) carries Type
//   path = N        an array or list field of N entries, each a blank child (carrying the element type)
//                   or a blank asset (a clip)
//   path = @path    a link to another object or component of the same asset
//   path = value    a number, bool, enum name, string, or vector "x,y,z"
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	internal static class Layout
	{
		private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		private static readonly Dictionary<string, Type> s_types = new Dictionary<string, Type>();
		// The nearest object on the path walked, which holds the parts made under a plain value.
		private static GameObject s_holder;

		// A prefab's root is a blank placeholder; a scene's root holds only what its layout puts there.
		internal static GameObject Read(string name, string text, bool scene)
		{
			GameObject root = GameObject.CreatePlaceholderAsset(name);
			root.m_placeholder = !scene;
			int nLine = 0;
			foreach (string raw in text.Split('\n'))
			{
				nLine++;
				string line = raw.Trim();
				if (line.Length == 0 || line.StartsWith("#"))
				{
					continue;
				}
				try
				{
					Apply(root, line);
				}
				catch (Exception e)
				{
					throw new InvalidDataException("layout " + name + " line " + nLine + ": " + line + " -- " + e.Message, e);
				}
			}
			return root;
		}

		private static void Apply(GameObject root, string line)
		{
			int eq = line.IndexOf('=');
			int colon = line.IndexOf(':');
			bool carries = colon >= 0 && (eq < 0 || colon < eq);
			int split = carries ? colon : eq;
			if (split < 0)
			{
				throw new InvalidDataException("no ':' or '='");
			}
			string path = line.Substring(0, split).Trim();
			string value = line.Substring(split + 1).Trim();

			string[] steps = path.Split('.');
			object owner = Walk(root, steps, steps.Length - 1);
			string last = steps[steps.Length - 1];
			if (carries)
			{
				Carry(owner, last, RequireType(value));
			}
			else
			{
				Set(owner, last, value, root);
			}
		}

		// The first count steps of a path from the root.
		private static object Walk(GameObject root, string[] steps, int count)
		{
			object owner = root;
			for (int i = 0; i < count; i++)
			{
				owner = Step(owner, steps[i]);
			}
			return owner;
		}

		// One step of a path; an empty component field is made as a blank child as the blank rule makes it.
		private static object Step(object owner, string step)
		{
			if (owner == null)
			{
				throw new InvalidDataException("nothing before '" + step + "'");
			}
			s_holder = Holder(owner);
			GameObject go = owner as GameObject;
			if (go != null && step.StartsWith("/"))
			{
				return Child(go, step.Substring(1));
			}
			if (go == null && owner is Component && Member(owner.GetType(), step) == null)
			{
				go = ((Component)owner).gameObject;
			}
			if (go != null)
			{
				Type type = FindType(step);
				if (type != null)
				{
					return go.GetComponent(type) ?? go.AddComponent(type);
				}
				return Child(go, step);
			}
			object value = Get(owner, step);
			Type memberType = MemberType(owner, step);
			if (value == null && (typeof(Component).IsAssignableFrom(memberType) || memberType == typeof(GameObject)) && !memberType.IsAbstract)
			{
				value = MakePart(Holder(owner), step, memberType, memberType);
				SetMember(owner, step, value);
			}
			return value;
		}

		// The object's child of that name, made blank where it has none.
		private static GameObject Child(GameObject go, string name)
		{
			Transform child = go.transform.Find(name);
			return child != null ? child.gameObject : go.MakePlaceholderChild(name);
		}

		private static void Carry(object owner, string step, Type type)
		{
			object current = owner is GameObject ? Step(owner, step) : Get(owner, step);
			if (current == null)
			{
				SetMember(owner, step, MakePart(Holder(owner), step, MemberType(owner, step), type));
				return;
			}
			GameObject go = ObjectOf(current);
			if (go.FindComponent(type) == null)
			{
				go.AddComponent(type);
			}
		}

		private static void Set(object owner, string step, string value, GameObject root)
		{
			Type type = MemberType(owner, step);
			object result;
			int count;
			if (value.StartsWith("@"))
			{
				string[] link = value.Substring(1).Split('.');
				result = AsType(Walk(root, link, link.Length), type);
				Drop(Get(owner, step), result, step);
			}
			else if ((type.IsArray || typeof(IList).IsAssignableFrom(type) && type.IsGenericType) && int.TryParse(value, out count))
			{
				Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
				IList list = type.IsArray ? Array.CreateInstance(element, count) : (IList)Activator.CreateInstance(type);
				for (int i = 0; i < count; i++)
				{
					object part = null;
					if (element == typeof(GameObject) || (typeof(Component).IsAssignableFrom(element) && !element.IsAbstract))
					{
						part = MakePart(Holder(owner), step + i, element, element);
					}
					else if (element.IsClass && element.IsDefined(typeof(SerializableAttribute), false) && element != typeof(string))
					{
						// A serializable plain class, as the engine makes it: never null.
						part = Activator.CreateInstance(element);
					}
					else if (typeof(Object).IsAssignableFrom(element) && element.GetConstructor(Type.EmptyTypes) != null)
					{
						// An asset the object uses (a clip), blank as the blank rule makes one.
						part = Activator.CreateInstance(element);
					}
					if (type.IsArray)
					{
						list[i] = part;
					}
					else
					{
						list.Add(part);
					}
				}
				result = list;
			}
			else if (type == typeof(string))
			{
				result = value;
			}
			else if (type.IsEnum)
			{
				result = Enum.Parse(type, value);
			}
			else if (type == typeof(Vector3) || type == typeof(Vector2))
			{
				float[] f = Array.ConvertAll(value.Split(','), s => float.Parse(s, CultureInfo.InvariantCulture));
				result = type == typeof(Vector3) ? (object)new Vector3(f[0], f[1], f.Length > 2 ? f[2] : 0f) : new Vector2(f[0], f[1]);
			}
			else
			{
				result = Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
			}
			SetMember(owner, step, result);
		}

		// A blank child of the holder carrying the type, handed on as the member's type wants it.
		private static object MakePart(GameObject holder, string name, Type memberType, Type type)
		{
			GameObject child = holder.MakePlaceholderChild(name);
			Component c = type == typeof(GameObject) ? null : child.GetComponent(type);
			return AsType(c != null ? (object)c : child, memberType);
		}

		// The blank part the blank rule made for a field that a link now fills goes, with its blank holder.
		private static void Drop(object old, object link, string step)
		{
			GameObject go = ObjectOf(old);
			GameObject kept = ObjectOf(link);
			if (go == null || !go.m_placeholder || go.name != step)
			{
				return;
			}
			for (Transform t = kept != null ? kept.transform : null; t != null; t = t.parent)
			{
				if (t == go.transform)
				{
					return;
				}
			}
			Transform holder = go.transform.parent;
			Object.DestroyImmediate(holder != null && holder.name == step && holder.childCount == 1 ? holder.gameObject : go);
		}

		private static object AsType(object target, Type type)
		{
			if (type == typeof(GameObject) && target is Component)
			{
				return ((Component)target).gameObject;
			}
			if (typeof(Component).IsAssignableFrom(type) && target is GameObject)
			{
				return ((GameObject)target).GetComponent(type);
			}
			if (typeof(Component).IsAssignableFrom(type) && target is Component && !type.IsInstanceOfType(target))
			{
				return ((Component)target).gameObject.GetComponent(type);
			}
			return target;
		}

		private static GameObject Holder(object owner)
		{
			return ObjectOf(owner) ?? s_holder;
		}

		// The object itself, or the one a component is on; null for a plain value.
		private static GameObject ObjectOf(object o)
		{
			return o is Component ? ((Component)o).gameObject : o as GameObject;
		}

		#region Members
		private static MemberInfo Member(Type type, string name)
		{
			for (Type t = type; t != null; t = t.BaseType)
			{
				MemberInfo[] found = t.GetMember(name, MemberTypes.Field | MemberTypes.Property, Members | BindingFlags.DeclaredOnly);
				if (found.Length > 0)
				{
					return found[0];
				}
			}
			return null;
		}

		private static MemberInfo RequireMember(object owner, string name)
		{
			MemberInfo m = Member(owner.GetType(), name);
			if (m == null)
			{
				throw new InvalidDataException(owner.GetType().Name + " has no member " + name);
			}
			return m;
		}

		private static Type MemberType(object owner, string name)
		{
			if (owner is IList)
			{
				Type list = owner.GetType();
				return list.IsArray ? list.GetElementType() : list.GetGenericArguments()[0];
			}
			MemberInfo m = RequireMember(owner, name);
			return m is FieldInfo ? ((FieldInfo)m).FieldType : ((PropertyInfo)m).PropertyType;
		}

		private static object Get(object owner, string name)
		{
			if (owner is IList)
			{
				return ((IList)owner)[int.Parse(name)];
			}
			MemberInfo m = RequireMember(owner, name);
			return m is FieldInfo ? ((FieldInfo)m).GetValue(owner) : ((PropertyInfo)m).GetValue(owner);
		}

		private static void SetMember(object owner, string name, object value)
		{
			MemberInfo m = owner is IList ? null : RequireMember(owner, name);
			if (m == null)
			{
				((IList)owner)[int.Parse(name)] = value;
			}
			else if (m is FieldInfo)
			{
				((FieldInfo)m).SetValue(owner, value);
			}
			else
			{
				((PropertyInfo)m).SetValue(owner, value);
			}
		}

		private static Type RequireType(string name)
		{
			Type type = FindType(name);
			if (type == null)
			{
				throw new InvalidDataException("no type " + name);
			}
			return type;
		}

		// A component type by its plain name, among the loaded assemblies.
		private static Type FindType(string name)
		{
			Type type;
			if (!s_types.TryGetValue(name, out type))
			{
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				{
					foreach (Type t in a.GetTypes())
					{
						if (t.Name == name && typeof(Component).IsAssignableFrom(t))
						{
							type = t;
						}
					}
				}
				s_types[name] = type;
			}
			return type;
		}
		#endregion
	}
}

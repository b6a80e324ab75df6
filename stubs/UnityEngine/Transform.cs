// Stand-in for the Unity engine: Transform, the object tree with its real position/rotation/scale maths.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		private readonly List<Transform> m_children = new List<Transform>();
		private Transform m_parent;

		public Vector3 localPosition { get; set; } = Vector3.zero;
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		internal Transform()
		{
		}

		#region Tree
		public Transform parent
		{
			get { return m_parent; }
			set { SetParent(value, true); }
		}

		public Transform root
		{
			get { return m_parent == null ? this : m_parent.root; }
		}

		public int childCount
		{
			get { return m_children.Count; }
		}

		public Transform GetChild(int index)
		{
			return m_children[index];
		}

		internal Transform[] GetChildren()
		{
			return m_children.ToArray();
		}

		public IEnumerator GetEnumerator()
		{
			return GetChildren().GetEnumerator();
		}

		public void SetParent(Transform parent)
		{
			SetParent(parent, true);
		}

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (parent == m_parent || m_destroyed)
			{
				return;
			}
			for (Transform t = parent; t != null; t = t.m_parent)
			{
				if (t == this)
				{
					Debug.LogError("Cannot make " + name + " a child of its own descendant.");
					return;
				}
			}
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 scale = lossyScale;
			if (m_parent != null)
			{
				m_parent.m_children.Remove(this);
			}
			m_parent = parent;
			if (parent != null)
			{
				parent.m_children.Add(this);
			}
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 parentScale = parent == null ? Vector3.one : parent.lossyScale;
				localScale = new Vector3(Divide(scale.x, parentScale.x), Divide(scale.y, parentScale.y), Divide(scale.z, parentScale.z));
			}
			gameObject.RefreshActive();
		}

		private static float Divide(float a, float b)
		{
			return b == 0f ? a : a / b;
		}

		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in t.m_children)
				{
					if (child.name == part)
					{
						next = child;
						break;
					}
				}
				// When a segment is not found under a GameObject marked m_placeholder, this stub
				// makes a child of that name through MakePlaceholderChild and goes on, so the
				// lookup succeeds where Unity's Transform.Find returns null.
				if (next == null && t.gameObject.m_placeholder)
				{
					next = t.gameObject.MakePlaceholderChild(part).transform;
				}
				if (next == null)
				{
					return null;
				}
				t = next;
			}
			return t;
		}
		#endregion

		#region Space
		public Vector3 position
		{
			get { return m_parent == null ? localPosition : m_parent.TransformPoint(localPosition); }
			set { localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return m_parent == null ? localRotation : m_parent.rotation * localRotation; }
			set { localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
		}

		public Vector3 lossyScale
		{
			get { return m_parent == null ? localScale : Vector3.Scale(m_parent.lossyScale, localScale); }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value); }
		}

		public Vector3 right
		{
			get { return rotation * Vector3.right; }
		}

		public Vector3 up
		{
			get { return rotation * Vector3.up; }
		}

		public Vector3 TransformPoint(Vector3 position)
		{
			Vector3 p = localPosition + localRotation * Vector3.Scale(localScale, position);
			return m_parent == null ? p : m_parent.TransformPoint(p);
		}

		public Vector3 InverseTransformPoint(Vector3 position)
		{
			Vector3 p = m_parent == null ? position : m_parent.InverseTransformPoint(position);
			p = Quaternion.Inverse(localRotation) * (p - localPosition);
			return new Vector3(Divide(p.x, localScale.x), Divide(p.y, localScale.y), Divide(p.z, localScale.z));
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		public void LookAt(Transform target)
		{
			LookAt(target.position, Vector3.up);
		}

		public void LookAt(Transform target, Vector3 worldUp)
		{
			LookAt(target.position, worldUp);
		}

		public void LookAt(Vector3 worldPosition)
		{
			LookAt(worldPosition, Vector3.up);
		}

		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 dir = worldPosition - position;
			if (dir != Vector3.zero)
			{
				rotation = Quaternion.LookRotation(dir, worldUp);
			}
		}
		#endregion
	}
}

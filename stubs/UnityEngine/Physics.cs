// Stand-in for the Unity engine: colliders, rigidbodies and Physics as plain state (nothing collides).
namespace UnityEngine
{
	public enum ForceMode
	{
		Force = 0,
		Impulse = 1,
		VelocityChange = 2,
		Acceleration = 5
	}

	public enum RigidbodyConstraints
	{
		None = 0,
		FreezePositionX = 2,
		FreezePositionY = 4,
		FreezePositionZ = 8,
		FreezeRotationX = 16,
		FreezeRotationY = 32,
		FreezeRotationZ = 64,
		FreezePosition = 14,
		FreezeRotation = 112,
		FreezeAll = 126
	}

	public struct LayerMask
	{
		private static readonly string[] s_builtinLayers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

		public int value;

		// Only the engine's built-in layers have names here; any other name is -1, as in Unity.
		public static int NameToLayer(string layerName)
		{
			int i = System.Array.IndexOf(s_builtinLayers, layerName);
			return string.IsNullOrEmpty(layerName) ? -1 : i;
		}

		public static implicit operator int(LayerMask mask)
		{
			return mask.value;
		}

		public static implicit operator LayerMask(int intVal)
		{
			LayerMask mask;
			mask.value = intVal;
			return mask;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2f;
		public int direction = 1;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float drag;
		public bool useGravity = true;
		public RigidbodyConstraints constraints;

		/// <summary>
		/// Both AddForce overloads do nothing in this stub, so velocity never changes through them.
		/// Unity applies the force to the body in the physics step.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode)
		{
		}

		public void AddForce(Vector3 force)
		{
		}
	}

	public static class Physics
	{
		/// <summary>
		/// Both overloads do nothing here, which changes nothing since this stub never collides
		/// anything.
		/// </summary>
		public static void IgnoreLayerCollision(int layer1, int layer2)
		{
		}

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
		{
		}
	}
}

// Stand-in for the Unity engine's colliders, raycasts and layers: colliders keep their size, a raycast hits nothing, layer names get numbers on first use.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = Vector3.one;
	}

	public struct RaycastHit
	{
		public Collider collider { get; set; }
	}

	public struct RaycastHit2D
	{
		public Transform transform { get; set; }
	}

	public static class Physics2D
	{
		// There is no physics here: the ray hits nothing.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			return new RaycastHit2D();
		}
	}

	public struct LayerMask
	{
		// Unity's built-in layers; another name is given the next free user layer (8 to 31) the
		// first time it is asked for, as the project's layer settings would have it.
		static readonly Dictionary<string, int> layers = new Dictionary<string, int> {
			{ "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 }
		};

		int mask;

		public static implicit operator int(LayerMask mask)
		{
			return mask.mask;
		}

		public static implicit operator LayerMask(int value)
		{
			LayerMask m = new LayerMask();
			m.mask = value;
			return m;
		}

		public static int NameToLayer(string layerName)
		{
			lock (layers) {
				int layer;
				if (!layers.TryGetValue(layerName, out layer)) {
					layer = 8 + layers.Count - 5;
					if (layer > 31) {
						return -1;
					}
					layers[layerName] = layer;
				}
				return layer;
			}
		}
	}
}

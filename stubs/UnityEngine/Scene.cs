// Stand-in for the Unity engine (UnityEngine): Camera (screen point = world x,y), Collider/BoxCollider with world bounds, Physics.Raycast along +z.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		/// <summary>The first enabled camera tagged "MainCamera", else the first enabled camera.</summary>
		public static Camera main
		{
			get
			{
				var all = Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Camera>()).Where(c => c.enabled).ToArray();
				return all.FirstOrDefault(c => c.tag == "MainCamera") ?? all.FirstOrDefault();
			}
		}
		public static Camera mainCamera => main;
		public int pixelWidth => Screen.width;
		public int pixelHeight => Screen.height;
		/// <summary>From the near plane, 10 in front of the camera as NGUI sets its UI camera, so widgets just in front of the UI are hit too.</summary>
		public Ray ScreenPointToRay(Vector3 p) => new Ray(new Vector3(p.x, p.y, transform.position.z - 10f), Vector3.forward);
	}

	public class Collider : Component
	{
		[SerializeField] bool m_Enabled = true;
		public bool enabled { get => m_Enabled; set => m_Enabled = value; }
		public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		/// <summary>World bounds from the transform's position and lossyScale.</summary>
		public override Bounds bounds
		{
			get
			{
				var s = Vector3.Scale(size, transform.lossyScale);
				return new Bounds(transform.TransformPoint(center), new Vector3(System.Math.Abs(s.x), System.Math.Abs(s.y), System.Math.Abs(s.z)));
			}
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider { get; internal set; }
		public Transform transform => collider?.transform;
	}

	public static class Physics
	{
		/// <summary>Every live enabled collider whose world bounds hold the ray's x,y and are not behind its origin, nearest along z first.</summary>
		public static RaycastHit[] RaycastAll(Ray ray, float distance = Mathf.Infinity)
		{
			var hits = new List<RaycastHit>();
			foreach (var go in Engine.objects.Where(g => !g._destroyed && g.activeInHierarchy))
				foreach (var c in go._components.OfType<Collider>().Where(c => !c._destroyed && c.enabled))
				{
					var b = c.bounds; Vector3 lo = b.min, hi = b.max, o = ray.origin;
					if (o.x < lo.x || o.x > hi.x || o.y < lo.y || o.y > hi.y || o.z > hi.z) continue;
					float d = System.Math.Max(0, lo.z - o.z);
					if (d <= distance) hits.Add(new RaycastHit { collider = c, distance = d, point = new Vector3(o.x, o.y, o.z + d) });
				}
			return hits.OrderBy(h => h.distance).ToArray();
		}

		public static bool Raycast(Ray ray, out RaycastHit hit, float distance = Mathf.Infinity)
		{
			var all = RaycastAll(ray, distance);
			hit = all.FirstOrDefault();
			return all.Length > 0;
		}
	}
}

// Stand-in of the Unity engine (UnityEngine): layers, rays and box colliders; Physics.Raycast tests the live colliders' boxes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[Serializable]
	public struct LayerMask
	{
		// the game's layers (fixed table; the project settings are not here)
		static readonly string[] names = new string[32];
		static LayerMask()
		{
			names[0] = "Default"; names[1] = "TransparentFX"; names[2] = "Ignore Raycast"; names[4] = "Water"; names[5] = "UI";
			string[] game = { "Player", "CallEntity", "Guard", "Door", "Shuijing", "Enemy", "Terrian", "NoRender" };
			for (int i = 0; i < game.Length; i++) names[8 + i] = game[i];
		}

		// -1 for an unknown name, as Unity
		public static int NameToLayer(string layerName)
		{
			if (layerName == "IgnoreRaycast") layerName = "Ignore Raycast";
			return Array.IndexOf(names, layerName);
		}
	}

	public struct Ray
	{
		Vector3 m_Origin, m_Direction;
		public Ray(Vector3 origin, Vector3 direction) { m_Origin = origin; m_Direction = direction.normalized; }
		public Vector3 origin { get => m_Origin; set => m_Origin = value; }
		public Vector3 direction { get => m_Direction; set => m_Direction = value.normalized; }
		public Vector3 GetPoint(float distance) => m_Origin + m_Direction * distance;
		public override string ToString() => $"Origin: {m_Origin}, Dir: {m_Direction}";
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Collider collider { get; internal set; }
		public Collider2D collider2D { get; internal set; }
		public Component component => collider != null ? (Component)collider : collider2D;
		public Transform transform => component != null ? component.transform : null;
	}

	public static class Physics
	{
		// nearest hit among the enabled colliders of active scene objects whose layer is in the mask
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default;
			bool found = false;
			float best = maxDistance;
			foreach (var c in Collider.all.Live())
			{
				if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				if (c.Intersect(ray, out float t) && t <= best)
				{
					best = t; found = true;
					hitInfo = new RaycastHit { point = ray.GetPoint(t), collider = c };
				}
			}
			foreach (var c in Collider2D.all.Live())
			{
				if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				if (c.Intersect(ray, out float t) && t <= best)
				{
					best = t; found = true;
					hitInfo = new RaycastHit { point = ray.GetPoint(t), collider2D = c };
				}
			}
			return found;
		}

		// ray against the box [center - size/2, center + size/2] in the transform's local space (slab test);
		// t is the world distance along the ray (the local ray is the world ray mapped by worldToLocal)
		internal static bool RayBox(Transform tr, Vector3 center, Vector3 size, Ray ray, out float t)
		{
			t = 0;
			Matrix4x4 w2l = tr.worldToLocalMatrix;
			Vector3 o = w2l.MultiplyPoint3x4(ray.origin), d = w2l.MultiplyVector(ray.direction);
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			int axis = -1;
			for (int i = 0; i < 3; i++)
			{
				float lo = center[i] - Math.Abs(size[i]) / 2, hi = center[i] + Math.Abs(size[i]) / 2;
				if (Math.Abs(d[i]) < 1e-12f) { if (o[i] < lo || o[i] > hi) return false; continue; }
				float t1 = (lo - o[i]) / d[i], t2 = (hi - o[i]) / d[i];
				if (t1 > t2) { var x = t1; t1 = t2; t2 = x; }
				if (t1 > tmin) { tmin = t1; axis = i; }
				if (t2 < tmax) tmax = t2;
				if (tmin > tmax) return false;
			}
			// a ray that starts inside the box does not hit it (as Unity)
			if (tmin < 0 || axis < 0) return false;
			t = tmin;
			return true;
		}
	}

	internal static class World
	{
		// not destroyed, on an active scene object (not a prefab asset)
		public static bool IsLive(Component c) => !ReferenceEquals(c, null) && !c.destroyed && c.gameObject != null && c.gameObject.Live;
	}

	// the registries keep every component made; Live() gives those on active scene objects
	internal static class LiveList
	{
		public static IEnumerable<T> Live<T>(this List<T> list) where T : Component
		{
			list.RemoveAll(c => c == null);
			foreach (var c in list.ToArray())
				if (World.IsLive(c)) yield return c;
		}
	}

	public class Collider : Component
	{
		internal static readonly List<Collider> all = new List<Collider>();
		[SerializeField] bool m_Enabled = true;
		public Collider() { all.Add(this); }
		public bool enabled { get => m_Enabled; set => m_Enabled = value; }
		internal virtual bool Intersect(Ray ray, out float t) { t = 0; return false; }
	}

	public class BoxCollider : Collider
	{
		[SerializeField] Vector3 m_Center = Vector3.zero;
		[SerializeField] Vector3 m_Size = Vector3.one;
		public Vector3 center { get => m_Center; set => m_Center = value; }
		public Vector3 size { get => m_Size; set => m_Size = value; }
		internal override bool Intersect(Ray ray, out float t) => Physics.RayBox(transform, m_Center, m_Size, ray, out t);
	}

	// the capsule is taken as its bounding box
	public class CharacterController : Collider
	{
		[SerializeField] Vector3 m_Center = Vector3.zero;
		[SerializeField] float m_Radius = 0.5f;
		[SerializeField] float m_Height = 2f;
		public Vector3 velocity { get; private set; }
		internal override bool Intersect(Ray ray, out float t)
			=> Physics.RayBox(transform, m_Center, new Vector3(m_Radius * 2, Math.Max(m_Height, m_Radius * 2), m_Radius * 2), ray, out t);

		// moves at speed (units per second) along the ground for this frame; the vertical part is dropped
		// (there is no ground to fall onto in the stand-in, so the controller stays grounded)
		public bool SimpleMove(Vector3 speed)
		{
			velocity = new Vector3(speed.x, 0, speed.z);
			transform.position += velocity * Time.deltaTime;
			return true;
		}
	}

	public class Rigidbody : Component
	{
		[SerializeField] Vector3 m_Velocity;
		[SerializeField] bool m_IsKinematic;
		public Vector3 velocity { get => m_Velocity; set => m_Velocity = value; }
		public bool isKinematic { get => m_IsKinematic; set => m_IsKinematic = value; }
	}

	public class Collider2D : Behaviour
	{
		internal static readonly List<Collider2D> all = new List<Collider2D>();
		[SerializeField] Vector2 m_Offset = Vector2.zero;
		public Collider2D() { all.Add(this); }

		// inside the shape, in the collider's local xy plane
		internal virtual bool ContainsLocal(Vector2 p) => false;

		public bool OverlapPoint(Vector2 point)
		{
			if (!enabled || !World.IsLive(this)) return false;
			Vector3 l = transform.worldToLocalMatrix.MultiplyPoint3x4(new Vector3(point.x, point.y, transform.position.z));
			return ContainsLocal(new Vector2(l.x, l.y) - m_Offset);
		}

		// a 2D shape is flat: the ray meets it where it crosses the collider's local z = 0 plane,
		// so any ray not lying in that plane (e.g. a ray along z) can hit it
		internal bool Intersect(Ray ray, out float t)
		{
			t = 0;
			Matrix4x4 w2l = transform.worldToLocalMatrix;
			Vector3 o = w2l.MultiplyPoint3x4(ray.origin), d = w2l.MultiplyVector(ray.direction);
			if (Math.Abs(d.z) < 1e-12f) return false;
			t = -o.z / d.z;
			if (t < 0) return false;
			Vector3 p = o + d * t;
			return ContainsLocal(new Vector2(p.x, p.y) - m_Offset);
		}
	}

	public class BoxCollider2D : Collider2D
	{
		[SerializeField] Vector2 m_Size = Vector2.one;
		public Vector2 size { get => m_Size; set => m_Size = value; }
		internal override bool ContainsLocal(Vector2 p) => Math.Abs(p.x) <= Math.Abs(m_Size.x) / 2 && Math.Abs(p.y) <= Math.Abs(m_Size.y) / 2;
	}

	public class PolygonCollider2D : Collider2D
	{
		[SerializeField] Vector2[] m_Points = new Vector2[0];
		// even-odd rule
		internal override bool ContainsLocal(Vector2 p)
		{
			bool inside = false;
			for (int i = 0, j = m_Points.Length - 1; i < m_Points.Length; j = i++)
			{
				Vector2 a = m_Points[i], b = m_Points[j];
				if ((a.y > p.y) != (b.y > p.y) && p.x < (b.x - a.x) * (p.y - a.y) / (b.y - a.y) + a.x) inside = !inside;
			}
			return inside;
		}
	}
}

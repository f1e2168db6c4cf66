// Stand-in of the Unity engine (UnityEngine): Camera (screen <-> world mapping, nothing drawn), Screen and mouse Input.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

	public static class Screen
	{
		// settable by the host and tests
		public static int width = 1280;
		public static int height = 720;
	}

	public class Camera : Behaviour
	{
		static readonly List<Camera> all = new List<Camera>();

		// stand-in default: orthographic (the game is 2D); set orthographic = false for a perspective camera
		[SerializeField] bool m_Orthographic = true;
		[SerializeField] float m_OrthographicSize = 5f;
		[SerializeField] float m_FieldOfView = 60f;
		[SerializeField] float m_NearClipPlane = 0.3f;
		[SerializeField] CameraClearFlags m_ClearFlags = CameraClearFlags.Skybox;
		[SerializeField] RenderTexture m_TargetTexture;

		public Camera() { all.Add(this); }

		public bool orthographic { get => m_Orthographic; set => m_Orthographic = value; }
		public float orthographicSize { get => m_OrthographicSize; set => m_OrthographicSize = value; }
		public float fieldOfView { get => m_FieldOfView; set => m_FieldOfView = value; }
		public CameraClearFlags clearFlags { get => m_ClearFlags; set => m_ClearFlags = value; }
		public RenderTexture targetTexture { get => m_TargetTexture; set => m_TargetTexture = value; }
		public int pixelWidth => Screen.width;
		public int pixelHeight => Screen.height;
		public float aspect => Screen.height > 0 ? (float)Screen.width / Screen.height : 1f;

		// the enabled camera on the active scene object named "Main Camera", else the first enabled camera
		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (var c in all.Live())
				{
					if (!c.enabled) continue;
					if (c.gameObject.name == "Main Camera") return c;
					if (first == null) first = c;
				}
				return first;
			}
		}

		// nothing is drawn in the stand-in
		public void Render() { }

		// camera space: x right, y up, z forward (depth) from the camera's position and rotation
		Vector3 ToWorld(Vector3 local) => transform.position + transform.rotation * local;
		Vector3 ToLocal(Vector3 world) => Quaternion.Inverse(transform.rotation) * (world - transform.position);
		float HalfHeight(float depth) => m_Orthographic ? m_OrthographicSize : depth * Mathf.Tan(m_FieldOfView * 0.5f * Mathf.Deg2Rad);

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			float h = HalfHeight(v.z), w = h * aspect;
			return ToWorld(new Vector3((v.x - 0.5f) * 2f * w, (v.y - 0.5f) * 2f * h, v.z));
		}
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 l = ToLocal(p);
			float h = HalfHeight(l.z), w = h * aspect;
			if (h == 0f) return new Vector3(0.5f, 0.5f, l.z);
			return new Vector3(l.x / (2f * w) + 0.5f, l.y / (2f * h) + 0.5f, l.z);
		}
		public Vector3 ScreenToViewportPoint(Vector3 s) => new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z);
		public Vector3 ViewportToScreenPoint(Vector3 v) => new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
		public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(ScreenToViewportPoint(s));
		public Vector3 WorldToScreenPoint(Vector3 p) => ViewportToScreenPoint(WorldToViewportPoint(p));

		public Ray ViewportPointToRay(Vector3 v)
		{
			Vector3 o = ViewportToWorldPoint(new Vector3(v.x, v.y, m_NearClipPlane));
			return new Ray(o, m_Orthographic ? transform.rotation * Vector3.forward : o - transform.position);
		}
		public Ray ScreenPointToRay(Vector3 s) => ViewportPointToRay(ScreenToViewportPoint(s));
	}

	// mouse only (button 0, driven by the host); touches are not simulated
	public static class Input
	{
		static readonly Queue<(Vector3 pos, bool pressed)> pending = new Queue<(Vector3, bool)>();
		static bool pressed, down, up;

		public static Vector3 mousePosition { get; private set; }
		public static bool GetMouseButton(int button) => button == 0 && pressed;
		public static bool GetMouseButtonDown(int button) => button == 0 && down;
		public static bool GetMouseButtonUp(int button) => button == 0 && up;

		// host: the mouse state for a coming frame. Each call is applied at the start of its own frame
		// (queued), so a press and a release given before one Step come out as Down then, next frame, Up.
		public static void SetMouse(Vector3 screenPos, bool isPressed) { pending.Enqueue((screenPos, isPressed)); }

		// called by EngineLoop at the start of each frame: Down/Up are edges against the previous frame
		internal static void NextFrame()
		{
			bool was = pressed;
			if (pending.Count > 0) { var s = pending.Dequeue(); mousePosition = s.pos; pressed = s.pressed; }
			down = pressed && !was;
			up = !pressed && was;
		}
	}
}

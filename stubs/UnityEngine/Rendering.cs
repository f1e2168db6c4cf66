// Stand-in of the Unity engine (UnityEngine): renderers, audio source, particle system and immediate drawing that keep their values; nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World = 0, Self = 1 }

	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public class MaterialPropertyBlock
	{
		internal readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		internal readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public void Clear() { floats.Clear(); colors.Clear(); }
		public void SetFloat(string name, float value) { floats[name] = value; }
		public void SetColor(string name, Color value) { colors[name] = value; }
		internal void CopyFrom(MaterialPropertyBlock o)
		{
			Clear();
			foreach (var kv in o.floats) floats[kv.Key] = kv.Value;
			foreach (var kv in o.colors) colors[kv.Key] = kv.Value;
		}
	}

	public class Renderer : Component
	{
		[SerializeField] bool m_Enabled = true;
		[SerializeField] Material m_Material;
		[SerializeField] int m_SortingOrder;
		bool ownMaterial;
		MaterialPropertyBlock block;

		public bool enabled { get => m_Enabled; set => m_Enabled = value; }
		public int sortingOrder { get => m_SortingOrder; set => m_SortingOrder = value; }
		// the renderer's own copy of its material, made on first read after the material was given, as Unity
		public Material material
		{
			get
			{
				if (!ownMaterial && m_Material != null) { m_Material = new Material(m_Material) { name = m_Material.name + " (Instance)" }; ownMaterial = true; }
				return m_Material;
			}
			set { m_Material = value; ownMaterial = false; }
		}
		public void GetPropertyBlock(MaterialPropertyBlock properties)
		{
			if (block != null) properties.CopyFrom(block); else properties.Clear();
		}
		public void SetPropertyBlock(MaterialPropertyBlock properties)
		{
			if (properties == null) { block = null; return; }
			block = new MaterialPropertyBlock();
			block.CopyFrom(properties);
		}
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		[SerializeField] Color m_Color = Color.white;
		[SerializeField] bool m_FlipX;
		public Color color { get => m_Color; set => m_Color = value; }
		public bool flipX { get => m_FlipX; set => m_FlipX = value; }
	}

	public class LineRenderer : Renderer
	{
		[SerializeField] List<Vector3> m_Positions = new List<Vector3>();
		[SerializeField] AnimationCurve m_WidthCurve = AnimationCurve.Linear(0f, 1f, 1f, 1f);
		public AnimationCurve widthCurve { get => m_WidthCurve; set => m_WidthCurve = value; }
		public int positionCount
		{
			get => m_Positions.Count;
			set
			{
				value = Math.Max(0, value);
				while (m_Positions.Count > value) m_Positions.RemoveAt(m_Positions.Count - 1);
				while (m_Positions.Count < value) m_Positions.Add(Vector3.zero);
			}
		}
		public void SetVertexCount(int count) { positionCount = count; }
		public void SetPosition(int index, Vector3 position) { m_Positions[index] = position; }
	}

	public class AudioSource : Behaviour
	{
		[SerializeField] AudioClip m_Clip;
		[SerializeField] bool m_Loop;
		[SerializeField] float m_Volume = 1f;
		[SerializeField] bool m_Mute;

		public AudioClip clip { get => m_Clip; set => m_Clip = value; }
		public bool loop { get => m_Loop; set => m_Loop = value; }
		public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp01(value); }
		public bool mute { get => m_Mute; set => m_Mute = value; }
		// Nothing is heard: the source only keeps whether it was told to play.
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Unlike Unity, where isPlaying turns false once a non-looping clip has finished,
		/// isPlaying here stays true until Stop is called, since no clip is ever played out.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class ParticleSystem : Component
	{
		[Serializable]
		public struct MinMaxCurve
		{
			public float constant;
			public MinMaxCurve(float constant) { this.constant = constant; }
		}

		// the modules are views on the system's own values, as Unity
		public struct MainModule
		{
			readonly ParticleSystem ps;
			internal MainModule(ParticleSystem ps) { this.ps = ps; }
			public float duration { get => ps.m_Duration; set => ps.m_Duration = value; }
			public bool loop { get => ps.m_Looping; set => ps.m_Looping = value; }
			public MinMaxCurve startDelay { get => ps.m_StartDelay; set => ps.m_StartDelay = value; }
		}

		public struct EmissionModule
		{
			readonly ParticleSystem ps;
			internal EmissionModule(ParticleSystem ps) { this.ps = ps; }
			public MinMaxCurve rateOverTime { get => ps.m_RateOverTime; set => ps.m_RateOverTime = value; }
			public int burstCount { get => ps.m_BurstCount; set => ps.m_BurstCount = Math.Max(0, value); }
		}

		[SerializeField] float m_Duration = 5f;
		[SerializeField] bool m_Looping = true;
		[SerializeField] MinMaxCurve m_StartDelay;
		[SerializeField] MinMaxCurve m_RateOverTime = new MinMaxCurve(10f);
		[SerializeField] int m_BurstCount;

		public MainModule main => new MainModule(this);
		public EmissionModule emission => new EmissionModule(this);
	}

	// no pixels: the stand-in draws nothing
	public static class Graphics
	{
		/// <summary>
		/// Blit leaves dest unchanged in this stub, unlike Unity, which renders source into dest
		/// through mat.
		/// </summary>
		public static void Blit(Texture source, RenderTexture dest, Material mat) { }
	}

	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawSphere(Vector3 center, float radius) { }
	}

	public class GUIContent
	{
		public string text;
		public GUIContent(string text) { this.text = text ?? ""; }
	}

	public class GUIStyle
	{
		// a plain monospace measure: charWidth per character, lineHeight per line
		public float charWidth = 7f, lineHeight = 16f;
		public Vector2 CalcSize(GUIContent content)
		{
			var lines = (content?.text ?? "").Split('\n');
			int w = 0;
			foreach (var l in lines) w = Math.Max(w, l.Length);
			return new Vector2(w * charWidth, lines.Length * lineHeight);
		}
	}

	public class GUISkin : Object
	{
		public GUIStyle label = new GUIStyle();
	}

	public static class GUI
	{
		public static GUISkin skin { get; set; } = new GUISkin();
		/// <summary>
		/// Box draws nothing here, unlike Unity, which draws a box with the content inside position
		/// during OnGUI.
		/// </summary>
		public static void Box(Rect position, GUIContent content) { }
	}

	public static class GUIUtility
	{
		// no GUI groups or matrix in the stand-in, so GUI space is screen space
		public static Vector2 ScreenToGUIPoint(Vector2 screenPoint) => screenPoint;
	}
}

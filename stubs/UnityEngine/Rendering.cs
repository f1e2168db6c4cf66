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
		public bool isEmpty => floats.Count == 0 && colors.Count == 0;
		public void Clear() { floats.Clear(); colors.Clear(); }
		public void SetFloat(string name, float value) { floats[name] = value; }
		public void SetColor(string name, Color value) { colors[name] = value; }
		public float GetFloat(string name) => floats.TryGetValue(name, out var v) ? v : 0f;
		public Color GetColor(string name) => colors.TryGetValue(name, out var v) ? v : new Color(0, 0, 0, 0);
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
		[SerializeField] string m_SortingLayerName = "Default";
		bool ownMaterial;
		MaterialPropertyBlock block;

		public bool enabled { get => m_Enabled; set => m_Enabled = value; }
		public int sortingOrder { get => m_SortingOrder; set => m_SortingOrder = value; }
		public string sortingLayerName { get => m_SortingLayerName; set => m_SortingLayerName = value; }
		public bool isVisible => m_Enabled && gameObject.activeInHierarchy;
		public Material sharedMaterial { get => m_Material; set { m_Material = value; ownMaterial = false; } }
		// the renderer's own copy of its material, made on first read after the material was given, as Unity
		public Material material
		{
			get
			{
				if (!ownMaterial && m_Material != null) { m_Material = new Material(m_Material) { name = m_Material.name + " (Instance)" }; ownMaterial = true; }
				return m_Material;
			}
			set => sharedMaterial = value;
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
		[SerializeField] Sprite m_Sprite;
		[SerializeField] Color m_Color = Color.white;
		[SerializeField] bool m_FlipX;
		[SerializeField] bool m_FlipY;
		public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
		public Color color { get => m_Color; set => m_Color = value; }
		public bool flipX { get => m_FlipX; set => m_FlipX = value; }
		public bool flipY { get => m_FlipY; set => m_FlipY = value; }
	}

	public class LineRenderer : Renderer
	{
		[SerializeField] List<Vector3> m_Positions = new List<Vector3>();
		[SerializeField] AnimationCurve m_WidthCurve = AnimationCurve.Linear(0f, 1f, 1f, 1f);
		[SerializeField] bool m_UseWorldSpace = true;
		public bool useWorldSpace { get => m_UseWorldSpace; set => m_UseWorldSpace = value; }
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
		public Vector3 GetPosition(int index) => m_Positions[index];
	}

	// Playing lasts the clip's length in game time (forever when looping).
	public class AudioSource : Behaviour
	{
		[SerializeField] AudioClip m_Clip;
		[SerializeField] bool m_Loop;
		[SerializeField] float m_Volume = 1f;
		[SerializeField] bool m_Mute;
		bool playing;
		float startedAt;

		public AudioClip clip { get => m_Clip; set => m_Clip = value; }
		public bool loop { get => m_Loop; set => m_Loop = value; }
		public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp01(value); }
		public bool mute { get => m_Mute; set => m_Mute = value; }
		public bool isPlaying => playing && m_Clip != null && (m_Loop || Time.time - startedAt < m_Clip.length);
		public float time => isPlaying ? (m_Clip.length > 0 ? (Time.time - startedAt) % m_Clip.length : 0f) : 0f;
		public void Play() { playing = m_Clip != null; startedAt = Time.time; }
		public void Stop() { playing = false; }
	}

	public class ParticleSystem : Component
	{
		[Serializable]
		public struct MinMaxCurve
		{
			public float constant;
			public MinMaxCurve(float constant) { this.constant = constant; }
			public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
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
			public bool enabled { get => ps.m_EmissionEnabled; set => ps.m_EmissionEnabled = value; }
			public MinMaxCurve rateOverTime { get => ps.m_RateOverTime; set => ps.m_RateOverTime = value; }
			public int burstCount { get => ps.m_BurstCount; set => ps.m_BurstCount = Math.Max(0, value); }
		}

		[SerializeField] float m_Duration = 5f;
		[SerializeField] bool m_Looping = true;
		[SerializeField] MinMaxCurve m_StartDelay;
		[SerializeField] bool m_EmissionEnabled = true;
		[SerializeField] MinMaxCurve m_RateOverTime = new MinMaxCurve(10f);
		[SerializeField] int m_BurstCount;

		public MainModule main => new MainModule(this);
		public EmissionModule emission => new EmissionModule(this);
	}

	// no pixels: the stand-in draws nothing
	public static class Graphics
	{
		public static void Blit(Texture source, RenderTexture dest) { }
		public static void Blit(Texture source, RenderTexture dest, Material mat) { }
	}

	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}

	public class GUIContent
	{
		public string text;
		public GUIContent() : this("") { }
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
		public GUIStyle box = new GUIStyle();
	}

	public static class GUI
	{
		public static GUISkin skin { get; set; } = new GUISkin();
		public static Color color { get; set; } = Color.white;
		public static void Box(Rect position, GUIContent content) { }
		public static void Box(Rect position, string text) { }
		public static void Label(Rect position, string text) { }
	}

	public static class GUIUtility
	{
		// no GUI groups or matrix in the stand-in, so GUI space is screen space
		public static Vector2 ScreenToGUIPoint(Vector2 screenPoint) => screenPoint;
		public static Vector2 GUIToScreenPoint(Vector2 guiPoint) => guiPoint;
	}
}

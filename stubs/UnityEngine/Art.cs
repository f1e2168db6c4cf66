// Stand-in of the Unity engine (UnityEngine art assets): blank placeholders that keep what they are told; no pixels, sound or shading.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }

	public class Texture2D : Texture
	{
		internal Texture2D() { }
		/// <summary>
		/// Width, height, format and mip flag are ignored in this stub, so the texture has no size,
		/// unlike Unity's Texture2D, which keeps them.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) { }
		/// <summary>
		/// ReadPixels and Apply do nothing in this stub, while in Unity they copy pixels from the
		/// active render target and upload them.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active { get; set; }
		internal RenderTexture() { }
		/// <summary>
		/// Width, height and depth are ignored in this stub, unlike Unity's RenderTexture, which
		/// keeps them.
		/// </summary>
		public RenderTexture(int width, int height, int depth) { }
	}

	// A placeholder sprite is 100 x 100 pixels.
	public class Sprite : Object
	{
		public Rect rect { get; set; } = new Rect(0, 0, 100, 100);
	}

	public class AudioClip : Object
	{
		public float length { get; set; }
	}

	public class Shader : Object { }

	public class TextAsset : Object
	{
		readonly byte[] m_Bytes;
		public TextAsset() : this("") { }
		public TextAsset(string text) { m_Bytes = System.Text.Encoding.UTF8.GetBytes(text ?? ""); }
		internal TextAsset(byte[] bytes) { m_Bytes = bytes; }
		// UTF-8, without a leading byte-order mark.
		public string text
		{
			get
			{
				int skip = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
				return System.Text.Encoding.UTF8.GetString(m_Bytes, skip, m_Bytes.Length - skip);
			}
		}
		public override string ToString() => text;
	}

	// Keeps the colours, floats, textures and texture offsets/scales it is given, by property name.
	public class Material : Object
	{
		readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
		readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();
		readonly Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, Vector2> m_Offsets = new Dictionary<string, Vector2>();
		readonly Dictionary<string, Vector2> m_Scales = new Dictionary<string, Vector2>();

		public Material() { }
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			foreach (var kv in source.m_Colors) m_Colors[kv.Key] = kv.Value;
			foreach (var kv in source.m_Floats) m_Floats[kv.Key] = kv.Value;
			foreach (var kv in source.m_Textures) m_Textures[kv.Key] = kv.Value;
			foreach (var kv in source.m_Offsets) m_Offsets[kv.Key] = kv.Value;
			foreach (var kv in source.m_Scales) m_Scales[kv.Key] = kv.Value;
		}

		public Shader shader { get; set; }
		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
		public Vector2 mainTextureOffset { get => GetTextureOffset("_MainTex"); set => SetTextureOffset("_MainTex", value); }
		public Vector2 mainTextureScale { get => GetTextureScale("_MainTex"); set => SetTextureScale("_MainTex", value); }

		public Color GetColor(string name) => m_Colors.TryGetValue(name, out var c) ? c : Color.white;
		public void SetColor(string name, Color value) { m_Colors[name] = value; }
		public void SetFloat(string name, float value) { m_Floats[name] = value; }
		public Texture GetTexture(string name) => m_Textures.TryGetValue(name, out var t) ? t : null;
		public void SetTexture(string name, Texture value) { m_Textures[name] = value; }
		public Vector2 GetTextureOffset(string name) => m_Offsets.TryGetValue(name, out var v) ? v : Vector2.zero;
		public void SetTextureOffset(string name, Vector2 value) { m_Offsets[name] = value; }
		public Vector2 GetTextureScale(string name) => m_Scales.TryGetValue(name, out var v) ? v : Vector2.one;
		public void SetTextureScale(string name, Vector2 value) { m_Scales[name] = value; }
	}
}

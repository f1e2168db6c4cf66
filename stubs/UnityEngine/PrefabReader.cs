// Stand-in of the Unity engine (prefab loading): builds asset GameObjects from the JSON prefab format of DESIGN.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	internal static class PrefabReader
	{
		const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

		// Builds the whole tree first, hands the root to onBuilt (so the cache holds it), then fills the fields.
		public static GameObject Read(string json, string path, Action<GameObject> onBuilt)
		{
			var options = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };
			using (JsonDocument doc = JsonDocument.Parse(json, options))
			{
				var pending = new List<(object target, JsonElement fields)>();
				GameObject root = Build(doc.RootElement, null, pending);
				onBuilt(root);
				foreach (var (target, fields) in pending) Fill(target, fields, root, path);
				return root;
			}
		}

		static GameObject Build(JsonElement node, Transform parent, List<(object, JsonElement)> pending)
		{
			GameObject go = GameObject.CreateAsset(node.TryGetProperty("name", out var n) ? n.GetString() : "GameObject");
			if (parent != null) go.transform.SetParent(parent, false);
			if (node.TryGetProperty("layer", out var layer))
				go.layer = layer.ValueKind == JsonValueKind.String ? LayerMask.NameToLayer(layer.GetString()) : layer.GetInt32();
			if (node.TryGetProperty("position", out var p)) go.transform.localPosition = (Vector3)ToValue(p, typeof(Vector3), go, "");
			if (node.TryGetProperty("rotation", out var r)) go.transform.localRotation = (Quaternion)ToValue(r, typeof(Quaternion), go, "");
			if (node.TryGetProperty("scale", out var s)) go.transform.localScale = (Vector3)ToValue(s, typeof(Vector3), go, "");
			if (node.TryGetProperty("components", out var comps))
			{
				var listed = new List<Component>();
				foreach (JsonElement c in comps.EnumerateArray())
				{
					Type t = ResolveType(c.GetProperty("type").GetString(), typeof(Component));
					// The transform, or a component already added (e.g. by RequireComponent) and not yet listed, is reused.
					Component comp = typeof(Transform).IsAssignableFrom(t) ? go.transform
						: go.GetComponents<Component>().FirstOrDefault(x => x.GetType() == t && !listed.Contains(x)) ?? go.AddComponent(t);
					listed.Add(comp);
					if (c.TryGetProperty("fields", out var fields)) pending.Add((comp, fields));
				}
			}
			if (node.TryGetProperty("children", out var children))
				foreach (JsonElement child in children.EnumerateArray()) Build(child, go.transform, pending);
			if (node.TryGetProperty("active", out var active)) go.SetActive(active.GetBoolean());
			return go;
		}

		static void Fill(object target, JsonElement fields, GameObject root, string path)
		{
			foreach (JsonProperty f in fields.EnumerateObject())
				if (f.Name != "type") SetMember(target, f.Name, f.Value, root, path);
		}

		// A public or [SerializeField] field of any class level, else a public settable property.
		static void SetMember(object target, string name, JsonElement value, GameObject root, string path)
		{
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, Declared);
				if (f != null && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)))
				{
					f.SetValue(target, ToValue(value, f.FieldType, root, path));
					return;
				}
			}
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				PropertyInfo p = t.GetProperty(name, Declared);
				if (p != null && p.SetMethod != null && p.SetMethod.IsPublic && p.GetIndexParameters().Length == 0)
				{
					p.SetValue(target, ToValue(value, p.PropertyType, root, path));
					return;
				}
			}
			Debug.LogWarning("prefab " + path + ": " + target.GetType().Name + " has no field '" + name + "'");
		}

		static object ToValue(JsonElement v, Type t, GameObject root, string path)
		{
			if (v.ValueKind == JsonValueKind.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
			if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
			{
				// A path inside the prefab ("" or "." = root), else a Resources path.
				string s = v.GetString();
				Transform found = s == "" || s == "." ? root.transform : root.transform.Find(s);
				if (found == null) return Resources.Load(s, t);
				if (t == typeof(GameObject)) return found.gameObject;
				return found.GetComponent(t);
			}
			// An asset by its resource path, or written in place as a JSON object (an animator controller's clips).
			if (typeof(Object).IsAssignableFrom(t) && v.ValueKind == JsonValueKind.String) return Resources.Load(v.GetString(), t);
			if (t == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
			if (t == typeof(bool)) return v.ValueKind == JsonValueKind.String ? bool.Parse(v.GetString()) : v.GetBoolean();
			if (t.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString()) : Enum.ToObject(t, v.GetInt64());
			if (t.IsPrimitive || t == typeof(decimal))
				return v.ValueKind == JsonValueKind.String ? Convert.ChangeType(v.GetString(), t, CultureInfo.InvariantCulture)
					: Convert.ChangeType(t == typeof(float) || t == typeof(double) ? (object)v.GetDouble() : v.GetDecimal(), t, CultureInfo.InvariantCulture);
			if (t == typeof(Vector2)) { var a = Floats(v); return new Vector2(a[0], a[1]); }
			if (t == typeof(Vector3)) { var a = Floats(v); return new Vector3(a[0], a[1], a[2]); }
			if (t == typeof(Vector4)) { var a = Floats(v); return new Vector4(a[0], a[1], a[2], a[3]); }
			if (t == typeof(Quaternion)) { var a = Floats(v); return Quaternion.Euler(a[0], a[1], a[2]); }
			if (t == typeof(Color)) { var a = Floats(v); return new Color(a[0], a[1], a[2], v.GetArrayLength() > 3 ? a[3] : 1f); }
			if (t == typeof(Rect)) { var a = Floats(v); return new Rect(a[0], a[1], a[2], a[3]); }
			if (t.IsArray)
			{
				Type e = t.GetElementType();
				Array arr = Array.CreateInstance(e, v.GetArrayLength());
				int i = 0;
				foreach (JsonElement x in v.EnumerateArray()) arr.SetValue(ToValue(x, e, root, path), i++);
				return arr;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type e = t.GetGenericArguments()[0];
				var list = (IList)Activator.CreateInstance(t);
				foreach (JsonElement x in v.EnumerateArray()) list.Add(ToValue(x, e, root, path));
				return list;
			}
			if (v.ValueKind == JsonValueKind.Object)
			{
				// A class or struct: its "type" key (if any) names the class to create, the other keys fill it.
				Type made = v.TryGetProperty("type", out var tn) ? ResolveType(tn.GetString(), t) : t;
				object o = Activator.CreateInstance(made, true);
				Fill(o, v, root, path);
				return o;
			}
			// A scalar for a class: create it and set its Value (Behavior Designer shared variables).
			object holder = Activator.CreateInstance(t, true);
			SetMember(holder, "Value", v, root, path);
			return holder;
		}

		static float[] Floats(JsonElement v)
		{
			var a = new float[4];
			int i = 0;
			foreach (JsonElement x in v.EnumerateArray()) if (i < 4) a[i++] = x.GetSingle();
			return a;
		}

		// The program's assemblies are loaded on first use; a prefab may name a type before anything used its assembly.
		static void LoadReferences(Assembly asm)
		{
			if (asm == null || !s_Loaded.Add(asm.FullName)) return;
			foreach (AssemblyName name in asm.GetReferencedAssemblies())
			{
				try { LoadReferences(Assembly.Load(name)); }
				catch (Exception) { }
			}
		}

		static readonly HashSet<string> s_Loaded = new HashSet<string>();

		// By full or simple name across all loaded assemblies, assignable to baseType.
		internal static Type ResolveType(string name, Type baseType)
		{
			string key = baseType.FullName + "|" + name;
			if (s_Types.TryGetValue(key, out Type found)) return found;
			Type simple = null;
			LoadReferences(Assembly.GetEntryAssembly());
			foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try { types = asm.GetTypes(); }
				catch (ReflectionTypeLoadException e) { types = e.Types.Where(x => x != null).ToArray(); }
				foreach (Type t in types)
				{
					if (t.IsAbstract || !baseType.IsAssignableFrom(t)) continue;
					if (t.FullName == name) { found = t; break; }
					if (simple == null && t.Name == name) simple = t;
				}
				if (found != null) break;
			}
			found ??= simple ?? throw new Exception("prefab: no type '" + name + "' deriving from " + baseType.Name);
			return s_Types[key] = found;
		}
	}
}

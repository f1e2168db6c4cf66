// Stand-in of the Unity engine (UnityEngine): Transform hierarchy and RectTransform layout values.
using System.Collections;
using System.Collections.Generic;
using UnityEngine.PlayerLoop;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();

		protected Transform() { }

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent { get => parentT; set => SetParent(value, true); }
		public int childCount => children.Count;
		/// <summary>
		/// An index outside 0..childCount-1 throws the list's ArgumentOutOfRangeException here,
		/// while Unity throws a UnityException that reports the child index as out of bounds.
		/// </summary>
		public Transform GetChild(int index) => children[index];

		public Vector3 position
		{
			get => parentT == null ? localPosition : parentT.localToWorldMatrix.MultiplyPoint3x4(localPosition);
			set => localPosition = parentT == null ? value : parentT.worldToLocalMatrix.MultiplyPoint3x4(value);
		}
		public Quaternion rotation
		{
			get => parentT == null ? localRotation : parentT.rotation * localRotation;
			set => localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
		/// <summary>
		/// This multiplies the scales axis by axis and ignores the parent's rotation. Unity takes
		/// lossyScale from the world matrix, so the two can differ under a rotated parent with
		/// non-uniform scale.
		/// </summary>
		public Vector3 lossyScale => parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale);
		public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }

		public Matrix4x4 localToWorldMatrix
		{
			get
			{
				Matrix4x4 m = Matrix4x4.TRS(localPosition, localRotation, localScale);
				return parentT == null ? m : parentT.localToWorldMatrix * m;
			}
		}
		public Matrix4x4 worldToLocalMatrix => localToWorldMatrix.inverse;

		public void Translate(Vector3 translation, Space relativeTo) => position += relativeTo == Space.World ? translation : rotation * translation;

		public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);
		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 dir = worldPosition - position;
			if (dir.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(dir, worldUp);
		}

		public void SetParent(Transform p) => SetParent(p, true);

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == parentT) return;
			for (Transform t = p; t != null; t = t.parentT) if (t == this) return;   // would make a loop
			GameObject go = gameObject;
			bool asset = p != null ? p.gameObject.isAsset : go.isAsset;
			if (go.isAsset && !asset)
			{
				Debug.LogError("Setting the parent of a transform which resides in a Prefab Asset is disabled: " + go.name);
				return;
			}
			bool was = go.Live;
			SetParentCore(p, worldPositionStays);
			if (asset) go.SetAsset(true);
			bool now = go.Live;
			if (was && !now) EngineLoop.Deactivate(go);
			else if (!was && now) EngineLoop.Activate(go);
		}

		// Moves in the hierarchy only, no lifecycle calls.
		internal void SetParentCore(Transform p, bool worldPositionStays)
		{
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			parentT?.children.Remove(this);
			parentT = p;
			p?.children.Add(this);
			if (!worldPositionStays) return;
			position = wp;
			rotation = wr;
			if (p != null)
			{
				Vector3 ps = p.lossyScale;
				ws = new Vector3(ps.x == 0 ? 0 : ws.x / ps.x, ps.y == 0 ? 0 : ws.y / ps.y, ps.z == 0 ? 0 : ws.z / ps.z);
			}
			localScale = ws;
		}

		public void SetSiblingIndex(int index)
		{
			// A root transform keeps its place in this stub and the call does nothing, unlike
			// Unity, which reorders a root object among its scene's root objects.
			if (parentT == null) return;
			List<Transform> list = parentT.children;
			list.Remove(this);
			list.Insert(System.Math.Max(0, System.Math.Min(index, list.Count)), this);
		}
		public void SetAsFirstSibling() => SetSiblingIndex(0);
		public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

		// A descendant by path "a/b/c" (inactive ones too).
		public Transform Find(string path)
		{
			if (string.IsNullOrEmpty(path)) return this;
			return Find(path.Split('/'), 0);
		}

		Transform Find(string[] parts, int i)
		{
			if (i == parts.Length) return this;
			if (parts[i].Length == 0) return Find(parts, i + 1);
			foreach (Transform child in children)
				if (child.name == parts[i])
				{
					Transform found = child.Find(parts, i + 1);
					if (found != null) return found;
				}
			return null;
		}

		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

		internal virtual void CopyLocal(Transform src)
		{
			localPosition = src.localPosition;
			localRotation = src.localRotation;
			localScale = src.localScale;
		}
	}

	// Every GameObject's transform is one of these. anchoredPosition is kept in localPosition (relative to the anchor point).
	public sealed class RectTransform : Transform
	{
		Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f), m_AnchorMax = new Vector2(0.5f, 0.5f);
		Vector2 m_Pivot = new Vector2(0.5f, 0.5f);

		public RectTransform() { }

		public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
		public Vector2 anchorMin { get => m_AnchorMin; set { Vector2 a = anchoredPosition; m_AnchorMin = value; anchoredPosition = a; } }
		public Vector2 anchorMax { get => m_AnchorMax; set { Vector2 a = anchoredPosition; m_AnchorMax = value; anchoredPosition = a; } }

		Rect ParentRect => parentT is RectTransform p ? p.rect : new Rect(0, 0, 0, 0);

		public Rect rect
		{
			get
			{
				Vector2 size = sizeDelta + Vector2.Scale(m_AnchorMax - m_AnchorMin, ParentRect.size);
				return new Rect(-m_Pivot.x * size.x, -m_Pivot.y * size.y, size.x, size.y);
			}
		}

		// The point in the parent's space that anchoredPosition is measured from.
		Vector2 AnchorPoint
		{
			get
			{
				Rect pr = ParentRect;
				Vector2 a = m_AnchorMin + Vector2.Scale(m_AnchorMax - m_AnchorMin, m_Pivot);
				return pr.position + Vector2.Scale(a, pr.size);
			}
		}

		public Vector2 anchoredPosition
		{
			get { Vector2 r = AnchorPoint; Vector3 lp = localPosition; return new Vector2(lp.x - r.x, lp.y - r.y); }
			set { Vector2 r = AnchorPoint; localPosition = new Vector3(r.x + value.x, r.y + value.y, localPosition.z); }
		}

		public Vector2 offsetMin
		{
			get => anchoredPosition - Vector2.Scale(sizeDelta, m_Pivot);
			set
			{
				Vector2 d = value - offsetMin;
				sizeDelta -= d;
				anchoredPosition += Vector2.Scale(d, Vector2.one - m_Pivot);
			}
		}

		public Vector2 offsetMax
		{
			get => anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - m_Pivot);
			set
			{
				Vector2 d = value - offsetMax;
				sizeDelta += d;
				anchoredPosition += Vector2.Scale(d, m_Pivot);
			}
		}

		internal override void CopyLocal(Transform src)
		{
			base.CopyLocal(src);
			if (src is RectTransform r)
			{
				m_AnchorMin = r.m_AnchorMin; m_AnchorMax = r.m_AnchorMax; m_Pivot = r.m_Pivot; sizeDelta = r.sizeDelta;
			}
		}
	}
}

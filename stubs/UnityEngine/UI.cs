// Stand-in of the Unity engine (UnityEngine.UI, Canvas, CanvasGroup, UIVertex): UI components that hold their values; nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.PlayerLoop;

namespace UnityEngine
{
	public interface ICanvasRaycastFilter { bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera); }

	[Serializable]
	public struct UIVertex
	{
		public Vector3 position;
		public Color32 color;
		public Vector2 uv0;
		public static UIVertex simpleVert => new UIVertex { color = new Color32(255, 255, 255, 255) };
	}

	public class Canvas : Behaviour
	{
		[SerializeField] bool m_OverrideSorting;
		[SerializeField] int m_SortingOrder;
		public bool overrideSorting { get => m_OverrideSorting; set => m_OverrideSorting = value; }
		public int sortingOrder { get => m_SortingOrder; set => m_SortingOrder = value; }
	}

	public class CanvasGroup : Behaviour
	{
		[SerializeField] float m_Alpha = 1f;
		public float alpha { get => m_Alpha; set => m_Alpha = Mathf.Clamp01(value); }
	}
}

namespace UnityEngine.UI
{
	public class VertexHelper
	{
		readonly List<UIVertex> m_Verts = new List<UIVertex>();
		readonly List<int> m_Indices = new List<int>();
		public void Clear() { m_Verts.Clear(); m_Indices.Clear(); }
		public void AddVert(UIVertex v) { m_Verts.Add(v); }
		public void AddVert(Vector3 position, Color32 color, Vector2 uv0)
		{
			var v = UIVertex.simpleVert; v.position = position; v.color = color; v.uv0 = uv0; AddVert(v);
		}
		public void AddTriangle(int idx0, int idx1, int idx2) { m_Indices.Add(idx0); m_Indices.Add(idx1); m_Indices.Add(idx2); }
		// Each vertex of the stream is a new vertex; every three make a triangle.
		public void AddUIVertexTriangleStream(List<UIVertex> verts)
		{
			foreach (var v in verts) { m_Indices.Add(m_Verts.Count); m_Verts.Add(v); }
		}
		// Output: one vertex per index (the triangle list).
		public void GetUIVertexStream(List<UIVertex> stream)
		{
			stream.Clear();
			foreach (int i in m_Indices) stream.Add(m_Verts[i]);
		}
	}

	public abstract class Graphic : UIBehaviour
	{
		static Material s_DefaultMaterial;
		[SerializeField] Color m_Color = Color.white;
		[SerializeField] Material m_Material;
		[SerializeField] bool m_RaycastTarget = true;
		Coroutine m_Fade;

		public virtual Color color { get => m_Color; set => m_Color = value; }
		public virtual Material material
		{
			// When no material is set, every graphic shares one material that has no shader. Unity
			// gives its built-in default UI material instead.
			get => m_Material != null ? m_Material : (s_DefaultMaterial ??= new Material((Shader)null) { name = "Default UI Material" });
			set => m_Material = value;
		}
		public virtual bool raycastTarget { get => m_RaycastTarget; set => m_RaycastTarget = value; }
		public RectTransform rectTransform => transform as RectTransform;
		protected bool useLegacyMeshGeneration { get; set; }

		// The mesh a rebuild would draw: one quad over the rect, in the graphic's colour.
		protected virtual void OnPopulateMesh(VertexHelper vh)
		{
			Rect r = rectTransform != null ? rectTransform.rect : new Rect(0, 0, 0, 0);
			vh.Clear();
			vh.AddVert(new Vector3(r.xMin, r.yMin), color, new Vector2(0, 0));
			vh.AddVert(new Vector3(r.xMin, r.yMax), color, new Vector2(0, 1));
			vh.AddVert(new Vector3(r.xMax, r.yMax), color, new Vector2(1, 1));
			vh.AddVert(new Vector3(r.xMax, r.yMin), color, new Vector2(1, 0));
			vh.AddTriangle(0, 1, 2);
			vh.AddTriangle(2, 3, 0);
		}

		// Fades color.a to alpha over duration (at once if duration <= 0 or the object is inactive).
		public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
		{
			// Unity's CrossFadeAlpha fades the CanvasRenderer's alpha and leaves color as it was
			// set. This stub writes the fade into color.a, so reading color afterwards shows the
			// faded alpha.
			if (m_Fade != null) { StopCoroutine(m_Fade); m_Fade = null; }
			if (duration <= 0f || !gameObject.activeInHierarchy) { SetAlpha(alpha); return; }
			m_Fade = StartCoroutine(Fade(color.a, alpha, duration, ignoreTimeScale));
		}

		IEnumerator Fade(float from, float to, float duration, bool ignoreTimeScale)
		{
			for (float t = 0f; t < duration; )
			{
				yield return null;
				t += ignoreTimeScale ? EngineLoop.FrameTime : Time.deltaTime;
				SetAlpha(Mathf.Lerp(from, to, t / duration));
			}
			m_Fade = null;
		}

		void SetAlpha(float a) { Color c = color; c.a = a; color = c; }
	}

	public abstract class MaskableGraphic : Graphic { }

	public class Image : MaskableGraphic, ICanvasRaycastFilter
	{
		[SerializeField] Sprite m_Sprite;
		[SerializeField] bool m_PreserveAspect;
		[SerializeField] float m_FillAmount = 1f;
		public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
		public bool preserveAspect { get => m_PreserveAspect; set => m_PreserveAspect = value; }
		public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }
		// The sprite's pixel size (0 without a sprite).
		public virtual float preferredWidth => sprite != null ? sprite.rect.width : 0f;
		/// <summary>
		/// Both sizes are the sprite's raw pixel rect. Unity also divides them by the image's
		/// pixelsPerUnit ratio.
		/// </summary>
		public virtual float preferredHeight => sprite != null ? sprite.rect.height : 0f;
		public virtual bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera) => true;
	}

	public class Text : MaskableGraphic
	{
		[SerializeField] string m_Text = "";
		public virtual string text { get => m_Text; set => m_Text = value ?? ""; }
	}

	public class RawImage : MaskableGraphic
	{
		[SerializeField] Texture m_Texture;
		public Texture texture { get => m_Texture; set => m_Texture = value; }
	}

	public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler
	{
		[SerializeField] bool m_Interactable = true;
		public bool interactable { get => m_Interactable; set => m_Interactable = value; }

		/// <summary>
		/// This reads only the component's own flag. Unity's IsInteractable also returns false when
		/// a parent CanvasGroup blocks interaction.
		/// </summary>
		public virtual bool IsInteractable() => m_Interactable;

		public virtual void OnPointerDown(PointerEventData eventData)
		{
			if (eventData != null && eventData.button != PointerEventData.InputButton.Left) return;
			if (IsInteractable() && EventSystem.current != null) EventSystem.current.SetSelectedGameObject(gameObject, eventData);
		}
		public virtual void OnPointerUp(PointerEventData eventData) { }
	}

	public class Button : Selectable, IPointerClickHandler
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }

		[SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
		public ButtonClickedEvent onClick { get => m_OnClick; set => m_OnClick = value; }

		// Fires onClick when active and interactable.
		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (eventData != null && eventData.button != PointerEventData.InputButton.Left) return;
			if (!IsActive() || !IsInteractable()) return;
			m_OnClick.Invoke();
		}
	}

	public class Slider : Selectable
	{
		[SerializeField] float m_Value;
		/// <summary>
		/// The range is fixed at 0..1 here. Unity clamps to minValue..maxValue, can round to whole
		/// numbers and raises onValueChanged when the value changes.
		/// </summary>
		public virtual float value { get => m_Value; set => m_Value = Mathf.Clamp01(value); }
	}

	public class CanvasScaler : UIBehaviour
	{
		[SerializeField] float m_MatchWidthOrHeight;
		public float matchWidthOrHeight { get => m_MatchWidthOrHeight; set => m_MatchWidthOrHeight = value; }
	}

	// Base of mesh modifiers; the engine would call ModifyMesh on rebuild.
	public abstract class BaseMeshEffect : UIBehaviour
	{
		public abstract void ModifyMesh(VertexHelper vh);
	}
}

// Stand-in of the Unity engine (UnityEngine.EventSystems): event data, handler interfaces, ExecuteEvents delivery and the selection.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
	public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }
	public interface IMoveHandler : IEventSystemHandler { void OnMove(AxisEventData eventData); }

	public class BaseEventData
	{
		/// <summary>
		/// The event system argument is dropped in this stub. Unity's BaseEventData keeps it and
		/// reads selectedObject and currentInputModule through it, and neither of those exists
		/// here.
		/// </summary>
		public BaseEventData(EventSystem eventSystem) { }
	}

	public class PointerEventData : BaseEventData
	{
		public enum InputButton { Left = 0, Right = 1, Middle = 2 }
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
		public InputButton button = InputButton.Left;
	}

	public class AxisEventData : BaseEventData
	{
		public AxisEventData(EventSystem eventSystem) : base(eventSystem) { }
	}

	public abstract class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive() => enabled && gameObject.activeInHierarchy;
	}

	public class EventSystem : UIBehaviour
	{
		public static EventSystem current { get; set; }
		GameObject m_Selected;
		bool m_Selecting;
		public GameObject currentSelectedGameObject => m_Selected;

		void OnEnable() { if (current == null) current = this; }
		void OnDisable() { if (current == this) current = null; }

		public void SetSelectedGameObject(GameObject selected) { SetSelectedGameObject(selected, new BaseEventData(this)); }
		public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
		{
			// A call made while a selection change is already in progress returns silently in this
			// stub. Unity also logs an error saying it is attempting to select while already
			// selecting.
			if (m_Selecting || selected == m_Selected) return;
			m_Selecting = true;
			ExecuteEvents.Execute(m_Selected, pointer, ExecuteEvents.deselectHandler);
			m_Selected = selected;
			ExecuteEvents.Execute(m_Selected, pointer, ExecuteEvents.selectHandler);
			m_Selecting = false;
		}
	}

	public static class ExecuteEvents
	{
		public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

		/// <summary>
		/// Event data of the wrong type gives null in this stub, so the handler is called with
		/// null. Unity throws an ArgumentException instead.
		/// </summary>
		public static T ValidatedEventData<T>(BaseEventData data) where T : class => data as T;

		public static EventFunction<IPointerDownHandler> pointerDownHandler { get; } = (h, d) => h.OnPointerDown(ValidatedEventData<PointerEventData>(d));
		public static EventFunction<IPointerUpHandler> pointerUpHandler { get; } = (h, d) => h.OnPointerUp(ValidatedEventData<PointerEventData>(d));
		public static EventFunction<IPointerClickHandler> pointerClickHandler { get; } = (h, d) => h.OnPointerClick(ValidatedEventData<PointerEventData>(d));
		public static EventFunction<ISelectHandler> selectHandler { get; } = (h, d) => h.OnSelect(d);
		public static EventFunction<IDeselectHandler> deselectHandler { get; } = (h, d) => h.OnDeselect(d);

		// Calls the handler on every active and enabled component of target that implements T; true if there was one.
		public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
		{
			var handlers = GetHandlers<T>(target);
			foreach (var h in handlers)
			{
				// As in Unity, a handler's exception is logged and the others still run.
				try { functor(h, eventData); }
				catch (Exception e) { Debug.LogError(e.ToString()); }
			}
			return handlers.Count > 0;
		}

		static List<T> GetHandlers<T>(GameObject go)
		{
			var list = new List<T>();
			if (go == null || !go.activeInHierarchy) return list;
			foreach (var c in go.GetComponents<Component>())
				if (c is T h && (!(c is Behaviour b) || b.enabled)) list.Add(h);
			return list;
		}
	}
}

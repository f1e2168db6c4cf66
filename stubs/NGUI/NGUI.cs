// Replacement of NGUI (Tasharen): the widgets, button/toggle data, alpha tween and event delegate that src calls.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = new Color(1f, 1f, 1f, 1f);

	public float alpha
	{
		get { return color.a; }
		set { var c = color; c.a = value; color = c; }
	}
}

public class UILabel : UIWidget
{
	public string text = "";
	public int fontSize = 16;
	public int spacingX;
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UIProgressBar : MonoBehaviour
{
	float mValue = 1f;
	public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}

public class UISlider : UIProgressBar
{
}

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
	public Color defaultColor = new Color(1f, 1f, 1f, 1f);
	public Color hover = new Color(1f, 1f, 1f, 1f);
	public Color pressed = new Color(1f, 1f, 1f, 1f);
	public string normalSprite, hoverSprite, pressedSprite;
}

public class UIToggle : MonoBehaviour
{
	// Every enabled toggle.
	public static BetterList<UIToggle> list = new BetterList<UIToggle>();

	public int group;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	bool mValue;

	// Turning one toggle of a group on turns the others of that group off.
	public bool value
	{
		get { return mValue; }
		set
		{
			if (mValue == value) return;
			mValue = value;
			if (value && group != 0)
			{
				for (int i = 0; i < list.size; i++)
					if (list[i] != this && list[i] != null && list[i].group == group) list[i].value = false;
			}
		}
	}

	void OnEnable() { list.Add(this); }
	void OnDisable() { list.Remove(this); }
}

// Tween of a widget's alpha between from and to.
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		var w = GetComponent<UIWidget>();
		if (w != null) w.alpha = from + (to - from) * factor;
	}
}

// Base of NGUI's tweens: after delay, runs factor 0..1 over duration on the frame loop, then disables itself.
public abstract class UITweener : MonoBehaviour
{
	public float delay;
	public float duration = 1f;
	float elapsed;

	public static T Begin<T>(GameObject go, float duration, float delay) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.duration = duration;
		comp.delay = delay;
		comp.elapsed = 0f;
		comp.enabled = true;
		return comp;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		float f = duration > 0f ? Mathf.Clamp01((elapsed - delay) / duration) : 1f;
		Sample(f, f >= 1f);
		if (f >= 1f) enabled = false;
	}

	public void Sample(float factor, bool isFinished)
	{
		OnUpdate(Mathf.Clamp01(factor), isFinished);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);
}

// A call to a named method of a MonoBehaviour, with one Parameter per method parameter.
public class EventDelegate
{
	public class Parameter
	{
		public object value;
		public Parameter() { }
		public Parameter(object val) { value = val; }
	}

	public MonoBehaviour target;
	public string methodName;
	public Parameter[] parameters;

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
		MethodInfo m = target == null ? null : target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		int n = m == null ? 0 : m.GetParameters().Length;
		parameters = new Parameter[n];
		for (int i = 0; i < n; i++) parameters[i] = new Parameter();
	}

	public static EventDelegate Add(List<EventDelegate> list, EventDelegate ed)
	{
		if (list != null && ed != null) list.Add(ed);
		return ed;
	}
}

// NGUI's growable list: size is the number of items in use.
public class BetterList<T>
{
	readonly List<T> items = new List<T>();
	public int size { get { return items.Count; } }
	public T this[int i] { get { return items[i]; } set { items[i] = value; } }
	public void Add(T item) { items.Add(item); }
	public bool Remove(T item) { return items.Remove(item); }
}

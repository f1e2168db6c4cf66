// Stand-in of the Unity engine (UnityEngine.Events): plain UnityEvent / UnityAction listener lists.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	// Runtime listeners only; they are not serialised, so a copied event starts empty (as in Unity).
	[Serializable]
	public abstract class UnityEventBase
	{
		protected readonly List<Delegate> m_Calls = new List<Delegate>();
		public void RemoveAllListeners() { m_Calls.Clear(); }
		protected void Add(Delegate d) { if (d != null) m_Calls.Add(d); }
		protected Delegate[] Calls() => m_Calls.ToArray();
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { Add(call); }
		public void Invoke() { foreach (var d in Calls()) ((UnityAction)d)(); }
	}
}

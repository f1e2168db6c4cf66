/*
 * Tween component that moves a UI element by driving its RectTransform.anchoredPosition,
 * interpolating linearly between from and to.
 */
using UnityEngine;
namespace uTools{
	[AddComponentMenu("uTools/Tween/Tween Position(uTools)")]
	public class uTweenPosition : uTween<Vector3> {

		private RectTransform mRectTransform;
		public RectTransform cachedRectTransform{
			get{
				if (mRectTransform == null)
				{
					mRectTransform = GetComponent<RectTransform>();
				}
				return mRectTransform;
			}
		}
		public override Vector3 value {
			// anchoredPosition is a Vector2, so reads give z = 0 and the z of an assigned value is
			// dropped.
			get { return cachedRectTransform.anchoredPosition; }
			set { cachedRectTransform.anchoredPosition = value; }
		}
		/// <summary>
		/// With factor 0.25, from (0,0,0) and to (100,40,0) give (25,10,0).
		/// </summary>
		protected override void OnUpdate (float factor, bool isFinished){value = from + factor * (to - from);} 
		static public uTweenPosition Begin (GameObject go, Vector3 from, Vector3 to, float duration = 1f, float delay = 0f)
		{
			uTweenPosition comp = uTweener.Begin<uTweenPosition>(go, duration);
			comp.value = from;
			comp.from = from;
			comp.to = to;
			comp.duration = duration;
			comp.delay = delay;
			// A duration of zero or less finishes at once: the tween is sampled at 1 and disabled.
			if (duration <= 0f)
			{
				comp.Sample(1f, true);
				comp.enabled = false;
			}
			return comp;
		}
	}
}

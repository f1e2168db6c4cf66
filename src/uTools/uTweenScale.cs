/*
 * Tween component that scales a UI element by driving RectTransform.localScale linearly between
 * from and to. Begin applies the start scale immediately.
 */
using UnityEngine;
namespace uTools{
	[AddComponentMenu("uTools/Tween/Tween Scale(uTools)")]
	public class uTweenScale : uTween<Vector3> {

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
			get { return cachedRectTransform.localScale; }
			set { cachedRectTransform.localScale = value; }
		}
		/// <summary>
		/// With factor 0.5, from (0,0,1) and to (1,1,1) give (0.5,0.5,1). The factor is not clamped
		/// here, so values outside 0..1 go past the ends.
		/// </summary>
		protected override void OnUpdate (float factor, bool isFinished){value = from + factor * (to - from);} 
		static public uTweenScale Begin (GameObject go, Vector3 from, Vector3 to, float duration = 1f, float delay = 0f)
		{
			uTweenScale comp = uTweener.Begin<uTweenScale>(go, duration);
			comp.value = from;
			comp.from = from;
			comp.to = to;
			comp.duration = duration;
			comp.delay = delay;
			if (duration <= 0f)
			{
				comp.Sample(1f, true);
				comp.enabled = false;
			}
			return comp;
		}
	}
}

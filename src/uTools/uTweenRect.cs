/*
 * Tweens a UI element's sizeDelta (width and height) linearly from from to to. The interpolated
 * Vector2 is kept in value and copied to the RectTransform on each update.
 */
using UnityEngine;
namespace uTools{
	[AddComponentMenu("uTools/Tween/Tween Width(uTools)")]
	public class uTweenRect : uTween<Vector2> {
		private RectTransform mRectTransform;
		public RectTransform cacheRectTransform{
			get{
				if (null == mRectTransform) {
					mRectTransform = GetComponent<RectTransform>();
				}
				return mRectTransform;
			}
		}
		protected override void OnUpdate(float factor,bool isFinished){
			value = from + factor * (to - from);
			cacheRectTransform.sizeDelta = value;
		}
		static public uTweenRect Begin(RectTransform go,Vector2 from,Vector2 to,float duration,float delay){
			uTweenRect tweenWidth = uTweener.Begin<uTweenRect>(go.gameObject,duration);
			tweenWidth.value = from;
			tweenWidth.from  = from;
			tweenWidth.to = to;
			tweenWidth.delay = delay;
			// With a duration of zero or less, sampling at 1 sets sizeDelta to to straight away,
			// and the component is disabled.
			if (duration <= 0)
			{
				tweenWidth.Sample(1f,true);
				tweenWidth.enabled = false;
			}
			return tweenWidth;
		}
	}
}

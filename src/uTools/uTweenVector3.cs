/*
 * Interpolates a Vector3 into value without applying it to any component, so other code reads
 * value. As in the other tweens, a duration of zero or less samples the end at once.
 */
using UnityEngine;
namespace uTools{
	public class uTweenVector3 : uTween<Vector3> {
		protected override void OnUpdate(float factor,bool isFinished){
			value = from +  factor * (to - from);
		}
		static public uTweenVector3 Begin(GameObject go,Vector3 from,Vector3 to,float duration,float delay){
			uTweenVector3 comp = uTweener.Begin<uTweenVector3>(go,duration);
			comp.value = from;
			comp.from = from;
			comp.to = to;
			comp.delay = delay;
			if (duration <= 0.0f)
			{
				comp.Sample(1f,true);
				comp.enabled = false;
			}
			return comp;
		}
	}
}

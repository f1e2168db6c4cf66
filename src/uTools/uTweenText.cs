using UnityEngine;
using UnityEngine.UI;
namespace uTools{
	[AddComponentMenu("uTools/Tween/Tween Text(uTools)")]
	public class uTweenText  : uTween<float>{
		UnityEngine.UI.Text mText = null;
		public UnityEngine.UI.Text cacheText{
			get{
				if (null == mText) {
					mText = GetComponent<UnityEngine.UI.Text> ();
				}
				return mText;
			}
		}
		/// <summary>
		/// Decimal places kept; 0 shows whole numbers.
		/// </summary>
		public int digits = 0;
		/// <summary>
		/// The incoming factor is mapped between from and to, and the result is shown rounded to
		/// digits places, e.g. 12.37 with digits 1 shows 12.4.
		/// </summary>
		protected override void OnUpdate(float value, bool isFinished){
			this.value = from + value * (to - from);
			cacheText.text = System.Math.Round((double)this.value, digits).ToString();
		}
		static public uTweenText Begin(UnityEngine.UI.Text label,float from,float to,float duration,float delay){
			uTweenText comp = uTweener.Begin<uTweenText>(label.gameObject,duration);
			comp.value = from;
			comp.from = from;
			comp.to = to;
			comp.delay = delay;
			// A zero or negative duration jumps to the end and disables the component.
			if (duration <= 0)
			{
				comp.Sample(1f,true);
				comp.enabled = false;
			}
			return comp;
		}
	}
}

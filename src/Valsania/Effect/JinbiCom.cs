/*
 * Pops an object in. On enable it starts at zero scale; then, over a random 0.3 to 0.7 seconds,
 * its scale follows scaleCurve and its Y rotation follows rotationCurve. After that it holds its
 * pose until duration passes and, if needToDestory is set, destroys itself.
 */
using System;
using UnityEngine;


namespace Valsania.Effect
{
    public class JinbiCom : MonoBehaviour
    {
        //结束时间
        public float duration;
        private float _tick;
        private float _curveDuration;

        #region AnimationCurve

        //缩放均衡曲线
        public AnimationCurve scaleCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);

        //旋转均衡曲线
        public AnimationCurve rotationCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);

        #endregion

        public void OnEnable()
        {
            _tick = 0;
            _curveDuration = UnityEngine.Random.Range(0.3f, 0.7f);
            transform.localScale = new Vector3(0, 0, 0);
        }

        public void Update()
        {
            _tick += Time.deltaTime;
            // Without needToDestory nothing more happens after duration, and the object stays in
            // its last pose.
            if (_tick > duration)
            {
                if (needToDestory)
                {
                    UnityEngine.Object.Destroy(gameObject);
                }
                else
                {

                }
            }
            else
            {
                if (_tick <= _curveDuration)
                {
                    var value = scaleCurve.Evaluate(_tick / _curveDuration);
                    transform.localScale = new Vector3(value, value, value);
                    var rotationY = rotationCurve.Evaluate(_tick / _curveDuration);
                    // Maps the curve's 0..1 to -90..0 degrees, so with the default linear curve
                    // the object turns from -90 to 0.
                    transform.eulerAngles = new Vector3(0, rotationY * 90 - 90f, 0);
                }
            }
        }

        public bool needToDestory = true;
    }
}

/*
 * Each enable puts go back at original and shows it. Update then pulls it toward target for
 * duration seconds and hides it afterward.
 */
using UnityEngine;
using DG.Tweening;
namespace Valsania.Components
{
    public class EffectPathController : MonoBehaviour
    {
        public Transform go;
        public Transform original;
        public Transform target;
        public AnimationCurve curve;
        public float duration;

        private float _tick;

        public EffectPathController()
        {

        }

        public void OnEnable()
        {
            _tick = 0f;
            go.gameObject.SetActive(true);
            go.transform.position = original.transform.position;
        }

        private void Update()
        {
            _tick += Time.deltaTime;
            if (_tick > duration)
            {
                if (go.gameObject.activeSelf)
                    go.gameObject.SetActive(false);
                return;
            }

            // The curve value is the fraction of the remaining gap closed this frame, so moves
            // compound, and a value of 1 lands on target. A duration of 0 hides go on the first
            // update.
            float t = _tick / duration;
            float value = curve.Evaluate(t);
            go.transform.position = Vector3.Lerp(go.transform.position, target.transform.position, value);
        }
    }


}

/*
 * Makes an object bob up and down while growing slightly, then settle back when stopped. StartMove
 * records the resting position and scale once. It then runs BigCor, which grows the scale by 10%,
 * together with MoveCor, which drifts the object vertically forever. StopMove stops both. SmallCor
 * then shrinks the object back to the recorded scale, while StopMoveCor eases y back to the
 * recorded height over 0.5 seconds. The x and z values stay wherever they are.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Valsania.Effect
{
    public class RandomMoveCom : MonoBehaviour
    {

        private Coroutine _cor;
        private Coroutine _bigCor;
        /// <summary>
        /// Vector3.zero means "not yet recorded", so the first StartMove captures the resting pose
        /// and later calls keep it. An object that really sits at the origin is captured again on
        /// every call.
        /// </summary>
        private Vector3 _originalPosition = Vector3.zero;
        private Vector3 _originalScale = Vector3.zero;

        public void StartMove()
        {
            if (_originalPosition == Vector3.zero)
                _originalPosition = transform.position;

            if (_originalScale == Vector3.zero)
                _originalScale = transform.localScale;

            _bigCor = StartCoroutine(BigCor());
            _cor = StartCoroutine(MoveCor());
        }

        public void StopMove()
        {
            if (_cor != null)
                StopCoroutine(_cor);
            if (_bigCor != null)
                StopCoroutine(_bigCor);
            StartCoroutine(SmallCor());
            StartCoroutine(StopMoveCor());
        }

        private IEnumerator BigCor()
        {
            float scale = transform.localScale.x;
            // The target is 10% above the scale at the moment this starts, not above the recorded
            // original. For example, x=1 grows to 1.1 at 0.5 per second, which takes about 0.2
            // seconds. Only x is read, and it is applied to all three axes.
            float maxScale = transform.localScale.x * 1.1f;
            while (scale < maxScale)
            {
                scale += Time.deltaTime * 0.5f;
                transform.localScale = new Vector3(scale, scale, scale);
                yield return null;
            }
        }

        private IEnumerator SmallCor()
        {
            float scale = transform.localScale.x;
            while (scale > _originalScale.x)
            {
                scale -= Time.deltaTime * 0.5f;
                transform.localScale = new Vector3(scale, scale, scale);
                yield return null;
            }
            // Snaps to the exact original scale because the last frame's step can overshoot below
            // it.
            transform.localScale = _originalScale;
        }

        private IEnumerator StopMoveCor()
        {
            Vector3 startPosition = transform.position;
            float tick = 0;

            float duration = 0.5f;
            while (tick < duration)
            {
                tick += Time.deltaTime;
                var pos = Vector3.Lerp(startPosition, _originalPosition, tick / duration);
                // Only y is interpolated. The current x and z are read back each frame, so
                // horizontal movement made elsewhere is kept.
                transform.position = new Vector3(transform.position.x,pos.y,transform.position.z);
                yield return null;
            }
            transform.localScale = _originalScale;
            transform.position = new Vector3(transform.position.x, _originalPosition.y, transform.position.z);
        }

        private IEnumerator MoveCor()
        {

            // Each run picks its own half-period of 1–2 seconds and a speed of 0.1–0.25 units per
            // second, so separate instances move differently.
            float duration = Random.Range(1f, 2f);
            float speed = Random.Range(0.1f, 0.25f);
            float tick = 0;
            bool isAdd = true;
            while (true)
            {
                if (isAdd)
                {
                    tick += Time.deltaTime;
                    transform.position = new Vector3(transform.position.x, transform.position.y + Time.deltaTime * speed, transform.position.z);
                    if (tick > duration)
                    {
                        // Negating duration lets the falling branch count tick down from 0 to
                        // -duration, so falling lasts as long as rising. For example, the object
                        // rises for 1.5 s and then falls for 1.5 s, at the same speed, so it
                        // returns to roughly the same height.
                        duration *= -1;
                        tick = 0;
                        isAdd = false;
                    }
                }
                else
                {
                    tick -= Time.deltaTime;
                    transform.position = new Vector3(transform.position.x, transform.position.y - Time.deltaTime * speed, transform.position.z);
                    if (tick < duration)
                    {
                        duration *= -1;
                        tick = 0;
                        isAdd = true;
                    }
                }
                yield return null; ;
            }

        }
    }
}

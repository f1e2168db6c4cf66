/*
 * Moves a UI element from pos1 to pos2 during the first second after Init. x moves linearly, and y
 * is shaped by posCurve, where a curve value of 0 gives pos1.y and 1 gives pos2.y. The element
 * then stays where the last frame left it until duration has passed, and the object is destroyed.
 * Init must run before the first Update, because Init fetches the RectTransform.
 */
using UnityEngine;

namespace Valsania.Effect
{
    public class TianfushiCom : MonoBehaviour
    {
        public AnimationCurve posCurve = AnimationCurve.Linear(0, 0, 1, 1);
        public float duration;

        private Vector2 _pos1;
        private Vector2 _pos2;
        private float _tick;
        private RectTransform _rectTransform;

        public void Init(Vector2 pos1, Vector2 pos2)
        {
            _pos1 = pos1;
            _pos2 = pos2;
            _tick = 0;
            _rectTransform = GetComponent<RectTransform>();
        }

        public void Update()
        {

            _tick += Time.deltaTime;
            if (_tick < duration)
            {
                if (_tick < 1)
                {
                    float t = _tick / 1;
                    float height = posCurve.Evaluate(t);
                    float y = _pos1.y + height * (_pos2.y - _pos1.y);
                    float x = Mathf.Lerp(_pos1.x, _pos2.x, t);
                    _rectTransform.anchoredPosition = new Vector2(x, y);
                }
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }
}

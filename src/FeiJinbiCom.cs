/*
 * Flies an object in two legs and then deactivates it. After a random delay of up to 0.5 seconds
 * it moves from its start position to target, then on to target2, spinning around Y the whole way.
 * OnEnable restarts the timer and the delay, and OnDisable puts the object back at its start
 * position so the next enable replays the same flight.
 */
using UnityEngine;
using Valsania.Components;
using Valsania.Entity;

public class FeiJinbiCom : MonoBehaviour
{
    public Transform target;
    public Transform target2;
    public AnimationCurve curve1;
    public AnimationCurve curve2;
    public float flyDuration1 = 0;
    public float flyDuration2 = 0;

    float _tick = 0;
    Vector3 _originalPosition = Vector3.zero;
    Vector3 _originalScale = Vector3.zero;
    /// <summary>
    /// Remaining delay; while it is positive the object is shrunk to zero scale so it stays hidden.
    /// </summary>
    float _wait = 0;

    public void Start()
    {
        _originalPosition = this.transform.position;
        _originalScale = this.transform.localScale;
    }

    public void OnEnable()
    {
        _tick = 0;
        _wait = Random.Range(0, 0.5f);
    }

    public void OnDisable()
    {
        transform.position = _originalPosition;
    }

    public void Update()
    {
        _wait -= Time.deltaTime;
        if (_wait > 0)
        {
            transform.localScale = new Vector3(0, 0, 0);
            return;
        }
        else
        {
            transform.localScale = _originalScale;
        }
        // _tick only counts after the delay ends, and flyDuration2 is the absolute end time, not
        // the length of the second leg.
        _tick += Time.deltaTime;
        if (_tick < flyDuration1)
        {
            var pos = transform.position;
            float per = _tick / flyDuration1;
            float value = curve1.Evaluate(per);

            // On the first leg x moves linearly while curve1 shapes y, so the curve sets the arc
            // height.
            pos.y = _originalPosition.y + value * (target.transform.position.y - _originalPosition.y);
            pos.x = Mathf.Lerp(_originalPosition.x, target.transform.position.x, per);

            transform.position = pos;
        }
        else if (_tick < flyDuration2)
        {
            var pos = transform.position;
            // Example: flyDuration1 0.5 and flyDuration2 1.2 with _tick 0.85 give per = 0.35 / 0.7
            // = 0.5.
            float per = (_tick - flyDuration1) / (flyDuration2 - flyDuration1);
            float value = curve2.Evaluate(per);
            pos.x = target.transform.position.x + value * (target2.transform.position.x - target.transform.position.x);
            pos.y = Mathf.Lerp(target.transform.position.y, target2.transform.position.y, per);

            transform.position = pos;
        }
        else
        {
            gameObject.SetActive(false);
        }
        // 25 full turns around Y per second of _tick.
        transform.eulerAngles = new Vector3(0f, _tick * 360f * 25, 0f);
    }
}

/*
 * Makes an object wander around its starting local position on a path of size radius and, when
 * scaleChange is set, swell and shrink between min and max. Start randomizes the phases and the
 * scale speed so copies move out of step.
 */
using UnityEngine;
using Valsania.Components;
using Valsania.Entity;

public class FloatCom : MonoBehaviour
{
    public float radius =80;
    public float perRadian = 0.03f;
    public float radian = 0;
    public bool scaleChange = true;
    public float speed = 1;

    Vector3 _oldPos = new Vector3(0, 0, 0);
    float _radianX = 0;
    float _tick = 0;
    float _perX = 0;
    float _perY = 0;
    public float min = 0;
    public float max = 0;
    private float _scale = 0;

    float _tickScale = 0;

    void Start()
    {
        _radianX = UnityEngine.Random.Range(0, 90f);
        radian = UnityEngine.Random.Range(0, 90f);
        _oldPos = transform.localPosition;
        _tickScale = UnityEngine.Random.Range(0, 1f);
        // Overwrites any speed set in the inspector.
        speed = UnityEngine.Random.Range(0.5f, 0.9f);
    }

    void Update()
    {
        UpdatePosotion();
        if (scaleChange)
        {
            UpdateScale();
        }
    }

    void UpdatePosotion()
    {
        _tick -= Time.deltaTime;
        if (_tick < 0)
        {
            // Every 4 seconds new per-frame angle steps are picked; with perRadian 0.03 each lies
            // between -0.01 and 0.02 radians, and the steps are not scaled by deltaTime.
            _perX = UnityEngine.Random.Range(perRadian - 0.04f, perRadian - 0.01f);
            _perY = UnityEngine.Random.Range(perRadian - 0.04f, perRadian - 0.01f);
            _tick = 4;
        }
        radian += _perX;
        _radianX += _perY;
        var y = Mathf.Cos(radian) * radius;
        var x = Mathf.Sin(_radianX) * radius;
        transform.localPosition = _oldPos + new Vector3(x, y, 0);
    }

    void UpdateScale()
    {
        if (_tickScale >= 1f)
        {
            speed *= -1f;
            _tickScale = 1f;
        }
        if (_tickScale <= -1f)
        {
            speed *= -1f;
            _tickScale = -1f;
        }
        _tickScale += Time.deltaTime * speed;
        // _tickScale bounces between -1 and 1, but Mathf.Lerp clamps it to 0..1, so the scale
        // rests at min for the negative half.
        _scale = Mathf.Lerp(min, max, _tickScale);
        transform.localScale = new Vector3(_scale, _scale, _scale);
    }
}

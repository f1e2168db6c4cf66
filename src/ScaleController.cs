/*
 * Pulses the uniform scale: _tick swings between -1 and 1 at speed per second, and Mathf.Lerp
 * clamps it, so the scale holds at min while _tick is negative.
 */
using UnityEngine;

public class ScaleController : MonoBehaviour
{
    public float min, max;
    public float speed = 3;

    private float _scale;
    private float _tick;

    public void Update()
    {
        if (_tick >= 1)
        {
            speed *= -1;
            _tick = 1;
        }
        if (_tick <= -1)
        {
            speed *= -1;
            _tick = -1;
        }

        _tick += Time.deltaTime * speed;

        _scale = Mathf.Lerp(min, max, _tick);

        this.transform.localScale = new Vector3(_scale, _scale, _scale);


    }

}

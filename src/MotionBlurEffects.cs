using UnityEngine;

/// <summary>
/// 动态模糊后处理: while enabled it blurs round ob, and it switches itself off after duration
/// seconds. Nothing is drawn here; it holds its target and keeps the time.
/// </summary>
public class MotionBlurEffects : MonoBehaviour
{
    public Transform ob;
    public float duration;

    private float _time;

    private void OnEnable()
    {
        _time = 0;
    }

    private void Update()
    {
        _time += Time.deltaTime;
        if (_time >= duration)
        {
            enabled = false;
        }
    }
}

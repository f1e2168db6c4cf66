using UnityEngine;

/// <summary>
/// 灰度后处理: greys the camera's picture by grayScaleAmount (0 = colour, 1 = fully grey). Nothing
/// is drawn here; it holds the amount.
/// </summary>
public class TestImageEffectGrey : MonoBehaviour
{
    public float grayScaleAmount;
}

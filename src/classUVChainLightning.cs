using UnityEngine;

/// <summary>
/// 闪电链特效: the bolt runs from start to target. Nothing is drawn here; it holds the two ends.
/// </summary>
public class classUVChainLightning : MonoBehaviour
{
    public Transform start;
    public Transform target;
}

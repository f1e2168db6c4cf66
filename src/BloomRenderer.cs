using UnityEngine;

/// <summary>
/// 泛光后处理, switched on and off through enabled. Nothing is drawn here.
/// </summary>
public class BloomRenderer : MonoBehaviour
{
}

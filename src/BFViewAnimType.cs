using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// BringViewFace动画类型
/// </summary>
public enum BFViewAnimType
{
    BringIn,
    BringBack,
    Normal = BringIn, // the view anims' name for BringIn
}

/// <summary>
/// Called with no arguments once an action completes.
/// </summary>
public delegate void FinishHandler();

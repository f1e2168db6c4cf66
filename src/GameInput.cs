using UnityEngine;

/// <summary>
/// 游戏场景的点击输入 (鼠标左键或单指触摸), 读取UnityEngine.Input
/// </summary>
public static class GameInput
{
    public static Vector3 mousePosition
    {
        get { return Input.mousePosition; }
    }

    /// <summary>
    /// True in the frame the button went down.
    /// </summary>
    public static bool GetMouseButtonDown(int button)
    {
        return Input.GetMouseButtonDown(button);
    }

    /// <summary>
    /// True while the button is held (按住), the frame it went down included, as
    /// Input.GetMouseButton.
    /// </summary>
    public static bool GetMouseButtonMove(int button)
    {
        return Input.GetMouseButton(button);
    }

    /// <summary>
    /// True in the frame the button was released.
    /// </summary>
    public static bool GetMouseButtonUp(int button)
    {
        return Input.GetMouseButtonUp(button);
    }
}

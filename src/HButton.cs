using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// 项目的按钮: 在Button的onClick之外, 按下/抬起/点击时调用onPointDown/onPointUp/onClickAction, Data存放按钮附带的数据
/// </summary>
public class HButton : Button
{
    /// <summary>
    /// Called on a click after onClick, with this button.
    /// </summary>
    public Action<HButton> onClickAction;

    /// <summary>
    /// Called on pointer down and up with the pointer event.
    /// </summary>
    public Action<object> onPointDown;
    public Action<object> onPointUp;

    public object Data;

    // A press only starts on an active, interactable button (as onClick); its release is always
    // reported, even if the press made the button non-interactable.
    private bool _isPressed;

    private bool CanPress()
    {
        return IsActive() && interactable;
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        base.OnPointerDown(eventData);
        if (!CanPress())
            return;
        _isPressed = true;
        if (onPointDown != null)
        {
            onPointDown(eventData);
        }
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        base.OnPointerUp(eventData);
        if (!_isPressed)
            return;
        _isPressed = false;
        if (onPointUp != null)
        {
            onPointUp(eventData);
        }
    }

    public override void OnPointerClick(PointerEventData eventData)
    {
        // Checked before onClick runs, since a listener may hide or disable the button.
        bool canPress = CanPress();
        base.OnPointerClick(eventData);
        if (canPress && onClickAction != null)
        {
            onClickAction(this);
        }
    }
}

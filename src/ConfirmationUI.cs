/*
 * Concrete confirmation popup that wires its buttons once, from Unity's Awake or from the first
 * SetParameters call, whichever comes first.
 */
using System;
using UnityEngine;

public class ConfirmationUI : BasePopupView
{
    bool _isAwake;

    public void Awake()
    {
        if (_isAwake)
        {
            return;
        }
        _isAwake = true;
        Init(true, true);
    }

    public void Init(bool isAnimShow = true, bool isShowBlock = true)
    {
        base.OnStart();
    }

    public override void OnOpen()
    {
        base.OnOpen();
    }

    public override void OnClose()
    {
        base.OnClose();
    }

    /// <summary>
    /// Calls Awake first so the buttons are found and wired before the base SetParameters reads
    /// them; once wired, the _isAwake guard makes that call do nothing.
    /// </summary>
    public new virtual void SetParameters(string title, string subtitle, PopupView_Type popupType, string okLabel, string cancelLabel
                                                    , Action<CALLBACK_BUTTON, object> callback
                                                    , bool isBlockerEvent = true, float rootYPos = 0)
    {
        Awake();
        base.SetParameters(title, subtitle, popupType, okLabel, cancelLabel, callback, isBlockerEvent, rootYPos);
    }
}

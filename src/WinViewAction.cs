/*
 * Shows the victory screen on OpenWinView and runs InitValue; it registers no close notification,
 * and WinView hides itself through its own buttons.
 */
using UnityEngine;
using System.Collections.Generic;

public class WinViewAction : BaseViewAction
{

    private WinView _view;

    public override void HandleNotification(NotificationData notification)
    {
        if (_view == null)
        {
            _view = (WinView)ViewComponent;
        }
        switch (notification.Name)
        {
            case "OpenWinView":
                Main.GetUIManager().ShowPersistentView("WinView");
                // Looked up again in case ViewComponent was null before the view was shown.
                if (_view == null)
                {
                    _view = (WinView)ViewComponent;
                }
                _view.InitValue();
                break;
        }
    }

    public override List<string> ListNotificationString()
    {
        List<string> ret = new List<string>();

        ret.Add("OpenWinView");

        return ret;
    }
}

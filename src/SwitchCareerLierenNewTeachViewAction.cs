/*
 * Connects notifications to SwitchCareerLierenNewTeachView. The open notification shows the
 * persistent view and fills it through InitValue. The close notification hides the view and calls
 * its Close.
 */
using System.Collections.Generic;
using UnityEngine.Networking;
using UnityEngine;

public class SwitchCareerLierenNewTeachViewAction : BaseViewAction
{
    private SwitchCareerLierenNewTeachView _view;

    public SwitchCareerLierenNewTeachViewAction()
    {

    }
    public override void HandleNotification(NotificationData notification)
    {
        // ViewComponent may still be null before the view is first shown, which is why the open
        // case casts again after ShowPersistentView.
        if (_view == null)
        {
            _view = (SwitchCareerLierenNewTeachView)ViewComponent;
        }
        switch (notification.Name)
        {
            case NotificationNameConst.OpenSwitchCareerLierenNewTeachView:
                Main.GetUIManager().ShowPersistentView(typeof(SwitchCareerLierenNewTeachView).Name, false);
                if (_view == null)
                {
                    _view = (SwitchCareerLierenNewTeachView)ViewComponent;
                }
                _view.InitValue();
                break;
            case NotificationNameConst.CloseSwitchCareerLierenNewTeachView:
                // The view's own release handler sends this notification, so the overlay hides
                // itself once the switch is done.
                Main.GetUIManager().HidePersistentView(typeof(SwitchCareerLierenNewTeachView).Name);
                _view.Close();
                break;
        }
    }

    /// <summary>
    /// 返回所有需要监听的通知
    /// </summary>
    public override List<string> ListNotificationString()
    {
        // The switch in HandleNotification handles exactly these two names.
        List<string> str = new List<string>();
        str.Add(NotificationNameConst.OpenSwitchCareerLierenNewTeachView);
        str.Add(NotificationNameConst.CloseSwitchCareerLierenNewTeachView);
        return str;
    }
}

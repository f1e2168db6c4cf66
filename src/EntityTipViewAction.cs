/*
 * Opens the persistent EntityTipView on OpenEntityTipView and passes the int in Data[0] to its
 * InitValue. It listens for that one name only.
 */
using System.Collections.Generic;
using UnityEngine;

public class EntityTipViewAction : BaseViewAction
{
    private EntityTipView _view;

    override public void HandleNotification(NotificationData notification)
    {
        if (_view == null) {
            _view = (EntityTipView)ViewComponent;
        }
        switch (notification.Name) {
            case "OpenEntityTipView":
                Main.GetUIManager().ShowPersistentView("EntityTipView");
                // Retried after showing, since ViewComponent may still be null before the view
                // exists.
                if (_view == null) {
                    _view = (EntityTipView)ViewComponent;
                }
                int enemyID = (int)notification.Data[0];
                _view.InitValue(enemyID);
                break;
        }
    }
    override public List<string> ListNotificationString()
    {
        List<string> notifications = new List<string>();
        notifications.Add("OpenEntityTipView");
        return notifications;
    }
}

/*
 * Opens the defeat screen on the OpenLoseView notification. It shows the persistent LoseView,
 * caches the view component if needed, and calls InitValue to set up sound, rewards and buttons.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoseViewAction : BaseViewAction {

    LoseView _view;

    public override void HandleNotification(NotificationData notification) {
        if (_view == null) {
            _view = (LoseView)ViewComponent;
        }

        switch (notification.Name) {
            case "OpenLoseView":
                Main.GetUIManager ().ShowPersistentView ("LoseView");
                if (_view == null) {
                    _view = (LoseView)ViewComponent;
                }
                _view.InitValue();
                break;
        }
    }

    public override List<string> ListNotificationString( ) {
        List<string> notificationList = new List<string>( );
        notificationList.Add( "OpenLoseView" );
        return notificationList;
    }
}

/*
 * Routes pause notifications. OpenPauseView shows the persistent PauseView and calls InitValue to
 * wire its buttons. ClosePauseView only hides the view and leaves isPause and tapUI as they were;
 * LoseView sends it when the defeat screen opens.
 */
using UnityEngine;
using System.Collections.Generic;

public class PauseViewAction : BaseViewAction {

    PauseView _view;

    public override void HandleNotification(NotificationData notification) {
        if (_view == null) {
            _view = (PauseView)ViewComponent;
        }

        switch (notification.Name) {
            case "OpenPauseView":
                Main.GetUIManager().ShowPersistentView("PauseView");
                if (_view == null) {
                    _view = (PauseView)ViewComponent;
                }
                _view.InitValue();
                break;

            case "ClosePauseView":
                Main.GetUIManager().HidePersistentView("PauseView");
                break;
            default:
                break;
        }
    }

    public override List<string> ListNotificationString( ) {
        List<string> notificationList = new List<string>( );
        notificationList.Add( "OpenPauseView" );
        notificationList.Add( "ClosePauseView" );
        return notificationList;
    }
}

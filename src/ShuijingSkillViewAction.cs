/*
 * Routes the crystal skill popup's notifications. OpenShuijingSkillView shows the view and runs
 * SetContent, and CloseShuijingSkillView hides it. ResetShuijingValue and SetShuijingSkillContent
 * call ResetValue or SetContent only once a view component has been cached.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShuijingSkillViewAction : BaseViewAction {

    ShuijingSkillView _view;

    public override void HandleNotification(NotificationData notification) {
        if (_view == null) {
            _view = (ShuijingSkillView)ViewComponent;
        }

        switch (notification.Name) {
            case "OpenShuijingSkillView":
                Main.GetUIManager().ShowPersistentView("ShuijingSkillView");
                if (_view == null) {
                    _view = (ShuijingSkillView)ViewComponent;
                }
                _view.SetContent();
                break;

            case "CloseShuijingSkillView":
                Main.GetUIManager().HidePersistentView("ShuijingSkillView");
                break;

            // Reset does not show the view; it only clears the bought tiers, so the next opening
            // starts at the first price.
            case "ResetShuijingValue":
                if (_view != null)
                {
                    _view.ResetValue();
                }
                break;

            // Re-running SetContent moves the popup to the entity's current screen position and
            // rewires the buttons without calling ShowPersistentView.
            case "SetShuijingSkillContent":
                if (_view != null)
                {
                    _view.SetContent();
                }
                break;
        }
    }

    public override List<string> ListNotificationString( ) {
        List<string> notificationList = new List<string>( );
        notificationList.Add( "OpenShuijingSkillView" );
        notificationList.Add( "CloseShuijingSkillView" );
        notificationList.Add("ResetShuijingValue");
        notificationList.Add("SetShuijingSkillContent");
        return notificationList;
    }
}

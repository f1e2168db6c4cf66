/*
 * Routes notifications for SwitchCareerSniperNewTeachView. Open shows the persistent view and
 * calls InitValue, and close hides it and calls Close.
 */
using System.Collections.Generic;
using UnityEngine.Networking;
using UnityEngine;

public class SwitchCareerSniperNewTeachViewAction : BaseViewAction
{
    private SwitchCareerSniperNewTeachView _view;

    public SwitchCareerSniperNewTeachViewAction()
    {

    }
    public override void HandleNotification(NotificationData notification)
    {
        // If ViewComponent is still null at this point, the open case casts again after the view
        // has been shown.
        if (_view == null)
        {
            _view = (SwitchCareerSniperNewTeachView)ViewComponent;
        }
        switch (notification.Name)
        {
            case NotificationNameConst.OpenSwitchCareerSniperNewTeachView:
                Main.GetUIManager().ShowPersistentView(typeof(SwitchCareerSniperNewTeachView).Name, false);
                if (_view == null)
                {
                    _view = (SwitchCareerSniperNewTeachView)ViewComponent;
                }
                _view.InitValue();
                break;
            // This matches the Clost spelling that the view sends from its release handler.
            case NotificationNameConst.ClostSwitchCareerSniperNewTeachView:
                Main.GetUIManager().HidePersistentView(typeof(SwitchCareerSniperNewTeachView).Name);
                _view.Close();
                break;
        }
    }

    /// <summary>
    /// 返回所有需要监听的通知
    /// </summary>
    public override List<string> ListNotificationString()
    {
        // The second name keeps the Clost spelling, so it pairs with the case above.
        List<string> str = new List<string>();
        str.Add(NotificationNameConst.OpenSwitchCareerSniperNewTeachView);
        str.Add(NotificationNameConst.ClostSwitchCareerSniperNewTeachView);
        return str;
    }
}

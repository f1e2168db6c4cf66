/*
 * Routes the open and close notifications for SwitchCareerNewTeachView. Open shows and initialises
 * the view, and close hides it and calls its Close.
 */
using System.Collections.Generic;
using UnityEngine.Networking;
using UnityEngine;

public class SwitchCareerNewTeachViewAction : BaseViewAction
{
    private SwitchCareerNewTeachView _view;

    public SwitchCareerNewTeachViewAction()
    {

    }
    public override void HandleNotification(NotificationData notification)
    {
        // The cast is retried in the open case because ViewComponent can be unset until
        // ShowPersistentView has run.
        if (_view == null)
        {
            _view = (SwitchCareerNewTeachView)ViewComponent;
        }
        switch (notification.Name)
        {
            case NotificationNameConst.OpenSwitchCareerNewTeachView:
                Main.GetUIManager().ShowPersistentView(typeof(SwitchCareerNewTeachView).Name, false);
                if (_view == null)
                {
                    _view = (SwitchCareerNewTeachView)ViewComponent;
                }
                _view.InitValue();
                break;
            case NotificationNameConst.CloseSwitchCareerNewTeachView:
                // This notification comes from the view's release handler, so the view is hidden
                // right after its slot switches.
                Main.GetUIManager().HidePersistentView(typeof(SwitchCareerNewTeachView).Name);
                _view.Close();
                break;
        }
    }

    /// <summary>
    /// 返回所有需要监听的通知
    /// </summary>
    public override List<string> ListNotificationString()
    {
        // These names match the cases handled in HandleNotification.
        List<string> str = new List<string>();
        str.Add(NotificationNameConst.OpenSwitchCareerNewTeachView);
        str.Add(NotificationNameConst.CloseSwitchCareerNewTeachView);
        return str;
    }
}

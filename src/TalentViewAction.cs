/*
 * Routes three notifications to TalentView. Open shows the persistent view and calls InitValue,
 * RefreshMoneng forwards to the view's method of that name, and close hides the view.
 */
using System.Collections.Generic;
using UnityEngine.Networking;
using UnityEngine;

public class TalentViewAction : BaseViewAction
{
    private TalentView _view;

    public TalentViewAction()
    {

    }
    public override void HandleNotification(NotificationData notification)
    {
        if (_view == null)
        {
            // This is resolved lazily, and the open case casts again in case ViewComponent was
            // null before the view was shown.
            _view = (TalentView)ViewComponent;
        }
        switch (notification.Name)
        {
            case NotificationNameConst.OpenTalentView:
                Main.GetUIManager().ShowPersistentView(typeof(TalentView).Name, false);
                if (_view == null)
                {
                    _view = (TalentView)ViewComponent;
                }
                _view.InitValue();
                break;
            case NotificationNameConst.RefreshMoneng:
                // _view is cast from ViewComponent, so this case expects the view to have been
                // opened at least once.
                _view.RefreshMoneng();
                break;
            case NotificationNameConst.CloseTalentView:
                // No method is called on the view here; the UI manager only hides it.
                Main.GetUIManager().HidePersistentView(typeof(TalentView).Name);
                break;
        }
    }

    /// <summary>
    /// 返回所有需要监听的通知
    /// </summary>
    public override List<string> ListNotificationString()
    {
        // Each name listed here has a matching case in HandleNotification.
        List<string> str = new List<string>();
        str.Add(NotificationNameConst.OpenTalentView);
        str.Add(NotificationNameConst.RefreshMoneng);
        str.Add(NotificationNameConst.CloseTalentView);
        return str;
    }
}

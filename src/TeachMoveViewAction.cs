using System.Collections.Generic;
using UnityEngine.Networking;
using UnityEngine;

/// <summary>
/// Routes notifications to TeachMoveView. Open shows the view and places the hand, close runs the
/// view's Close, and HideHand hides the hand while the distance check keeps running.
/// </summary>
public class TeachMoveViewAction : BaseViewAction
{
    private TeachMoveView _view;

    public TeachMoveViewAction()
    {

    }
    public override void HandleNotification(NotificationData notification)
    {
        if (_view == null)
        {
            // The open case casts again after ShowPersistentView in case ViewComponent was null
            // before then.
            _view = (TeachMoveView)ViewComponent;
        }
        switch (notification.Name)
        {
            case NotificationNameConst.OpenTeachMoveView:
                Main.GetUIManager().ShowPersistentView(typeof(TeachMoveView).Name, false);
                if (_view == null)
                {
                    _view = (TeachMoveView)ViewComponent;
                }
                _view.InitValue();
                break;
            case NotificationNameConst.CloseTeachMoveView:
                // The action does not hide the view here, because the view's Close hides it.
                _view.Close();
                break;
            case NotificationNameConst.HideHand:
                _view.HideHand();
                break;
        }
    }

    /// <summary>
    /// 返回所有需要监听的通知
    /// </summary>
    public override List<string> ListNotificationString()
    {
        // Every name listed here has a matching case in HandleNotification.
        List<string> str = new List<string>();
        str.Add(NotificationNameConst.OpenTeachMoveView);
        str.Add(NotificationNameConst.CloseTeachMoveView);
        str.Add(NotificationNameConst.HideHand);
        return str;
    }
}

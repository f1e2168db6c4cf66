/*
 * Routes task notifications to TaskView. Open shows the view and builds its rows, close hides it
 * and destroys the rows, and TaskShowRecieveValue refreshes the coin texts.
 */
using System.Collections.Generic;
using UnityEngine.Networking;
using UnityEngine;

public class TaskViewAction : BaseViewAction
{
    private TaskView _view;

    public TaskViewAction()
    {

    }
    public override void HandleNotification(NotificationData notification)
    {
        // The open case casts again after ShowPersistentView in case ViewComponent was null before
        // the view was shown.
        if (_view == null)
        {
            _view = (TaskView)ViewComponent;
        }
        switch (notification.Name)
        {
            case NotificationNameConst.OpenTaskView:
                Main.GetUIManager().ShowPersistentView(typeof(TaskView).Name, false);
                if (_view == null)
                {
                    _view = (TaskView)ViewComponent;
                }
                _view.InitValue();
                break;
            case NotificationNameConst.CloseTaskView:
                Main.GetUIManager().HidePersistentView(typeof(TaskView).Name);
                // Calling Close destroys the cloned task rows, so the next open starts with an
                // empty list.
                _view.Close();
                break;
            case NotificationNameConst.TaskShowRecieveValue:
                // Only the coin texts are refreshed; the task rows are left as they are.
                _view.SetXinghunAndMonengValue();
                break;
        }
    }

    /// <summary>
    /// 返回所有需要监听的通知
    /// </summary>
    public override List<string> ListNotificationString()
    {
        // These three names match the cases in HandleNotification.
        List<string> str = new List<string>();
        str.Add(NotificationNameConst.OpenTaskView);
        str.Add(NotificationNameConst.CloseTaskView);
        str.Add(NotificationNameConst.TaskShowRecieveValue);
        return str;
    }
}

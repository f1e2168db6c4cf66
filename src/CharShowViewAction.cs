/*
 * Routes the two notifications for the character show popup. "OpenCharShowView" shows the
 * persistent view and passes Data[0] as the character type and Data[1] as the finish callback to
 * CharShowView.InitValue; "CloseCharShowView" hides the view.
 */
using System.Collections.Generic;

public class CharShowViewAction : BaseViewAction
{
    private CharShowView _view;
    public override void HandleNotification(NotificationData notification)
    {
        if (_view == null)
        {
            _view = (CharShowView)ViewComponent;
        }
        string noticeName = notification.Name;
        switch (noticeName)
        {
            case "OpenCharShowView":
                Main.GetUIManager().ShowPersistentView("CharShowView", false);
                // Checked again after ShowPersistentView, so a view component that exists only
                // once the view is shown is still picked up before InitValue.
                if (_view == null)
                {
                    _view = (CharShowView)ViewComponent;
                }

                int type = (int)notification.Data[0];
                FinishHandler finishCallback = (FinishHandler)notification.Data[1];

                _view.InitValue(type, finishCallback);
                break;
            case "CloseCharShowView":
                Main.GetUIManager().HidePersistentView("CharShowView");
                break;
        }
    }

    public override List<string> ListNotificationString()
    {
        List<string> list = new List<string>();
        list.Add("OpenCharShowView");
        list.Add("CloseCharShowView");
        return list;
    }
}

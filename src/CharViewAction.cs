/*
 * Routes the character screen's notifications to CharView. "OpenCharView" shows the persistent
 * view and calls InitValue, "CloseCharView" hides it and clears the click lock, and
 * "CloseCharTips" closes the tip panel. The view is cast from ViewComponent on first use and
 * cached.
 */
using System.Collections.Generic;

public class CharViewAction : BaseViewAction
{
    private CharView _view;

    public override void HandleNotification(NotificationData notification)
    {
        if (_view == null)
        {
            _view = (CharView)ViewComponent;
        }
        string noticeName = notification.Name;
        switch (noticeName)
        {
            case "OpenCharView":
                Main.GetUIManager().ShowPersistentView("CharView", false);
                // Retried after showing, so a view component that exists only once the view is
                // shown is still found before InitValue.
                if (_view == null)
                {
                    _view = (CharView)ViewComponent;
                }
                _view.InitValue();
                break;
            case "CloseCharView":
                Main.GetUIManager().HidePersistentView("CharView");
                _view.Close();
                break;
            case "CloseCharTips":
                _view.CloseTips();
                break;
        }
    }

    public override List<string> ListNotificationString()
    {
        List<string> list = new List<string>();
        list.Add("OpenCharView");
        list.Add("CloseCharView");
        list.Add("CloseCharTips");
        return list;
    }
}

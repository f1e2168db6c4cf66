/// <summary>
/// Routes OpenEnterView and CloseEnterView to EnterView: opening shows the persistent view and runs
/// InitValue, and closing hides it and stops its audio.
/// </summary>
public class EnterViewAction : BaseViewAction
{
    private EnterView _view;
    
    public override void HandleNotification(NotificationData notification)
    {
        // ViewComponent is cast on first use; the open case casts again after ShowPersistentView
        // if it was still null.
        if (_view == null)
        {
            _view = (EnterView)ViewComponent;
        }

        switch (notification.Name)
        {
            case "OpenEnterView":
                Main.GetUIManager().ShowPersistentView("EnterView");
                if (_view == null)
                {
                    _view = (EnterView)ViewComponent;
                }
                _view.InitValue();
                break;
            // Sent by EnterView's own OkCor at the end of the intro, just before it destroys its
            // game object.
            case "CloseEnterView":
                Main.GetUIManager().HidePersistentView("EnterView");
                _view.Close();
                break;
        }
    }

    public override System.Collections.Generic.List<string> ListNotificationString()
    {
        var list = new System.Collections.Generic.List<string>();
        list.Add("OpenEnterView");
        list.Add("CloseEnterView");
        return list;
    }
}

/*
 * Routes "OpenCharacterView" and "CloseCharacterView" to CharacterView. Opening shows the
 * persistent view and rebuilds its items through InitValue; closing hides it and calls Close on
 * every item. The view is cast from ViewComponent and cached on first use.
 */
using System.Collections.Generic;

public class CharacterViewAction : BaseViewAction
{
    private CharacterView _view;

    public override void HandleNotification(NotificationData notification)
    {
        if (_view == null)
        {
            _view = (CharacterView)ViewComponent;
        }
        string noticeName = notification.Name;
        switch (noticeName)
        {
            case "OpenCharacterView":
                Main.GetUIManager().ShowPersistentView("CharacterView", false);
                // Checked again after showing, so the view is found before InitValue runs.
                if (_view == null)
                {
                    _view = (CharacterView)ViewComponent;
                }
                _view.InitValue();
                break;
            case "CloseCharacterView":
                Main.GetUIManager().HidePersistentView("CharacterView");
                _view.Close();
                break;
        }
    }

    public override List<string> ListNotificationString()
    {
        List<string> list = new List<string>();
        list.Add("OpenCharacterView");
        list.Add("CloseCharacterView");
        return list;
    }
}

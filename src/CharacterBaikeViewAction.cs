/*
 * Routes three notifications to the character catalogue: open shows the view and runs InitValue,
 * close hides it and clears the spawned model, and show-info forwards the item to ShowInfo.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterBaikeViewAction : BaseViewAction
{

    private CharacterBaikeView _view;

    public override void HandleNotification(NotificationData notification)
    {
        if (_view == null)
        {
            _view = (CharacterBaikeView)ViewComponent;
        }
        switch (notification.Name)
        {
            case "OpenCharacterBaikeView":
                Main.GetUIManager().ShowPersistentView("CharacterBaikeView");
                // A second lookup covers a ViewComponent that was null before the view was shown.
                if (_view == null)
                {
                    _view = (CharacterBaikeView)ViewComponent;
                }
                _view.InitValue();
                break;
            case "CloseCharacterBaikeView":
                Main.GetUIManager().HidePersistentView("CharacterBaikeView");
                _view.Close();
                break;
            case "ShowCharacterBaikeInfo":
                // The item sent with ShowCharacterBaikeInfo is expected as the first element of
                // Data and must be a CharacterBaikeItem, or the cast throws.
                var item = (CharacterBaikeItem)notification.Data[0];
                _view.ShowInfo(item);
                break;

        }
    }

    public override List<string> ListNotificationString()
    {
        List<string> ret = new List<string>();

        ret.Add("OpenCharacterBaikeView");
        ret.Add("CloseCharacterBaikeView");
        ret.Add("ShowCharacterBaikeInfo");

        return ret;
    }
}

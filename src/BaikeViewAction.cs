/*
 * Listens for the open and close notifications of the menu panel, showing or hiding the persistent
 * view named BaikeView and then calling InitValue or Close on the component.
 */
using UnityEngine;
using System.Collections.Generic;

public class BaikeViewAction : BaseViewAction
{

    private BaikeView _view;

    public override void HandleNotification(NotificationData notification)
    {
        if (_view == null)
        {
            _view = (BaikeView)ViewComponent;
        }
        switch (notification.Name)
        {
            case "OpenBaikeView":
                Main.GetUIManager().ShowPersistentView("BaikeView");
                // Looks the component up again after showing, in case ViewComponent was still null
                // at the top of the method.
                if (_view == null)
                {
                    _view = (BaikeView)ViewComponent;
                }
                _view.InitValue();
                break;
            case "CloseBaikeView":
                Main.GetUIManager().HidePersistentView("BaikeView");
                _view.Close();
                break;
        }
    }

    public override List<string> ListNotificationString()
    {
        List<string> ret = new List<string>();

        ret.Add("OpenBaikeView");
        ret.Add("CloseBaikeView");

        return ret;
    }
}

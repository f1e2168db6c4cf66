/*
 * Connects the three-choice popup to notifications. Open unpacks a player slot, three type ids and
 * the current index, shows the view and calls SetContent. Close hides the view, and reset re-runs
 * ResetContent, which also restarts its four-second timer.
 */
using UnityEngine;
using System.Collections.Generic;

public class SwitchZhujueViewAction : BaseViewAction
{

    private SwitchZhujueView _view;

    public override void HandleNotification(NotificationData notification)
    {
        if (_view == null)
        {
            _view = (SwitchZhujueView)ViewComponent;
        }
        switch (notification.Name)
        {
            case "OpenSwitchZhujueViewAction":
                // Payload order is player slot, three type ids, current index; the direct casts
                // throw if an element has another type or Data holds fewer than five elements.
                var slotEntity = (SlotPlayerEntity)(notification.Data[0]);
                var playerType1 = (int)(notification.Data[1]);
                var playerType2 = (int)(notification.Data[2]);
                var playerType3 = (int)(notification.Data[3]);
                var currentIndex = (int)(notification.Data[4]);
                Main.GetUIManager().ShowPersistentView("SwitchZhujueView");
                if (_view == null)
                {
                    _view = (SwitchZhujueView)ViewComponent;
                }
                _view.SetContent(slotEntity, playerType1, playerType2, playerType3, currentIndex);
                break;
            case "CloseSwitchZhujueViewAction":
                // Close only hides the view; the component's stored slot and types stay as they
                // were until the next SetContent.
                Main.GetUIManager().HidePersistentView("SwitchZhujueView");
                break;
            case "SwitchZhujueResetContent":
                if (_view != null)
                {
                    _view.ResetContent();
                }
                break;
        }
    }

    public override List<string> ListNotificationString()
    {
        List<string> ret = new List<string>();

        ret.Add("OpenSwitchZhujueViewAction");
        ret.Add("CloseSwitchZhujueViewAction");
        ret.Add("SwitchZhujueResetContent");

        return ret;
    }
}

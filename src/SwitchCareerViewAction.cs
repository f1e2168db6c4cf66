/*
 * Connects the two-choice popup to notifications. Open unpacks a slot, two type ids and the
 * current index from the payload, shows the view and calls SetContent. Close hides the view and
 * clears the open flag, and a reset notification recomputes both item states.
 */
using UnityEngine;
using System.Collections.Generic;

public class SwitchCareerViewAction : BaseViewAction
{

    private SwitchCareerView _view;

    public override void HandleNotification(NotificationData notification)
    {
        if (_view == null)
        {
            _view = (SwitchCareerView)ViewComponent;
        }
        switch (notification.Name)
        {
            case "OpenSwitchCareerViewAction":
                // Payload order is slot entity, first type id, second type id, current index; each
                // element is cast directly, so a wrong type or a shorter array throws.
                var slotEntity = (Valsania.Entity.SlotEntity)(notification.Data[0]);
                var type1 = (int)(notification.Data[1]);
                var type2 = (int)(notification.Data[2]);
                var currentIndex = (int)(notification.Data[3]);
                Main.GetUIManager().ShowPersistentView("SwitchCareerView");
                if (_view == null)
                {
                    _view = (SwitchCareerView)ViewComponent;
                }
                _view.SetContent(slotEntity, type1, type2, currentIndex);
                break;
            case "CloseSwitchCareerViewAction":
                Main.GetUIManager().HidePersistentView("SwitchCareerView");
                if (_view != null)
                {
                    _view.Close();
                }
                break;
            case "SwitchCareerResetContent":
                // Resets are skipped while no view component is bound.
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

        ret.Add("OpenSwitchCareerViewAction");
        ret.Add("CloseSwitchCareerViewAction");
        ret.Add("SwitchCareerResetContent");

        return ret;
    }
}

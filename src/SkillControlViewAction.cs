/*
 * Routes skill bar notifications. OpenSkillControlView shows the view and runs SetContent, and
 * SetSkillBtnCDState unpacks an id, cooldown and count for UpdateSkillCD. UpdateBloodArticleNum
 * passes a count, and UpdateSkillIds rebinds the special-skill buttons. Every case except the
 * opening one is skipped until a view component has been cached.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillControlViewAction : BaseViewAction
{
    private SkillControlView _view;

    public override void HandleNotification(NotificationData notification)
    {
        if (_view == null)
        {
            _view = (SkillControlView)ViewComponent;
        }

        switch (notification.Name)
        {
            case "OpenSkillControlView":
                Main.GetUIManager().ShowPersistentView("SkillControlView");
                if (_view == null)
                {
                    _view = (SkillControlView)ViewComponent;
                }
                _view.SetContent();
                break;
            case "SetSkillBtnCDState":
                // The payload is unboxed by exact type, so senders must pass an int, a float and
                // an int in that order. A mismatched type throws here, before the view null check
                // is reached.
                int skillId = (int)notification.Data[0];
                float cd = (float)notification.Data[1];
                int times = (int)notification.Data[2];
                if (_view != null)
                {
                    _view.UpdateSkillCD(skillId, cd, times);
                }
                break;
            case "UpdateBloodArticleNum":
                if (_view != null)
                {
                    _view.UpdateBloodArticleNum((int)notification.Data[0]);
                }
                break;
            case "UpdateSkillIds":
                if (_view != null)
                {
                    _view.UpdateSpecialSkillIds();
                }
                break;
        }
    }

    public override List<string> ListNotificationString()
    {
        List<string> notificationList = new List<string>();
        notificationList.Add("OpenSkillControlView");
        notificationList.Add("SetSkillBtnCDState");
        notificationList.Add("UpdateBloodArticleNum");
        notificationList.Add("UpdateSkillIds");
        return notificationList;
    }
}

/*
 * Routes named notifications to ArmsControlView, unpacking positional Data arrays into typed
 * arguments. The cast view is cached once ViewComponent is non-null. OpenArmControlView shows the
 * persistent view and resets its slots, so it is expected before the other messages.
 */
using System.Collections.Generic;
using UnityEngine;
using Valsania.Entity;

public class ArmsControlViewAction : BaseViewAction
{
    private ArmsControlView _view;

    override public void HandleNotification(NotificationData notification)
    {
        // ViewComponent may still be null before the view is shown, so the cast is retried after
        // ShowPersistentView.
        if (_view == null) {
            _view = (ArmsControlView)ViewComponent;
        }
        switch (notification.Name) {
            case "OpenArmControlView":
                Main.GetUIManager().ShowPersistentView("ArmsControlView");
                if (_view == null) {
                    _view = (ArmsControlView)ViewComponent;
                }
                _view.InitValue();
                break;
            case "SetArmBtnCDState":
                // Data[0] must be a boxed int and Data[1] a boxed float; an unboxing cast to any
                // other type throws InvalidCastException.
                int skillId = (int)notification.Data[0];
                float cd = (float)notification.Data[1];
                if (_view != null) {
                    _view.UpdateArmCD(skillId, cd);
                }
                break;
            case "ZhujueDead":
                int actionId = (int)notification.Data[0];
                float time = (float)notification.Data[1];
                if (_view != null) {
                    _view.ZhujueDead(actionId, time);
                }
                break;
            case "ResetSkillBtn":
                int index = (int)notification.Data[0];
                CharacterEntity entity = (CharacterEntity)notification.Data[1];
                // Unlike the two cases above, this call and the ones below do not check _view, so
                // they assume the view was opened first.
                _view.ResetSkillBtn(index, entity);
                break;
            case "SetSkillBtnLock":
                int idx = (int)notification.Data[0];
                CharacterEntity entity2 = (CharacterEntity)notification.Data[1];
                _view.SetSkillBtnLock(idx, entity2);
                break;
            case "ZhujueNewTeach":
                _view.ZhujueNewTeach();
                break;
            case "ZhujueNewTeachFinish":
                _view.ZhujueNewTeachFinish();
                break;
            // The Curve names route to the cure tutorial methods.
            case "CurveNewTeach":
                _view.Cure();
                break;
            case "CurveNewTeachFinish":
                _view.CureFinish();
                break;
        }
    }

    override public List<string> ListNotificationString()
    {
        // Lists exactly the nine names handled above; a name must appear in both places.
        List<string> notifications = new List<string>();
        notifications.Add("OpenArmControlView");
        notifications.Add("SetArmBtnCDState");
        notifications.Add("ResetSkillBtn");
        notifications.Add("SetSkillBtnLock");
        notifications.Add("ZhujueDead");
        notifications.Add("ZhujueNewTeach");
        notifications.Add("ZhujueNewTeachFinish");
        notifications.Add("CurveNewTeach");
        notifications.Add("CurveNewTeachFinish");
        return notifications;
    }
}

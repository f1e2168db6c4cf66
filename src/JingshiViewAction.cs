/*
 * Routes named notifications to JingshiView, unboxing positional Data items into typed arguments.
 * OpenJingshiViewAction shows the persistent view and runs InitValue, and CloseJingshiView hides
 * it. The cast view is cached once ViewComponent is non-null.
 */
using System.Collections.Generic;
using UnityEngine;

public class JingshiViewAction : BaseViewAction
{
    private JingshiView _view;

    override public void HandleNotification(NotificationData notification)
    {
        if (_view == null) {
            _view = (JingshiView)ViewComponent;
        }
        switch (notification.Name) {
            case "OpenJingshiViewAction":
                Main.GetUIManager().ShowPersistentView("JingshiView");
                // Retried after showing, since ViewComponent may still be null before the view
                // exists.
                if (_view == null) {
                    _view = (JingshiView)ViewComponent;
                }
                _view.InitValue();
                break;
            case "SetJingshiValue":
                int value = (int)notification.Data[0];
                // None of the cases below check _view, so each message assumes the view was opened
                // first.
                _view.SetValue(value);
                break;
            case "SetBoValue":
                int bo = (int)notification.Data[0];
                int maxBo = (int)notification.Data[1];
                _view.SetBoValue(bo, maxBo);
                break;
            case "DropJinbi":
                int drop1 = (int)notification.Data[0];
                // Data[1] must be a boxed Vector3, the world point the pop-up appears at.
                Vector3 pos3 = (Vector3)notification.Data[1];
                _view.DropJinbi(drop1, pos3);
                break;
            case "DropZuanshi":
                int drop2 = (int)notification.Data[0];
                Vector3 pos4 = (Vector3)notification.Data[1];
                _view.DropZuanshi(drop2, pos4);
                break;
            case "DropTianfushi":
                // Data order is type, level, start point, target point.
                int type = (int)notification.Data[0];
                int level = (int)notification.Data[1];
                Vector3 pos1 = (Vector3)notification.Data[2];
                Vector3 pos2 = (Vector3)notification.Data[3];
                _view.DropTianfushi(type, level, pos1, pos2);
                break;
            case "DropXunzhang":
                // pos1 and pos2 are the locals declared in the DropTianfushi case. All switch
                // sections share one scope, so they are assigned here instead of redeclared.
                pos1 = (Vector3)notification.Data[0];
                pos2 = (Vector3)notification.Data[1];
                _view.DropXunzhang(pos1, pos2);
                break;
            case "BossWarning":
                _view.BossWarning();
                break;
            case "ShowNextSpawnBtn":
                _view.ShowNextSpawnBtn();
                break;
            case "HideNextSpawnBtn":
                _view.HideNextSpawnBtn();
                break;
            case "CloseJingshiView":
                Main.GetUIManager().HidePersistentView("JingshiView");
                _view.Close();
                break;
        }
    }
    override public List<string> ListNotificationString()
    {
        // Lists exactly the eleven names handled above; a name must appear in both places.
        List<string> notifications = new List<string>();
        notifications.Add("OpenJingshiViewAction");
        notifications.Add("SetJingshiValue");
        notifications.Add("SetBoValue");
        notifications.Add("DropJinbi");
        notifications.Add("DropZuanshi");
        notifications.Add("DropXunzhang");
        notifications.Add("DropTianfushi");
        notifications.Add("ShowNextSpawnBtn");
        notifications.Add("HideNextSpawnBtn");
        notifications.Add("CloseJingshiView");
        notifications.Add("BossWarning");
        return notifications;
    }
}

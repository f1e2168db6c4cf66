/*
 * Wires the four buttons of a menu panel to notifications: two open a detail view and close this
 * one, one closes it and opens the game view, and one opens a tips view on top. Its action class
 * is registered by name in ViewBind.
 */
using Valsania.Manager;
using UnityEngine;

using UnityEngine.UI;

public class BaikeView : BaseView {
    public HButton characterBtn;
    public HButton enemyBtn;
    public HButton okBtn;
    public HButton tipBtn;

    private BloomRenderer _bloomRenderer;

    public float brightness = 1.1f;
    public float contrast = -0.26f;
    public float saturation = -0.23f;

    public override void ViewBind()
    {
        base.ViewBind();
        this.RegisterAction(typeof(BaikeViewAction).Name);
    }

    public void InitValue()
    {
        // Each handler opens the next view before closing this one; InitValue assigns all four
        // handlers, so calling it again replaces them rather than adding to them.
        this.characterBtn.onClickAction = (HButton a) =>
        {
            Main.GetNotificationManager().SendNotification("OpenCharacterBaikeView");
            Main.GetNotificationManager().SendNotification("CloseBaikeView");
        };
        enemyBtn.onClickAction = (HButton a) =>
        {
            Main.GetNotificationManager().SendNotification("OpenEnemyBaikeView");
            Main.GetNotificationManager().SendNotification("CloseBaikeView");
        };
        okBtn.onClickAction = (HButton a) =>
        {
            Main.GetNotificationManager().SendNotification("CloseBaikeView");
            Main.GetNotificationManager().SendNotification("OpenGameView", false);
        };
        tipBtn.onClickAction = (HButton a) =>
        {
            Main.GetNotificationManager().SendNotification("OpenStrategyTipsView");
        };
    }

    public void Close()
    {

    }
}

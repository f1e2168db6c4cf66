/*
 * Shows a tip that pauses play: opening it freezes game time and the OK button restores normal
 * speed.
 */
using UnityEngine;
using UnityEngine.UI;

public class EntityTipView : BaseView
{
    public Text entityName;
    public Image entityIcon;
    public Text discTitle;
    public Text disc;
    public HButton okBtn;

    public override void ViewBind()
    {
        base.ViewBind();
        RegisterAction(typeof(EntityTipViewAction).Name);
    }

    public void InitValue(int enemyID)
    {
        entityName.name = string.Empty;
        // A timeScale of 0 stops scaled time, including WaitForSeconds coroutines, until okBtn
        // sets it back to 1.
        Time.timeScale = 0.0f;

        okBtn.onClickAction = (HButton a) =>
        {
            Time.timeScale = 1;
        };
    }

}

/*
 * Same flow as the Lieren variant, but for own-team slot 0. The costs shown come from ids 300 and
 * 401, the tip text from entry 2017, and releasing the button calls TurnTo(300) on slot 0 and
 * SetPass for Teach_7.
 */
using Valsania.Manager;
using UnityEngine;
using UnityEngine.UI;

public class SwitchCareerNewTeachView : BaseView
{
    public Image bg;
    public HButton callSwitchBtn;
    public HButton callMasterBtn;
    public Transform callSwitchTransform;
    public Text masterCost;
    public Text longqishiCost;
    public Text tip;

    public override void ViewBind()
    {
        base.ViewBind();
        RegisterAction(typeof(SwitchCareerNewTeachViewAction).Name);
    }
    

    public void InitValue()
    {
        // The slot's world position is converted to pixels, then scaled into canvas units. For
        // example, y 540 on a 1080-pixel-high screen with a 1920-high canvas gives 960.
        Vector2 v = Camera.main.WorldToScreenPoint(Main.GetSelfTeamManager().slotList[0].transform.position);
        float x = v.x * Main.GetInstance().mainCanvasRectTransform.rect.width / Screen.width;
        float y = v.y * Main.GetInstance().mainCanvasRectTransform.rect.height / Screen.height;
        callSwitchBtn.GetComponent<RectTransform>().anchoredPosition = new Vector2(x, y);
        callSwitchTransform.gameObject.SetActive(false);
        CharacterInfoConfig masterInfo = CharacterInfoConfig.GetCharacterInfoConfig(300);
        CharacterInfoConfig longqishiInfo = CharacterInfoConfig.GetCharacterInfoConfig(401);
        masterCost.text = masterInfo.cost.ToString();
        longqishiCost.text = longqishiInfo.cost.ToString();
        tip.text = TranslateConfig.GetLValue(2017);
        // The closure reuses x and y, so the revealed panel lands exactly where the switch button
        // was placed.
        callSwitchBtn.onClickAction = delegate (HButton a) {
            callSwitchTransform.gameObject.SetActive(true);
            callSwitchTransform.GetComponent<RectTransform>().anchoredPosition = new Vector2(x, y);
            callSwitchBtn.gameObject.SetActive(false);
        };

        // tapUI is true while the overlay is up and is only cleared by the release handler below.
        Main.GetSelfTeamManager().tapUI = true;
        callMasterBtn.onPointDown = delegate (object a) {
            Main.GetSelfTeamManager().tapUI = true;
        };
        callMasterBtn.onPointUp = delegate (object a)
        {
            Main.GetSelfTeamManager().tapUI = false;
            Main.GetGameManager().isPause = false;
            Main.GetEntityManager().StartOthersAnimationWithoutEntity(null);
            // TurnTo uses 300, the id whose cost fills masterCost.
            Main.GetSelfTeamManager().slotList[0].TurnTo(300);
            Main.GetNotificationManager().SendNotification(NotificationNameConst.CloseSwitchCareerNewTeachView);
            Main.GetNewTeachManager().SetPass(NewTeachType.Teach_7);
        };
    }

    public void Close()
    {

    }
}

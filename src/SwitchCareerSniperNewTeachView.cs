/*
 * Same tutorial flow as the other switch views, but for own-team slot 2. The costs shown come from
 * ids 201 and 500, and the tip text from entry 2018. Releasing the button calls TurnTo(201) on
 * slot 2 and SetPass for Teach_9, then sends the close notification.
 */
using Valsania.Manager;
using UnityEngine;
using UnityEngine.UI;

public class SwitchCareerSniperNewTeachView : BaseView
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
        RegisterAction(typeof(SwitchCareerSniperNewTeachViewAction).Name);
    }


    public void InitValue()
    {
        // The slot's world position goes to pixels, then is scaled by canvas size over Screen size
        // so it can be used as anchoredPosition.
        Vector2 v = Camera.main.WorldToScreenPoint(Main.GetSelfTeamManager().slotList[2].transform.position);
        float x = v.x * Main.GetInstance().mainCanvasRectTransform.rect.width / Screen.width;
        float y = v.y * Main.GetInstance().mainCanvasRectTransform.rect.height / Screen.height;
        callSwitchBtn.GetComponent<RectTransform>().anchoredPosition = new Vector2(x, y);
        callSwitchTransform.gameObject.SetActive(false);
        CharacterInfoConfig masterInfo = CharacterInfoConfig.GetCharacterInfoConfig(201);
        CharacterInfoConfig longqishiInfo = CharacterInfoConfig.GetCharacterInfoConfig(500);
        masterCost.text = masterInfo.cost.ToString();
        longqishiCost.text = longqishiInfo.cost.ToString();
        tip.text = TranslateConfig.GetLValue(2018);
        // x and y are captured at InitValue time. Because the handlers are assigned with =, a
        // repeat InitValue replaces them.
        callSwitchBtn.onClickAction = delegate (HButton a) {
            callSwitchTransform.gameObject.SetActive(true);
            callSwitchTransform.GetComponent<RectTransform>().anchoredPosition = new Vector2(x, y);
            callSwitchBtn.gameObject.SetActive(false);
        };

        // tapUI is set here and on pointer-down, and is cleared only when the button is released.
        Main.GetSelfTeamManager().tapUI = true;
        callMasterBtn.onPointDown = delegate (object a) {
            Main.GetSelfTeamManager().tapUI = true;
        };
        callMasterBtn.onPointUp = delegate (object a)
        {
            Main.GetSelfTeamManager().tapUI = false;
            Main.GetGameManager().isPause = false;
            Main.GetEntityManager().StartOthersAnimationWithoutEntity(null);
            Main.GetSelfTeamManager().slotList[2].TurnTo(201);
            // The notification name is spelled Clost here, and it must match the case in the
            // action for the view to hide.
            Main.GetNotificationManager().SendNotification(NotificationNameConst.ClostSwitchCareerSniperNewTeachView);
            Main.GetNewTeachManager().SetPass(NewTeachType.Teach_9);
        };
    }

    public void Close()
    {

    }
}

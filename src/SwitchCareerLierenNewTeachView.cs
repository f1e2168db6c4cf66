/*
 * Shows a tutorial overlay over own-team slot 3. A switch button reveals a hidden panel at the
 * same spot. Releasing the panel's other button unpauses the game, calls TurnTo on that slot,
 * sends the close notification and calls SetPass for Teach_11. The paired action calls InitValue
 * when the view opens.
 */
using Valsania.Manager;
using UnityEngine;
using UnityEngine.UI;

public class SwitchCareerLierenNewTeachView : BaseView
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
        RegisterAction(typeof(SwitchCareerLierenNewTeachViewAction).Name);
    }


    public void InitValue()
    {
        // WorldToScreenPoint gives pixels, and scaling by canvas size over screen size turns them
        // into canvas units. For example, v.x 960 on a 1920-pixel-wide screen with a 1080-wide
        // canvas gives x 540.
        Vector2 v = Camera.main.WorldToScreenPoint(Main.GetSelfTeamManager().slotList[3].transform.position);
        float x = v.x * Main.GetInstance().mainCanvasRectTransform.rect.width / Screen.width;
        float y = v.y * Main.GetInstance().mainCanvasRectTransform.rect.height / Screen.height;
        callSwitchBtn.GetComponent<RectTransform>().anchoredPosition = new Vector2(x, y);
        callSwitchTransform.gameObject.SetActive(false);
        CharacterInfoConfig masterInfo = CharacterInfoConfig.GetCharacterInfoConfig(400);
        CharacterInfoConfig longqishiInfo = CharacterInfoConfig.GetCharacterInfoConfig(301);
        masterCost.text = masterInfo.cost.ToString();
        longqishiCost.text = longqishiInfo.cost.ToString();
        tip.text = TranslateConfig.GetLValue(2019);
        // x and y are captured here, so the panel opens where the slot was when InitValue ran. The
        // handlers are assigned with =, so calling InitValue again replaces them instead of
        // stacking them.
        callSwitchBtn.onClickAction = delegate (HButton a) {
            callSwitchTransform.gameObject.SetActive(true);
            callSwitchTransform.GetComponent<RectTransform>().anchoredPosition = new Vector2(x, y);
            callSwitchBtn.gameObject.SetActive(false);
        };

        // tapUI stays true from here until the button is released, and each pointer-down sets it
        // again.
        Main.GetSelfTeamManager().tapUI = true;
        callMasterBtn.onPointDown = delegate (object a) {
            Main.GetSelfTeamManager().tapUI = true;
        };
        callMasterBtn.onPointUp = delegate (object a)
        {
            Main.GetSelfTeamManager().tapUI = false;
            Main.GetGameManager().isPause = false;
            Main.GetEntityManager().StartOthersAnimationWithoutEntity(null);
            // Id 400 is the same id whose cost fills masterCost.
            Main.GetSelfTeamManager().slotList[3].TurnTo(400);
            Main.GetNotificationManager().SendNotification(NotificationNameConst.CloseSwitchCareerLierenNewTeachView);
            Main.GetNewTeachManager().SetPass(NewTeachType.Teach_11);
        };
    }

    public void Close()
    {

    }
}

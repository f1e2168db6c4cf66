/*
 * Runs the fight HUD: a currency counter, a wave label, pause and next-wave buttons, a boss
 * warning and pop-ups for drops. Each drop method clones a template, parents the clone beside the
 * dropObject template, and places it at the canvas point matching a world position. Talent stone
 * and medal clones also get a start and target point for TianfushiCom. InitValue must run first,
 * since it wires both buttons and zeroes the jingshi coin.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Valsania.Manager;
using Valsania.Effect;

public class JingshiView : BaseView
{
    public Text valueText;
    public HButton pauseBtn;
    public Text boValueText;
    public HButton nextSpawnBtn;
    public Text nextSpawnText;

    /// <summary>
    /// Template for the jinbi and zuanshi pop-ups; its parent also receives the tianfushi and
    /// xunzhang clones.
    /// </summary>
    public GameObject dropObject;
    public GameObject dropTianfushiObject;
    public GameObject dropXunzhangObject;
    public GameObject bossWarningObj;

    public override void ViewBind()
    {
        base.ViewBind();
        RegisterAction(typeof(JingshiViewAction).Name);
    }

    public void InitValue()
    {
        // Resets the counter to 0 both on screen and in CoinManager, and blanks the wave label
        // until SetBoValue fills it.
        Main.GetInstance().CloseBloom();
        valueText.text = "0";
        boValueText.text = string.Empty;
        nextSpawnText.text = TranslateConfig.GetLValue(4006);
        CoinManager.GetInstance().SetCoin(CoinType.jingshi, 0);

        pauseBtn.onClickAction = (a) =>
        {
            Main.GetNotificationManager().SendNotification("OpenPauseView");
        };
        
        // The next-wave button hides itself after one press; ShowNextSpawnBtn brings it back.
        nextSpawnBtn.onClickAction = (a) =>
        {   
            Main.GetAudioManager().PlayAudio("audio/ui/chose_level", false, Camera.main.transform, false);
            Main.GetEnemyTeamManager().SpawnNextRound();
            nextSpawnBtn.gameObject.SetActive(false);
        };
    }

    public void ShowNextSpawnBtn()
    {
        nextSpawnBtn.gameObject.SetActive(true);
    }

    public void HideNextSpawnBtn()
    {
        nextSpawnBtn.gameObject.SetActive(false);
    }

    public void SetValue(int value)
    {
        if (valueText != null)
        {
            valueText.text = value.ToString();
        }
    }   

    public void SetBoValue(int bo, int maxBo)
    {
        // With bo 3 and maxBo 10 this gives "3/10 " followed by translated text 4007.
        boValueText.text = bo + "/" + maxBo + " " + TranslateConfig.GetLValue(4007);
    }

    public void DropJinbi(int drop, Vector3 pos)
    {
        // The template's first child holds both icons and both labels; here the jinbi pair stays
        // visible and the zuanshi pair is hidden.
        GameObject dropGo = Instantiate(dropObject);
        Transform jinbiImg = dropGo.transform.GetChild(0).Find("jinbi");
        Transform stoneImg = dropGo.transform.GetChild(0).Find("zuanshi");
        Transform jinbiText = dropGo.transform.GetChild(0).Find("Textjinbi");
        Transform stoneText = dropGo.transform.GetChild(0).Find("TextZuanshi");
        jinbiImg.gameObject.SetActive(true);
        stoneImg.gameObject.SetActive(false);
        stoneText.gameObject.SetActive(false);
        var text = jinbiText.GetComponent<Text>();
        text.text = drop.ToString();

        // Converts the world point to screen pixels, scales it into canvas units and shifts it by
        // half the canvas size so the origin is the canvas center. For example, pixel (1440, 270)
        // on a 1920x1080 screen with a 1280x720 canvas gives (960-640, 180-360) = (320, -180).
        var curPos = (Vector2)Camera.main.WorldToScreenPoint(pos);
        float seleccionX = curPos.x * Main.GetInstance().mainCanvasRectTransform.rect.width / Screen.width - Main.GetInstance().mainCanvasRectTransform.rect.width / 2;
        float seleccionY = curPos.y * Main.GetInstance().mainCanvasRectTransform.rect.height / Screen.height - Main.GetInstance().mainCanvasRectTransform.rect.height / 2;

        // Setting parent this way keeps world position, so localPosition is reset before the
        // anchored position is applied.
        dropGo.transform.parent = dropObject.transform.parent;
        dropGo.transform.localPosition = Vector3.zero;
        RectTransform rect = dropGo.GetComponent<RectTransform>();
        // The pop-up starts at zero scale.
        rect.localScale = new Vector3(0f, 0f, 0f);
        rect.anchoredPosition = new Vector2(seleccionX, seleccionY);

        dropGo.gameObject.SetActive(true);
    }

    public void DropZuanshi(int drop, Vector3 pos)
    {
        // Same as DropJinbi with the roles swapped: the zuanshi icon and label show and the jinbi
        // pair is hidden.
        GameObject dropGo = Instantiate(dropObject);
        Transform jinbiImg = dropGo.transform.GetChild(0).Find("jinbi");
        Transform stoneImg = dropGo.transform.GetChild(0).Find("zuanshi");
        Transform jinbiText = dropGo.transform.GetChild(0).Find("Textjinbi");
        Transform stoneText = dropGo.transform.GetChild(0).Find("TextZuanshi");
        jinbiImg.gameObject.SetActive(false);
        stoneImg.gameObject.SetActive(true);
        var text = stoneText.GetComponent<Text>();
        jinbiText.gameObject.SetActive(false);
        text.text = drop.ToString();

        var curPos = (Vector2)Camera.main.WorldToScreenPoint(pos);
        float seleccionX = curPos.x * Main.GetInstance().mainCanvasRectTransform.rect.width / Screen.width - Main.GetInstance().mainCanvasRectTransform.rect.width / 2;
        float seleccionY = curPos.y * Main.GetInstance().mainCanvasRectTransform.rect.height / Screen.height - Main.GetInstance().mainCanvasRectTransform.rect.height / 2;

        dropGo.transform.parent = dropObject.transform.parent;
        RectTransform rect = dropGo.GetComponent<RectTransform>();
        rect.localPosition = Vector3.zero;
        rect.localScale = new Vector3(0f, 0f, 0f);
        rect.anchoredPosition = new Vector2(seleccionX, seleccionY);

        dropGo.gameObject.SetActive(true);
    }

    public void DropTianfushi(int tianfuType, int talentLevel, Vector3 pos1, Vector3 pos2)
    {
        Main.GetAudioManager().PlayAudio("audio/ui/drop", false, Camera.main.transform, false);

        GameObject dropObject1 = Instantiate(dropTianfushiObject);
        Image image = dropObject1.GetComponent<Image>();
        image.gameObject.SetActive(true);
        // Stored in a static field so other code can read it; type 2 and level 3 give
        // Tex/UI/TalentView/icon/2/3.
        MyGameManager.fightDropTianfushiIcon = "Tex/UI/TalentView/icon/" + tianfuType + "/" + talentLevel;
        image.sprite = Main.GetResourceManager().GetSprite(MyGameManager.fightDropTianfushiIcon);
        TianfushiCom com = dropObject1.GetComponent<TianfushiCom>();

        // Init is called here with the raw world positions and again at the end with the converted
        // canvas start and target.
        com.Init(pos1, pos2);

        var curPos = (Vector2)Camera.main.WorldToScreenPoint(pos1);
        float seleccionX = curPos.x * Main.GetInstance().mainCanvasRectTransform.rect.width / Screen.width - Main.GetInstance().mainCanvasRectTransform.rect.width / 2;
        float seleccionY = curPos.y * Main.GetInstance().mainCanvasRectTransform.rect.height / Screen.height - Main.GetInstance().mainCanvasRectTransform.rect.height / 2;

        dropObject1.transform.parent = dropObject.transform.parent;
        RectTransform rect = dropObject1.GetComponent<RectTransform>();
        rect.localPosition = Vector3.zero;
        rect.localScale = Vector3.one;
        rect.anchoredPosition = new Vector2(seleccionX, seleccionY);

        dropObject1.gameObject.SetActive(true);

        // The target point uses the same conversion as the start point.
        curPos = (Vector2)Camera.main.WorldToScreenPoint(pos2);
        float targetX = curPos.x * Main.GetInstance().mainCanvasRectTransform.rect.width / Screen.width - Main.GetInstance().mainCanvasRectTransform.rect.width / 2;
        float targetY = curPos.y * Main.GetInstance().mainCanvasRectTransform.rect.height / Screen.height - Main.GetInstance().mainCanvasRectTransform.rect.height / 2;

        com.Init(new Vector2(seleccionX, seleccionY), new Vector2(targetX, targetY));
    }

    public void DropXunzhang(Vector3 pos1, Vector3 pos2)
    {
        Main.GetAudioManager().PlayAudio("audio/ui/drop", false, Camera.main.transform, false);

        GameObject dropObject1 = Instantiate(dropXunzhangObject);
        Image image = dropObject1.GetComponent<Image>();

        // -1 means no medal id is left to drop. In that case the clone's image is hidden and the
        // clone is neither parented nor positioned.
        int dropId = CoinManager.GetInstance().DropXunzhang();
        if (dropId != -1) {
            CharacterInfoConfig characterConfig = CharacterInfoConfig.GetCharacterInfoConfig(dropId);
            image.gameObject.SetActive(true);
            // Static field set to the character's medal icon path, as for talent stones.
            MyGameManager.fightDropXunzhangIcon = characterConfig.xunzhangicon;
            Debug.LogError("drop xunzhang : " + MyGameManager.fightDropXunzhangIcon);
            image.sprite = Main.GetResourceManager().GetSprite(characterConfig.xunzhangicon);
            TianfushiCom com = dropObject1.GetComponent<TianfushiCom>();

            var curPos = (Vector2)Camera.main.WorldToScreenPoint(pos1);
            float seleccionX = curPos.x * Main.GetInstance().mainCanvasRectTransform.rect.width / Screen.width - Main.GetInstance().mainCanvasRectTransform.rect.width / 2;
            float seleccionY = curPos.y * Main.GetInstance().mainCanvasRectTransform.rect.height / Screen.height - Main.GetInstance().mainCanvasRectTransform.rect.height / 2;

            dropObject1.transform.parent = dropObject.transform.parent;
            RectTransform rect = dropObject1.GetComponent<RectTransform>();
            rect.localPosition = Vector3.zero;
            rect.localScale = Vector3.one;
            rect.anchoredPosition = new Vector2(seleccionX, seleccionY);

            dropObject1.gameObject.SetActive(true);

            curPos = (Vector2)Camera.main.WorldToScreenPoint(pos2);
            float targetX = curPos.x * Main.GetInstance().mainCanvasRectTransform.rect.width / Screen.width - Main.GetInstance().mainCanvasRectTransform.rect.width / 2;
            float targetY = curPos.y * Main.GetInstance().mainCanvasRectTransform.rect.height / Screen.height - Main.GetInstance().mainCanvasRectTransform.rect.height / 2;

            com.Init(new Vector2(seleccionX, seleccionY), new Vector2(targetX, targetY));
            Debug.LogError("正常掉落勋章");
        } else {
            Debug.LogError("掉落勋章 但是没有可掉落的了");
            image.gameObject.SetActive(false);
        }
    }

    public void BossWarning()
    {
        bossWarningObj.SetActive(true);
        // Started on Main rather than on this view, so the hide sequence does not depend on this
        // view's GameObject staying active.
        Main.GetInstance().StartCoroutine(BossWarningHideCor());
    }

    private IEnumerator BossWarningHideCor()
    {
        // The warning sound plays at 0, 1.5 and 3 seconds, and the banner hides at 4 seconds of
        // scaled time.
        Main.GetAudioManager().PlayAudio("audio/ui/boss_yujing", false, Camera.main.transform, false);
        yield return new WaitForSeconds(1.5f);
        Main.GetAudioManager().PlayAudio("audio/ui/boss_yujing", false, Camera.main.transform, false);
        yield return new WaitForSeconds(1.5f);
        Main.GetAudioManager().PlayAudio("audio/ui/boss_yujing", false, Camera.main.transform, false);
        yield return new WaitForSeconds(1f);
        bossWarningObj.SetActive(false);
    }

    /// <summary>
    /// Empty; CloseJingshiView hides the view before calling it.
    /// </summary>
    public void Close()
    {

    }
}

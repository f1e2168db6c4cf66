/*
 * Runs the victory screen. InitValue stops the battle music, plays the win sound, shows the
 * rewards gathered in MyGameManager's static drop fields, credits them to CoinManager, clears
 * those fields and records the level as passed. It also wires buttons to replay, to return to the
 * main view, or to watch a video for double the jinbi reward. The background button is armed only
 * after a delay, and returning to the main view waits briefly after UIFragmentManager's
 * StartBreak.
 */
using Valsania;
using Valsania.Manager;
using UnityEngine;
using System.Collections;

using UnityEngine.UI;
using System.Collections.Generic;

public class WinView : BaseView
{
    public HButton okBtn;

    public Text monngText;
    public Text xinghunText;
    public Image xunzhangImage;
    public Image tianfushiImage;

    public HButton videoBtn;
    public HButton reGameBtn;
    public HButton bgBtn;
    public Text videoText;

    public Image winLogo;
    public Image winLogoEnglish;
    public Transform haopingTrans;
    public Text haopingTitleText;
    public Text haopingNextTimeText;
    public HButton toHaopingBtn;
    public HButton nextTimeBtn;

    public Transform chineseText;
    public Transform englishText;

    public Text toHaopingText;

    public override void ViewBind()
    {
        base.ViewBind();
        this.RegisterAction(typeof(WinViewAction).Name);
    }

    public void InitValue()
    {
        haopingTrans.gameObject.SetActive(false);
        Main.GetAudioManager().StopAudio(Valsania.Manager.SelfTeamManager.currentMusic);
        Main.GetAudioManager().StopAudio("audio/bg/fightBoss");
        Main.GetAudioManager().PlayAudio("audio/ui/win", false, Camera.main.transform);
        Main.GetNotificationManager().SendNotification("ClosePauseView");

        this.okBtn.onClickAction = this.OkBtnClick;

        // Chinese and fanwen languages show winLogo; every other language shows winLogoEnglish.
        switch (LanguageManager.Language)
        {
            case LanguageType.chinese:
            case LanguageType.fanwen:
                winLogo.gameObject.SetActive(true);
                winLogoEnglish.gameObject.SetActive(false);
                break;
            default:
                winLogo.gameObject.SetActive(false);
                winLogoEnglish.gameObject.SetActive(true);
                break;
        }

        // Clears the background click first and lets BGBtnCor attach OkBtnClick 1.5 seconds later,
        // so an early tap on the background does nothing.
        bgBtn.onClickAction = null;
        this.StartCoroutine(BGBtnCor());

        // Replay hides this view, clears the fighting and tap flags and opens the loading view.
        reGameBtn.onClickAction = (HButton a) =>
        {
            Main.GetEntityManager().StartOthersAnimationWithoutEntity(null);
            Main.GetUIManager().HidePersistentView("WinView");
            Main.isFighting = false;
            Main.GetSelfTeamManager().tapUI = false;

            Main.GetNotificationManager().SendNotification("OpenLoadingView");
        };
        var levelConfig = Main.GetGameManager().GetLevelDropConfig();
        var passCount = Main.GetGameManager().GetLevelPassCount();
        var drop_zuanshi = Valsania.Manager.MyGameManager.dropZuanshi;
        var drop_jinbi = Valsania.Manager.MyGameManager.dropJinbi;
        if (passCount == 0)
        {
            monngText.text = ((int)(drop_zuanshi)).ToString();
            xinghunText.text = ((int)(drop_jinbi)).ToString();

            // Coins are credited here, as soon as the screen opens, not when a button is pressed.
            Valsania.Manager.CoinManager.GetInstance().AddCoin(Valsania.Manager.CoinType.jinbi, drop_jinbi);
            Valsania.Manager.CoinManager.GetInstance().AddCoin(Valsania.Manager.CoinType.zuanshi, drop_zuanshi);
        }
        else
        {
            monngText.text = ((int)(drop_zuanshi)).ToString();
            xinghunText.text = ((int)(drop_jinbi)).ToString();

            Valsania.Manager.CoinManager.GetInstance().AddCoin(Valsania.Manager.CoinType.jinbi, drop_jinbi);
            Valsania.Manager.CoinManager.GetInstance().AddCoin(Valsania.Manager.CoinType.zuanshi, drop_zuanshi);
        }
        
        // Shows the doubled reward offered for the video: a jinbi drop of 30 displays 60.
        videoText.text = (drop_jinbi * 2).ToString();

        // The lambda captures the local drop_jinbi, so it keeps the amount after the static field
        // is zeroed below.
        videoBtn.onClickAction = (HButton a) =>
        {
            this.StartCoroutine(WatchVideoCor(drop_jinbi));
        };

        // Zeroing the static drops keeps the next victory from showing or crediting this battle's
        // rewards again.
        Valsania.Manager.MyGameManager.dropZuanshi = 0;
        Valsania.Manager.MyGameManager.dropJinbi = 0;

        //show 勋章
        var xunzhangIcon = Valsania.Manager.MyGameManager.fightDropXunzhangIcon;
        // xunzhangImage is shown only when the fight recorded an icon path; tianfushiImage below
        // follows the same rule with its own path.
        if (!string.IsNullOrEmpty(xunzhangIcon))
        {
            this.xunzhangImage.gameObject.SetActive(true);
            this.xunzhangImage.sprite = Main.GetResourceManager().GetSprite(Valsania.Manager.MyGameManager.fightDropXunzhangIcon);
        }
        else
        {
            this.xunzhangImage.gameObject.SetActive(false);
        }

        var tianfushiIcon = Valsania.Manager.MyGameManager.fightDropTianfushiIcon;
        if (string.IsNullOrEmpty(tianfushiIcon))
        {
            this.tianfushiImage.gameObject.SetActive(false);
        }
        else
        {
            this.tianfushiImage.gameObject.SetActive(true);

            this.tianfushiImage.sprite = Main.GetResourceManager().GetSprite(Valsania.Manager.MyGameManager.fightDropTianfushiIcon);
        }

        // Resets the fight-drop fields, with -1 as the cleared value of dropTianfushiType, so the
        // next fight starts from nothing.
        Valsania.Manager.MyGameManager.dropXunzhang = 0;
        Valsania.Manager.MyGameManager.dropTianfushiType = -1;
        Valsania.Manager.MyGameManager.fightDropTianfushiIcon = string.Empty;
        Valsania.Manager.MyGameManager.fightDropXunzhangIcon = string.Empty;

        // Level progress and the FINISH_LEVEL task check run after the rewards are read and
        // cleared.
        Main.GetGameManager().PassLevel();
        Main.GetTaskManager().CheckTaskFinish(Horizon.Model.TaskType.FINISH_LEVEL);
    }

    /// <summary>
    /// Shows the haopingTrans panel with three translated texts; toHaopingBtn hides it and stores 1
    /// under key in PlayerPrefs, while nextTimeBtn only hides it.
    /// </summary>
    private void ShowHaoping(string key)
    {
        toHaopingText.text = TranslateConfig.GetLValue(4012);

        haopingTrans.gameObject.SetActive(true);
        this.haopingTitleText.text = TranslateConfig.GetLValue(4011);
        this.haopingNextTimeText.text = TranslateConfig.GetLValue(4013);

        this.toHaopingBtn.onClickAction = (HButton a) =>
        {
            this.haopingTrans.gameObject.SetActive(false);
            PlayerPrefs.SetInt(key, 1);
        };
        this.nextTimeBtn.onClickAction = (HButton a) =>
        {
            this.haopingTrans.gameObject.SetActive(false);
        };
    }

    /// <summary>
    /// Starts the UIFragmentManager break first, then OkBtnCor waits 0.1 seconds before hiding this
    /// view and returning to the main view.
    /// </summary>
    private void OkBtnClick(HButton btn)
    {
        UIFragmentManager.Get().StartBreak();
        this.StartCoroutine(OkBtnCor());
    }

    private IEnumerator OkBtnCor()
    {
        yield return new WaitForSeconds(0.1f);

        Main.GetUIManager().HidePersistentView("WinView");
        Main.GetGameManager().BackToMainView();
    }

    private IEnumerator BGBtnCor()
    {
        yield return new WaitForSeconds(1.5f);
        bgBtn.onClickAction = this.OkBtnClick;
    }

    /// <summary>
    /// Sends WatchVideo with the doubled amount and 1 as data, then after 0.1 seconds hides this
    /// view and returns to the main view, as the OK path does.
    /// </summary>
    private IEnumerator WatchVideoCor(int dropJinbi)
    {
        Main.GetNotificationManager().SendNotification("WatchVideo", dropJinbi * 2, 1);

        yield return new WaitForSeconds(0.1f);
        Main.GetUIManager().HidePersistentView("WinView");
        Main.GetGameManager().BackToMainView();
    }
}

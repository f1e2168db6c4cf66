/*
 * Shows the defeat screen: it stops the battle music, plays the lose sound, closes the pause view
 * and greys the main camera over about two seconds. It credits the drops gathered in MyGameManager
 * and then clears them. LoseViewAction calls InitValue right after showing the view. The ok,
 * background, replay and video buttons each hide the view and turn the grey effect off. Then they
 * either return to the main view or send OpenLoadingView.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Collections;
using Valsania.Manager;

public class LoseView : BaseView {

    public HButton okBtn;
    public HButton reGameBtn;
    public Text monngText;
    public Text xinghunText;
    public HButton bgBtn;
    public Text videoText;
    public HButton videoBtn;
    public Image winLogo;
    public Image winLogoEnglish;
    
    /// <summary>
    /// Grey image effect on the main camera, looked up once in InitValue and reused. The button
    /// handlers and coroutines dereference it, so they rely on InitValue having found it.
    /// </summary>
    private TestImageEffectGrey _greyMainCamera;
    private TestImageEffectGrey _greyUICamera ;

    public override void ViewBind() {
        base.ViewBind();
        RegisterAction(typeof(LoseViewAction).Name);
    }

    public void InitValue() {
        Main.GetAudioManager().StopAudio(SelfTeamManager.currentMusic);
        //gen stop fightBoss music.
        Main.GetAudioManager().StopAudio("audio/bg/fightBoss");
        Main.GetAudioManager().PlayAudio("audio/ui/lose", false, Camera.main.transform);
        Main.GetNotificationManager().SendNotification("ClosePauseView");
        okBtn.onClickAction = OkBtnClick;
        // The background button does nothing at first. BGBtnCor gives it the ok handler after 1.5
        // seconds, so an early tap cannot close the view.
        bgBtn.onClickAction = null;
        StartCoroutine(BGBtnCor());

        if (LanguageManager.Language == LanguageType.chinese || LanguageManager.Language == LanguageType.fanwen) {
            winLogo.gameObject.SetActive(true);
            winLogoEnglish.gameObject.SetActive(false);
        } else {
            winLogo.gameObject.SetActive(false);
            winLogoEnglish.gameObject.SetActive(true);
        }

        reGameBtn.onClickAction = (a) => {
            //stop current animation.
            Main.GetEntityManager().StartOthersAnimationWithoutEntity();
            Main.GetUIManager().HidePersistentView("LoseView");
            Main.isFighting = false;
            Main.GetSelfTeamManager().tapUI = false;
            _greyMainCamera.grayScaleAmount = 0;
            _greyMainCamera.enabled = false;
            Main.GetNotificationManager().SendNotification("OpenLoadingView");
        };

        if (_greyMainCamera == null) {
            _greyMainCamera = Camera.main.GetComponent<TestImageEffectGrey>();
        }

        // Starting from 0 keeps a reused effect from showing fully grey at once after an earlier
        // defeat; GreyCor then ramps it up.
        _greyMainCamera.grayScaleAmount = 0;
        _greyMainCamera.enabled = true;

        LevelDropConfig levelDropConfig = Main.GetGameManager().GetLevelDropConfig();

        int passCount = Main.GetGameManager().GetLevelPassCount();
        if(passCount == 0) {
            monngText.text = MyGameManager.dropZuanshi.ToString();
            xinghunText.text = MyGameManager.dropJinbi.ToString();
            CoinManager.GetInstance().AddCoin(CoinType.jinbi, MyGameManager.dropJinbi);
            CoinManager.GetInstance().AddCoin(CoinType.zuanshi, MyGameManager.dropZuanshi);
        } else {
            monngText.text = MyGameManager.dropZuanshi.ToString();
            xinghunText.text = MyGameManager.dropJinbi.ToString();
            CoinManager.GetInstance().AddCoin(CoinType.jinbi, MyGameManager.dropJinbi);
            CoinManager.GetInstance().AddCoin(CoinType.zuanshi, MyGameManager.dropZuanshi);
        }

        // The video reward shown is twice the gold drop, e.g. a drop of 40 displays 80.
        // WatchVideoCor sends the same doubled amount.
        videoText.text = (MyGameManager.dropJinbi * 2).ToString();

        // The drop is copied into a local before the static fields are zeroed below, so the video
        // closure still gets the original amount.
        int addJinbi = MyGameManager.dropJinbi;

        videoBtn.onClickAction = (a) => {
            StartCoroutine(WatchVideoCor(addJinbi));
        };
        
        // Drops are zeroed after being credited so they are not added again if this runs again;
        // dropTianfushiType uses -1 as its cleared value.
        MyGameManager.dropZuanshi = 0;
        MyGameManager.dropJinbi = 0;
        MyGameManager.dropXunzhang = 0;
        MyGameManager.dropTianfushiType = -1;

        StartCoroutine(GreyCor());
    }

    IEnumerator WatchVideoCor(int dropJinbi) {
        Main.GetNotificationManager().SendNotification("WatchVideo", dropJinbi * 2, 2);
        yield return new WaitForSeconds(0.05f);
        Main.GetUIManager().HidePersistentView("LoseView");
        _greyMainCamera.enabled = false;
        Main.GetGameManager().BackToMainView();

    }

    IEnumerator GreyCor() {
        // Adds half the frame time each frame, so grey reaches 1 after about 2 seconds, roughly
        // 120 frames at 60 fps. The assignment after the loop sets any overshoot back to exactly
        // 1.
        while(_greyMainCamera.grayScaleAmount < 1) {
            _greyMainCamera.grayScaleAmount += Time.deltaTime * 0.5f;
            yield return 0;
        }
        _greyMainCamera.grayScaleAmount = 1;
    }

    void OkBtnClick(HButton btn) {
        UIFragmentManager.Get().StartBreak();
        StartCoroutine(OkBtnCor());
    }

    IEnumerator OkBtnCor() {
        yield return new WaitForSeconds(0.1f);
        Main.GetUIManager().HidePersistentView("LoseView");
        Main.GetGameManager().BackToMainView();
        _greyMainCamera.enabled = false;
    }

    IEnumerator BGBtnCor() {
        yield return new WaitForSeconds(1.5f);
        bgBtn.onClickAction = OkBtnClick;
    }

}

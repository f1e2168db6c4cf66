using System.Collections;
using System.Collections.Generic;
using Valsania.Effect;
using Valsania.Manager;
using Horizon.Model;
using UnityEngine;
using UnityEngine.UI;

public class GameView : BaseView
{
    public HButton chapter1Btn;
    public HButton chapter2Btn;
    public HButton chapter3Btn;
    public HButton chapter4Btn;
    public HButton chapter5Btn;
    public LevelContainer levelContainer1;
    public BlinkCom firstTipCom;

    public HButton characterBtn;
    public HButton talentBtn;
    public HButton shopBtn;
    public HButton taskBtn;
    public HButton settingBtn;
    public HButton baikeBtn;
    public HButton listBtn;
    public Text xinghunText;
    public HButton jinbiBtn;
    public HButton zuanshiBtn;
    public Text monengText;
    public HButton videoBtn;
    public GameObject videoAnimator;
    public Text newTeachText;
    public Text fengText;
    public Text huoText;
    public Text bingText;
    public Text tuText;
    public Text comingsoonText;

    public GameObject jiangliBG;
    public Text zuanshiJiangliText;
    public Text jinbiJiangliText;

    public List<Image> zuanshiList = new List<Image>();
    public List<Image> jinbiList = new List<Image>();

    private RandomMoveCom _moveCom1;
    private RandomMoveCom _moveCom2;
    private RandomMoveCom _moveCom3;
    private RandomMoveCom _moveCom4;
    private RandomMoveCom _moveCom5;

    private RandomMoveCom _currentMoveCom;

    private int _currentIndex;

    private int _videoJiangli;
    private bool _isJiangliJinbi;

    private StoryFinishHandler _storyFinishHander;

    public bool isFromGameView;

    public override void ViewBind()
    {
        base.ViewBind();

        RegisterAction(typeof(GameViewAction).Name);
    }

    public void InitValue(bool playMusic)
    {
        _moveCom1 = chapter1Btn.GetComponentInChildren<RandomMoveCom>();
        _moveCom2 = chapter2Btn.GetComponentInChildren<RandomMoveCom>();
        _moveCom3 = chapter3Btn.GetComponentInChildren<RandomMoveCom>();
        _moveCom4 = chapter4Btn.GetComponentInChildren<RandomMoveCom>();
        _moveCom5 = chapter5Btn.GetComponentInChildren<RandomMoveCom>();

        newTeachText.text = TranslateConfig.GetLValue(2000);
        fengText.text = TranslateConfig.GetLValue(4002);
        huoText.text = TranslateConfig.GetLValue(4003);
        bingText.text = TranslateConfig.GetLValue(4004);
        tuText.text = TranslateConfig.GetLValue(4005);
        comingsoonText.text = TranslateConfig.GetLValue(7500);

        _storyFinishHander += StoryFinish;

        chapter1Btn.onClickAction = (a) =>
        {
            StartGame(a, levelContainer1, 1);

            _moveCom1.StartMove();
            _currentMoveCom = _moveCom1;

            firstTipCom.SetClick();
        };

        chapter2Btn.onClickAction = (a) =>
        {
            StartGame(a, levelContainer1, 2);

            _moveCom2.StartMove();
            _currentMoveCom = _moveCom2;
        };

        chapter3Btn.onClickAction = (a) =>
        {
            StartGame(a, levelContainer1, 3);

            _moveCom3.StartMove();
            _currentMoveCom = _moveCom3;
        };

        chapter4Btn.onClickAction = (a) =>
        {
            StartGame(a, levelContainer1, 4);

            _moveCom4.StartMove();
            _currentMoveCom = _moveCom4;
        };

        chapter5Btn.onClickAction = (a) =>
        {
            StartGame(a, levelContainer1, 5);

            _moveCom5.StartMove();
            _currentMoveCom = _moveCom5;
        };

        //获取绑定对应的点击事件 实现对应功能
        jinbiBtn.onClickAction = (a) =>
        {
            Main.GetNotificationManager().SendNotification("OpenShopView", 0);
            Main.GetNotificationManager().SendNotification("CloseGameView", false);
        };

        zuanshiBtn.onClickAction = (a) =>
        {
            Main.GetNotificationManager().SendNotification("OpenShopView", 0);
            Main.GetNotificationManager().SendNotification("CloseGameView", false);
        };

        characterBtn.onClickAction = (a) =>
        {
            PlayAudioBtnClick();

            Main.GetNotificationManager().SendNotification("OpenCharView");
            Main.GetNotificationManager().SendNotification("CloseGameView", false);
        };

        talentBtn.onClickAction = (a) =>
        {
            PlayAudioBtnClick();
            Main.GetNotificationManager().SendNotification("OpenTalentView");
            Main.GetNotificationManager().SendNotification("CloseGameView", false);
        };

        shopBtn.onClickAction = (a) =>
        {
            PlayAudioBtnClick();
            Main.GetNotificationManager().SendNotification("OpenShopView", 0);
            Main.GetNotificationManager().SendNotification("CloseGameView", false);
        };

        taskBtn.onClickAction = (a) =>
        {
            PlayAudioBtnClick();

            Main.GetNotificationManager().SendNotification("OpenTaskView");
            Main.GetNotificationManager().SendNotification("CloseGameView", false);
        };

        settingBtn.onClickAction = (a) =>
        {
            PlayAudioBtnClick();

            Main.GetNotificationManager().SendNotification("OpenSettingView");
            Main.GetNotificationManager().SendNotification("CloseGameView", false);
        };

        baikeBtn.onClickAction = (a) =>
        {
            PlayAudioBtnClick();

            Main.GetNotificationManager().SendNotification("OpenBaikeView");
            Main.GetNotificationManager().SendNotification("CloseGameView", false);
        };

        listBtn.onClickAction = (a) =>
        {
            PlayAudioBtnClick();

            IOSGameCenterManager.GetInstance().ShowLeaderboard();
        };

        xinghunText.text = CoinManager.GetInstance().GetCoin(CoinType.jinbi).ToString();
        monengText.text = CoinManager.GetInstance().GetCoin(CoinType.zuanshi).ToString();

        videoBtn.onClickAction = (a) =>
        {
            if (_videoCor == null)
            {
                _videoJiangli = 0;
                isFromGameView = true;
                ShowAdByOut(10, 0);
            }
        };

        if(playMusic)
        {
            Main.GetAudioManager().PlayAudio("audio/bg/main_view_bg", true,
                Camera.main.transform, true);
        }

        videoAnimator.gameObject.SetActive(true);

        firstTipCom.gameObject.SetActive(false);
    }

    Coroutine _videoCor;

    public void FirstEnter()
    {
        StartCoroutine(FirstEnterCor());
    }

    IEnumerator FirstEnterCor()
    {
        float tick = 0;
        float screenValue = ((float) Screen.width)/((float) Screen.height);
        while (tick < 1)
        {
            tick += Time.deltaTime;

            if (screenValue > 2)
            {
                Main.GetInstance().canvasScaler.matchWidthOrHeight = tick;
            }
            
            yield return null;
        }
        
        Main.GetAudioManager().PlayAudio("audio/bg/main_view_bg", true,
            Camera.main.transform, true);

        if (screenValue > 2)
        {
            Main.GetInstance().canvasScaler.matchWidthOrHeight = 1;
        }

        //第一次进入游戏 发送剧情
        if (!Main.GetStoryManager().IsPass(StoryType.Enter))
        {
            firstTipCom.gameObject.SetActive(false);
            SendEnterStory();
        }
        else
        {
            firstTipCom.OnStart(NewTeachType.teach_1);   
        }
    }

    public void CloseLevelContainer()
    {
        if (_currentMoveCom != null)
        {
            _currentMoveCom.StopMove();
        }

        StartCoroutine(LevelContainerHideCor(levelContainer1));
    }

    public void ShowAdByOut(int jinbi,int viewType = 0, bool isJinbi = false)
    {
        _videoJiangli = jinbi;
        _isJiangliJinbi = isJinbi;
        ShowAd(viewType);
    }

    public void ShowAd(int viewType = 0)
    {
        #if UNITY_EDITOR

        ShowAdFinish();

        # endif
    }

    public void ShowAdFinish()
    {
        if (_isJiangliJinbi)
        {
            CoinManager.GetInstance().AddCoin(CoinType.jinbi,_videoJiangli);
            
            StartCoroutine(OpenJinbiCor(_videoJiangli));
        }
        else
        {
            CoinManager.GetInstance().AddCoin(CoinType.zuanshi,_videoJiangli);

            StartCoroutine(OpenZuanshiCor(_videoJiangli));
        }
        
        xinghunText.text = CoinManager.GetInstance().GetCoin(CoinType.jinbi).ToString();
        monengText.text = CoinManager.GetInstance().GetCoin(CoinType.zuanshi).ToString();

        videoAnimator.gameObject.SetActive(true);

        WatchMovieManager.AddWatchMovieCount();
        Main.GetTaskManager().CheckTaskFinish(TaskType.WATCH_MOVIE);
    }

    public void ShowVideoBtn()
    {
        videoAnimator.gameObject.SetActive(true);
        videoBtn.gameObject.SetActive(true);
    }

    public void HideVideoBtn()
    {
        videoAnimator.gameObject.SetActive(false);
        videoBtn.gameObject.SetActive(false);
    }

    public void UpdateVideoCD(float total, float cd)
    {
        Image cdImage = videoBtn.transform.Find("CDImage").GetComponent<Image>();
        Text cdText = videoBtn.transform.Find("cdText").GetComponent<Text>();

        cdImage.gameObject.SetActive(true);

        if (_videoCor != null)
        {
            Main.GetInstance().StopCoroutine(_videoCor);
            _videoCor = null;
        }

        _videoCor = UIUtil.LuaCDExecutSpan(cdImage, total, cd, cdText, (obj) =>
        {
            _videoCor = null;
            videoBtn.interactable = true;
            videoBtn.GetComponent<Image>().raycastTarget = true;

            cdImage.gameObject.SetActive(false);
            videoAnimator.gameObject.SetActive(true);
        });
    }

    public void Refresh()
    {
        levelContainer1.OnInit(_currentIndex);
    }

    public void Close(bool stopMusic)
    {
        if (stopMusic)
        {
            Main.GetAudioManager().StopAudio("audio/bg/main_view_bg");
        }

        firstTipCom.OnStop();
    }

    void StartGame(HButton btn, LevelContainer levelContainer, int scene)
    {
        LevelManager.currentFightCapture = scene;
        _currentIndex = scene;
        btn.transform.localScale = new Vector3(1, 1, 1);
        StartCoroutine(LevelContainerShowCor(levelContainer));
        levelContainer.OnInit(scene);
    }

    IEnumerator LevelContainerShowCor(LevelContainer levelContainer)
    {
        levelContainer.transform.localScale = new Vector3(0.001f, 0.001f, 0.001f);
        levelContainer.gameObject.SetActive(true);
        float tick = 0;
        while (tick < 1)
        {
            tick += Time.deltaTime * 4;
            if (tick < 1)
            {
                levelContainer.transform.localScale = new Vector3(tick, tick, tick);
            }

            yield return null;
        }
        levelContainer.transform.localScale = new Vector3(1, 1, 1);
    }

    IEnumerator LevelContainerHideCor(LevelContainer levelContainer)
    {
        float tick = 1;
        while (tick > 0)
        {
            tick -= Time.deltaTime * 4;
            if (tick > 0)
            {
                levelContainer.transform.localScale = new Vector3(tick, tick, tick);
            }
            yield return null;
        }

        levelContainer.transform.localScale = new Vector3(0.001f, 0.001f, 0.001f);

        levelContainer.gameObject.SetActive(false);
    }

    void PlayAudioBtnClick()
    {
        Main.GetAudioManager().PlayAudio("audio/ui/mainview_btns_click", false,
            Camera.main.transform);
    }

    IEnumerator OpenZuanshiCor(int zuanshi)
    {
        jiangliBG.gameObject.SetActive(true);
        zuanshiJiangliText.text = "+ "+zuanshi;
        zuanshiJiangliText.gameObject.SetActive(true);

        for (int i = 0; i < zuanshiList.Count; i++)
        {
            zuanshiList[i].gameObject.SetActive(true);
        }

        yield return new WaitForSeconds(2.2f);
        
        jiangliBG.gameObject.SetActive(false);
        zuanshiJiangliText.gameObject.SetActive(false);

        for (int i = 0; i < zuanshiList.Count; i++)
        {
            zuanshiList[i].gameObject.SetActive(false);
        }
    }

    IEnumerator OpenJinbiCor(int jinbi)
    {
        jiangliBG.gameObject.SetActive(true);
        jinbiJiangliText.text = "+ "+jinbi;
        jinbiJiangliText.gameObject.SetActive(true);

       for (int i = 0; i < jinbiList.Count; i++)
       {
           jinbiList[i].gameObject.SetActive(true);
       }

       yield return new WaitForSeconds(2.2f);
       
       jiangliBG.gameObject.SetActive(false);
       jinbiJiangliText.gameObject.SetActive(false);

       for (int i = 0; i < jinbiList.Count; i++)
       {
           jinbiList[i].gameObject.SetActive(false);
       }
    }

    void SendEnterStory()
    {
        List<StoryItem> storyItems = new List<StoryItem>();

        StoryItem storyItem1 = Main.GetStoryManager().CreateStoryItem(300, false, 5001);
        storyItems.Add(storyItem1);
        
        StoryItem storyItem2 = Main.GetStoryManager().CreateStoryItem(100, false, 5002);
        storyItems.Add(storyItem2);
        
        StoryItem storyItem3 = Main.GetStoryManager().CreateStoryItem(300, false, 5003);
        storyItems.Add(storyItem3);

        StoryItem storyItem4 = Main.GetStoryManager().CreateStoryItem(100, false, 5004);
        storyItems.Add(storyItem4);
        
        Main.GetNotificationManager().SendNotification("OpenStoryView", storyItems, _storyFinishHander);

        Main.GetStoryManager().SetPass(StoryType.Enter);
    }

    void StoryFinish()
    {
        firstTipCom.gameObject.SetActive(true);
        firstTipCom.OnStart(NewTeachType.teach_1);
    }
}

public class GameViewAction : BaseViewAction
{
    private GameView _view;

    public override void HandleNotification(NotificationData notification)
    {
        if (_view == null)
        {
            _view = (GameView)ViewComponent;
        }

        switch (notification.Name)
        {
            case "OpenGameView":
                Main.GetUIManager().ShowPersistentView("GameView");

                if (_view == null)
                {
                    _view = (GameView)ViewComponent;
                }

                bool playMusic = (bool)notification.Data[0];
                _view.InitValue(playMusic);
                break;

            case "RefreshGameView":
                _view.Refresh();
                break;

            case "CloseGameView":
                Main.GetUIManager().HidePersistentView("GameView");
                bool stopMusic = (bool)notification.Data[0];
                _view.Close(stopMusic);
                break;

            case "CloseLevelContainer":
                _view.CloseLevelContainer();
                break;

            case "WatchVideo":
                int jiangli = (int)notification.Data[0];
                _view.isFromGameView = false;
                int viewType = (int) notification.Data[1];
                _view.ShowAdByOut(jiangli, viewType, true);
                break;

            case "VideoDurationTick":
                int cd = (int)notification.Data[0];

                if (cd == 0)
                {
                    return;
                }

                _view.UpdateVideoCD(180f, cd);
                break;

            case "FirstEnter":
                _view.FirstEnter();
                break;
            case "ShowVideoBtn":
                _view.ShowVideoBtn();
                break;
                
            case "HideVideoBtn":
                _view.HideVideoBtn();
                break;
        }
    }

    public override List<string> ListNotificationString()
    {
        List<string> list = new List<string>();
        list.Add("OpenGameView");
        list.Add("RefreshGameView");
        list.Add("CloseGameView");
        list.Add("CloseLevelContainer");
        list.Add("WatchVideo");
        list.Add("VideoDurationTick");
        list.Add("FirstEnter");
        list.Add("ShowVideoBtn");
        list.Add("HideVideoBtn");
        return list;
    }
}

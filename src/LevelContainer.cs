/*
 * Drives the level selection screen for one scene. OnInit sets up the five difficulty buttons,
 * records the scene in LevelManager, hands twelve level numbers of that scene to the twelve
 * LevelItem views and wires the back button. Difficulty state lives in LevelManager: difficulty
 * picks the highlighted button, and diffLevelDic decides which higher difficulties are unlocked.
 * Choosing a difficulty stores it through the game manager and broadcasts RefreshGameView. Going
 * back stops the tip and broadcasts CloseLevelContainer.
 */
using Valsania.Effect;
using Valsania.Entity;
using Valsania.Manager;
using UnityEngine;
using UnityEngine.UI;

public class LevelContainer : MonoBehaviour
{
    /// <summary>
    /// OnInit replaces this with the HButton on this GameObject, so any value assigned here is
    /// overwritten.
    /// </summary>
    public HButton backBtn;
    public BlinkCom tipCom;
    public LevelItem levelItem1;
    public LevelItem levelItem2;
    public LevelItem levelItem3;
    public LevelItem levelItem4;
    public LevelItem levelItem5;
    public LevelItem levelItem6;
    public LevelItem levelItem7;
    public LevelItem levelItem8;
    public LevelItem levelItem9;
    public LevelItem levelItem10;
    public LevelItem levelItem11;
    public LevelItem levelItem12;

    //难度按钮
    public HButton normalBtn;

    public HButton middleBtn;
    public HButton hardBtn;
    public HButton hard2Btn;
    public HButton hard3Btn;
    public Image normalChoseImage;
    public Image middleChoseImage;
    public Image hardChoseImage;
    public Image hard2ChoseImage;
    public Image hard3ChoseImage;
    public Image normalLockImage;
    public Image middleLockImage;
    public Image hardLockImage;
    public Image hard2LockImage;
    public Image hard3LockImage;

    public Text newTeachText;

    /// <summary>
    /// Expects GameLevelConfig.dataMap to hold the scene with at least twelve entries; each entry
    /// is passed to an item as its level number.
    /// </summary>
    public void OnInit(int scene)
    {
        InitDiffBtn();

        var list = GameLevelConfig.dataMap[scene];

        // Set before the items are initialised, because LevelItem.Init picks its sprite by
        // LevelManager.scene and would otherwise use the previous scene.
        LevelManager.scene = scene;

        // Only the first item gets this container, so only that item calls tipCom.SetClick when
        // its level starts.
        levelItem1.Init(list[0], this);
        levelItem2.Init(list[1]);
        levelItem3.Init(list[2]);
        levelItem4.Init(list[3]);
        levelItem5.Init(list[4]);
        levelItem6.Init(list[5]);
        levelItem7.Init(list[6]);
        levelItem8.Init(list[7]);
        levelItem9.Init(list[8]);
        levelItem10.Init(list[9]);
        levelItem11.Init(list[10]);
        levelItem12.Init(list[11]);

        backBtn = gameObject.GetComponent<HButton>();
        backBtn.onClickAction = (a) =>
        {
            tipCom.OnStop();
            Main.GetNotificationManager().SendNotification("CloseLevelContainer");
        };

        // Requires a child named Name that carries a Text.
        var name = transform.Find("Name").GetComponent<Text>();
        name.text = string.Empty;

        newTeachText.text = TranslateConfig.GetLValue(2001);

        // The teach_2 tip runs only in scene 1; every other scene closes it.
        if (scene == 1)
        {
            tipCom.OnStart(NewTeachType.teach_2);
        }
        else
        {
            tipCom.OnClose();
        }
    }

    /// <summary>
    /// Highlights the image for the current difficulty and sets each lock image from the progress
    /// on the difficulty below it. It then wires the five buttons.
    /// </summary>
    private void InitDiffBtn()
    {
        // Difficulty values 0 to 4 map to normal, middle, hard, hard2 and hard3. Any other value
        // leaves all highlight images as they were.
        switch (LevelManager.difficulty)
        {
            case 0:
                normalChoseImage.gameObject.SetActive(true);
                middleChoseImage.gameObject.SetActive(false);
                hardChoseImage.gameObject.SetActive(false);
                hard2ChoseImage.gameObject.SetActive(false);
                hard3ChoseImage.gameObject.SetActive(false);
                break;

            case 1:
                normalChoseImage.gameObject.SetActive(false);
                middleChoseImage.gameObject.SetActive(true);
                hardChoseImage.gameObject.SetActive(false);
                hard2ChoseImage.gameObject.SetActive(false);
                hard3ChoseImage.gameObject.SetActive(false);
                break;

            case 2:
                normalChoseImage.gameObject.SetActive(false);
                middleChoseImage.gameObject.SetActive(false);
                hardChoseImage.gameObject.SetActive(true);
                hard2ChoseImage.gameObject.SetActive(false);
                hard3ChoseImage.gameObject.SetActive(false);
                break;

            case 3:
                normalChoseImage.gameObject.SetActive(false);
                middleChoseImage.gameObject.SetActive(false);
                hardChoseImage.gameObject.SetActive(false);
                hard2ChoseImage.gameObject.SetActive(true);
                hard3ChoseImage.gameObject.SetActive(false);
                break;

            case 4:
                normalChoseImage.gameObject.SetActive(false);
                middleChoseImage.gameObject.SetActive(false);
                hardChoseImage.gameObject.SetActive(false);
                hard2ChoseImage.gameObject.SetActive(false);
                hard3ChoseImage.gameObject.SetActive(true);
                break;
        }

        // A difficulty unlocks once the one below it has a recorded value above 0. For example,
        // diffLevelDic[0] = 0 keeps middle locked, while diffLevelDic[0] = 1 unlocks it. Keys 1 to
        // 3 gate hard, hard2 and hard3 the same way.
        int diffMax = LevelManager.diffLevelDic[0];
        if (diffMax > 0)
        {
            middleLockImage.gameObject.SetActive(false);
        }
        else
        {
            middleLockImage.gameObject.SetActive(true);
        }

        int diffMax2 = LevelManager.diffLevelDic[1];
        if (diffMax2 > 0)
        {
            hardLockImage.gameObject.SetActive(false);
        }
        else
        {
            hardLockImage.gameObject.SetActive(true);
        }
        int diffMax3 = LevelManager.diffLevelDic[2];
        if (diffMax3 > 0)
        {
            hard2LockImage.gameObject.SetActive(false);
        }
        else
        {
            hard2LockImage.gameObject.SetActive(true);
        }
        int diffMax4 = LevelManager.diffLevelDic[3];
        if (diffMax4 > 0)
        {
            hard3LockImage.gameObject.SetActive(false);
        }
        else
        {
            hard3LockImage.gameObject.SetActive(true);
        }
        // Normal has no lower difficulty, so its lock is always hidden.
        normalLockImage.gameObject.SetActive(false);

        // Normal needs no check and always switches to difficulty 0.
        normalBtn.onClickAction = (a) =>
        {
            normalChoseImage.gameObject.SetActive(true);
            middleChoseImage.gameObject.SetActive(false);
            hardChoseImage.gameObject.SetActive(false);
            hard2ChoseImage.gameObject.SetActive(false);
            hard3ChoseImage.gameObject.SetActive(false);
            Main.GetGameManager().SetDifficulty(0);
            Main.GetNotificationManager().SendNotification("RefreshGameView");
            Main.GetAudioManager().PlayAudio("audio/ui/main_difficulty", false, Camera.main.transform);
        };

        // Each higher button re-reads diffLevelDic when clicked, so progress recorded after OnInit
        // counts. A locked click only logs an error and shows the lock, leaving the difficulty and
        // the highlight unchanged. The sound plays either way.
        middleBtn.onClickAction = (a) =>
        {
            int diffMax = LevelManager.diffLevelDic[0];
            if (diffMax > 0)
            {
                normalChoseImage.gameObject.SetActive(false);
                middleChoseImage.gameObject.SetActive(true);
                hardChoseImage.gameObject.SetActive(false);
                hard2ChoseImage.gameObject.SetActive(false);
                hard3ChoseImage.gameObject.SetActive(false);
                Main.GetGameManager().SetDifficulty(1);
                Main.GetNotificationManager().SendNotification("RefreshGameView");
                middleLockImage.gameObject.SetActive(false);
            }
            else
            {
                Debug.LogError("尚未解锁");
                middleLockImage.gameObject.SetActive(true);
            }
            Main.GetAudioManager().PlayAudio("audio/ui/main_difficulty", false, Camera.main.transform);
        };

        // Hard is gated by diffLevelDic[1] and stores difficulty 2. hard2 and hard3 follow with
        // keys 2 and 3 and difficulties 3 and 4.
        hardBtn.onClickAction = (a) =>
        {
            int diffMax = LevelManager.diffLevelDic[1];
            if (diffMax > 0)
            {
                normalChoseImage.gameObject.SetActive(false);
                middleChoseImage.gameObject.SetActive(false);
                hardChoseImage.gameObject.SetActive(true);
                hard2ChoseImage.gameObject.SetActive(false);
                hard3ChoseImage.gameObject.SetActive(false);
                Main.GetGameManager().SetDifficulty(2);
                Main.GetNotificationManager().SendNotification("RefreshGameView");
                hardLockImage.gameObject.SetActive(false);
            }
            else
            {
                Debug.LogError("尚未解锁");
                hardLockImage.gameObject.SetActive(true);
            }
            Main.GetAudioManager().PlayAudio("audio/ui/main_difficulty", false, Camera.main.transform);
        };

        hard2Btn.onClickAction = (a) =>
        {
            int diffMax = LevelManager.diffLevelDic[2];
            if (diffMax > 0)
            {
                normalChoseImage.gameObject.SetActive(false);
                middleChoseImage.gameObject.SetActive(false);
                hardChoseImage.gameObject.SetActive(false);
                hard2ChoseImage.gameObject.SetActive(true);
                hard3ChoseImage.gameObject.SetActive(false);
                Main.GetGameManager().SetDifficulty(3);
                Main.GetNotificationManager().SendNotification("RefreshGameView");
                hard2LockImage.gameObject.SetActive(false);
            }
            else
            {
                Debug.LogError("尚未解锁");
                hard2LockImage.gameObject.SetActive(true);
            }
            Main.GetAudioManager().PlayAudio("audio/ui/main_difficulty", false, Camera.main.transform);
        };

        hard3Btn.onClickAction = (a) =>
        {
            int diffMax = LevelManager.diffLevelDic[3];
            if (diffMax > 0)
            {
                normalChoseImage.gameObject.SetActive(false);
                middleChoseImage.gameObject.SetActive(false);
                hardChoseImage.gameObject.SetActive(false);
                hard2ChoseImage.gameObject.SetActive(false);
                hard3ChoseImage.gameObject.SetActive(true);
                Main.GetGameManager().SetDifficulty(4);
                Main.GetNotificationManager().SendNotification("RefreshGameView");
                hard3LockImage.gameObject.SetActive(false);
            }
            else
            {
                Debug.LogError("尚未解锁");
                hard3LockImage.gameObject.SetActive(true);
            }
            Main.GetAudioManager().PlayAudio("audio/ui/main_difficulty", false, Camera.main.transform);
        };
    }
}

/*
 * Central game state: owns the level, unlock, language, character level and kill-count managers
 * and forwards calls to them. It also holds static screen limits and per-fight drop totals. OnInit
 * initializes the sub-managers and resumes a saved video countdown, which a coroutine on Main
 * lowers once per second while saving the remaining value. BackToMainView ends a fight by clearing
 * the fight flag, leaving the scene, closing fight views and stopping the scene music.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Valsania.Manager
{
    public class MyGameManager
    {
        /// <summary>
        /// Fixed bounds; the right edge has separate values for placement (8.8) and movement (8),
        /// while the left uses -8 for both.
        /// </summary>
        public const float LEFT_X = -8f;
        public const float LEFT_MOVE_X = -8f;
        public const float RIGHT_X = 8.8f;
        public const float RIGHT_MOVE_X = 8f;
        public const float TOP_Y = 4f;
        public const float BOTTOM_Y = -4f;
        public static string fightDropXunzhangIcon;
        public static string fightDropTianfushiIcon;
        public KillEnemyCountManager killEnemyCountManager = new KillEnemyCountManager();
        public UnlockManager unlockManager = new UnlockManager();
        public LevelManager levelManager = new LevelManager();
        public CharacterLevelManager characterLevelManager = new CharacterLevelManager();
        public LanguageManager languageManager = new LanguageManager();
        public bool isPause;
        public static int videoDuration;
        public static float selfCurvePercent;
        public static string fightMusic;

        public MyGameManager()
        {
        }

        public void OnInit()
        {
            // Sub-managers are initialized here rather than in the constructor, so the forwarding
            // methods below depend on OnInit having run.
            levelManager.OnInit();
            unlockManager.OnInit();
            languageManager.OnInit();
            characterLevelManager.OnInit();
            killEnemyCountManager.OnInit();
            string key = "videoDuration";
            if (PlayerPrefs.HasKey(key))
            {
                videoDuration = PlayerPrefs.GetInt(key);
                // Only a positive saved value restarts the countdown; 0 or a negative value is
                // kept as read and no coroutine starts.
                if (videoDuration > 0)
                {
                    VideoDurationUpdate(videoDuration);
                }
            }
        }

        public LevelDropConfig GetLevelDropConfig()
        {
            return levelManager.GetLevelDropConfig();
        }

        public void ToNextLevel()
        {
            levelManager.ToNextLevel();
        }

        public void BackToMainView()
        {
            Main.isFighting = false;
            Main.GetEntityManager().OnLeaveScene();
            Main.GetUIManager().HidePersistentView("ArmsControlView");
            Main.GetNotificationManager().SendNotification("CloseJingshiView");
            Main.GetNotificationManager().SendNotification("OpenGameView", true);
            // Stops the track that SelfTeamManager recorded in its static field when the fight
            // scene's audio started.
            Main.GetAudioManager().StopAudio(SelfTeamManager.currentMusic);
        }

        public int Upgrade(int type)
        {
            return characterLevelManager.Upgrade(type);
        }

        public void PassLevel()
        {
            levelManager.PassLevel();
        }

        public int GetLevelPassCount()
        {
            return levelManager.GetLevelPassCount();
        }

        public int GetLevel(int type)
        {
            return characterLevelManager.GetLevel(type);
        }

        public void SetDifficulty(int diff)
        {
            levelManager.SetDifficulty(diff);
        }

        public void SetLanguage(LanguageType languageType)
        {
            languageManager.SetLanguage(languageType);
        }

        public void AddKillEnemyCount()
        {
            killEnemyCountManager.AddKillEnemyCount();
        }

        /// <summary>
        /// Each call starts a new VideoTick coroutine on Main, and every running tick lowers the
        /// same static value.
        /// </summary>
        public void VideoDurationUpdate(int duration)
        {
            videoDuration = duration;
            Main.GetInstance().StartCoroutine(VideoTick());
        }

        IEnumerator VideoTick()
        {
            string key = "videoDuration";
            // Saving after each decrement lets OnInit resume from the last whole second after a
            // restart; for example, 30 becomes 29 and is saved before the first one-second wait.
            while (videoDuration > 0)
            {
                --videoDuration;
                PlayerPrefs.SetInt(key, videoDuration);
                yield return new WaitForSeconds(1);
            }
            // Once the loop ends, the value is stored as exactly 0 so a later OnInit does not
            // resume it.
            videoDuration = 0;
            PlayerPrefs.SetInt(key, 0);
        }

        // 开始战斗场景预加载的资源数量
        public static int loadingObjectNumberStartFightScene = 0;
        // 开始战斗场景预加载资源加载完成数量
        public static int currentLoadedNumberStartFightScene = 0;
        public static int MAX_ATTRACT_NUMBER = 2;
        public static float CD_SLOW = 1;
        public static int dropXunzhang = 0;
        // 掉落0-4:风 火 冰 土 雷
        public static int dropTianfushiType = -1;
        // 掉落天赋石
        public static Dictionary<int, int> talentStoneMap = new Dictionary<int, int>();
        // 掉落金币
        public static int dropJinbi = 0;
        // 掉落的钻石
        public static int dropZuanshi = 0;
    }
}

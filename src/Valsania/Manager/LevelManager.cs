/*
 * Keeps campaign progress for five difficulty slots: the highest reached level and chapter per
 * slot, per-level clear counts, the selected difficulty and star ratings per difficulty and level,
 * all in static fields saved to PlayerPrefs. OnInit loads per-slot progress, then clear counts,
 * difficulty and stars; clear counts and stars depend on LevelDropConfig.dataMap being loaded,
 * since only levels listed there get entries. During play, currentFightLevel and difficulty select
 * which entries ToNextLevel, PassLevel and SetLevelStar update, and changes are saved as they
 * happen.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Valsania.Manager
{
    
    public class LevelManager
    {
        public const string Chapter_Number = "Chapter_Number";
        public const string Level_Number = "Level_Number";
        public static int currentFightLevel;
        public static int currentFightCapture;
        public static Dictionary<int, int> levelPassCountMap = new Dictionary<int, int>();
        public static int difficulty;
        /// <summary>
        /// Number of difficulty slots; the loops in OnInit and InitLevelStar use indices 0 to 4.
        /// </summary>
        public const int maxCaptureCount = 5;
        /// <summary>
        /// Per difficulty, the highest level reached; 0 when nothing is saved, since
        /// PlayerPrefs.GetInt returns 0 for a missing key.
        /// </summary>
        public static Dictionary<int, int> diffLevelDic = new Dictionary<int, int>();
        public static Dictionary<int, int> diffChapterDic = new Dictionary<int, int>();
        public static int scene;
        /// <summary>
        /// Progress cap; ToNextLevel stops advancing once a slot reaches 48.
        /// </summary>
        public const int maxLevelCount = 48;
        /// <summary>
        /// Stars per difficulty, then per level within it.
        /// </summary>
        public static Dictionary<int, Dictionary<int, int>> levelStarDic = new Dictionary<int, Dictionary<int, int>>();
    

        public LevelManager()
        {
           
            
        }
        
        public void OnInit()
        {
            for (int i = 0; i < maxCaptureCount; i++)
            {
                string key = Level_Number + i;
                string chapterNumKey = Chapter_Number + i;
                var chapterNum = PlayerPrefs.GetInt(chapterNumKey);
                var levelNum = PlayerPrefs.GetInt(key);
                // A 0 level is written back so the key exists; a saved chapter of 0 becomes 1
                // below.
                if (levelNum == 0)
                {
                    PlayerPrefs.SetInt(key, levelNum);
                }
                diffLevelDic.Add(i,levelNum);
                if (chapterNum == 0)
                {
                    chapterNum = 1;
                    PlayerPrefs.SetInt(chapterNumKey,chapterNum);
                }
                diffChapterDic.Add(i,chapterNum);
            }

            InitPassLevel();
            InitDifficulty();
            InitLevelStar();
        }

        public LevelDropConfig GetLevelDropConfig()
        {
            // Returns null when the current level has no drop config.
            if (LevelDropConfig.dataMap.ContainsKey(currentFightLevel))
            {
                return LevelDropConfig.dataMap[currentFightLevel];
            }

            return null;
        }

        /// <summary>
        /// Ò»¼üÇÐ»»µ½ÏÂÒ»¹Ø
        /// </summary>
        public void ToNextLevel()
        {
            var currentDiffculty = diffLevelDic[difficulty];
            // Even at the cap the view is told to refresh, but progress stays put.
            if (currentDiffculty >= maxLevelCount)
            {
                //ÒÑ¾­ÊÇÄÑ¶È×î¸ß¹ØµÄ×îºóÒ»¹Ø
                Main.GetNotificationManager().SendNotification("RefreshGameView");
                return;
            }
            
            // Progress moves only when the fought level is the next unreached one: with progress
            // 7, clearing level 8 sets it to 8, while replaying level 5 changes nothing and sends
            // no refresh.
            if (currentFightLevel == (diffLevelDic[difficulty] + 1))
            {
                diffLevelDic[difficulty]++;
                
                currentDiffculty = diffLevelDic[difficulty];
            
                // The new value is saved only if it names a configured level; otherwise only the
                // in-memory value moves.
                if (LevelDropConfig.dataMap.ContainsKey(currentDiffculty))
                {
                    var key = Level_Number + difficulty;
                    PlayerPrefs.SetInt(key, currentDiffculty);
                }
                
                Main.GetNotificationManager().SendNotification("RefreshGameView");
            }
        }

        public void SetDifficulty(int diff)
        {
            difficulty = diff;
            PlayerPrefs.SetInt("difficulty",diff);
        }

        public void PassLevel()
        {
            // Levels absent from LevelDropConfig are ignored, as InitPassLevel only creates
            // entries for configured levels.
            if (levelPassCountMap.ContainsKey(currentFightLevel))
            {
                levelPassCountMap[currentFightLevel] ++;
                string key = "passLevel" + currentFightLevel;
                PlayerPrefs.SetInt(key,levelPassCountMap[currentFightLevel]);
            }
        }

        public int GetLevelPassCount()
        {
            if (levelPassCountMap.ContainsKey(currentFightLevel))
            {
                return levelPassCountMap[currentFightLevel];
            }

            return 0;
        }

        /// <summary>
        /// »ñÈ¡¹Ø¿¨ÐÇ¼¶
        /// </summary>
        public int GetLevelStar(int level)
        {

            if (levelStarDic.ContainsKey(difficulty) && levelStarDic[difficulty].ContainsKey(level))
            {
                return levelStarDic[difficulty][level];
            }

            return 0;
        }

        public void SetLevelStar(int level, int star)
        {
            // Matches InitLevelStar's key format: difficulty 1, level 12 gives "1_levelStar_12".
            string key = difficulty + "_levelStar_" + level;
            if (!levelStarDic.ContainsKey(difficulty))
            {
                levelStarDic.Add(difficulty,new Dictionary<int, int>());
            }

            var starMap = levelStarDic[difficulty];
            
            if (starMap.ContainsKey(level))
            {
                // Stars never go down: an equal or lower rating returns without saving.
                if (starMap[level] >= star)
                {
                    return;
                }

                // Only the gain is credited: 1 star raised to 3 adds 2 via AddStar.
                int change = star - starMap[level];
                
                // Ôö¼ÓÐÇ¼¶
                CoinManager.GetInstance().AddStar(change);
                starMap[level] = star;
                PlayerPrefs.SetInt(key,star);
            }
            else
            {
                // A level with no entry is stored without crediting stars through CoinManager.
                starMap.Add(level,star);
                PlayerPrefs.SetInt(key,star);
            }
        }

        private void InitPassLevel()
        {
            foreach (var key in LevelDropConfig.dataMap.Keys)
            {
                string saveKey = "passLevel" + key;
                if (PlayerPrefs.HasKey(saveKey))
                {
                    var passCount = PlayerPrefs.GetInt(saveKey);
                    levelPassCountMap.Add(key,passCount);
                }
                else
                {
                    levelPassCountMap.Add(key,0);
                }
            }
        }

        private void InitDifficulty()
        {
            var saveKey = "difficulty";
            if (PlayerPrefs.HasKey(saveKey))
            {
                difficulty = PlayerPrefs.GetInt(saveKey);
            }
            else
            {
                // First run selects difficulty 0 and saves it.
                difficulty = 0;
                PlayerPrefs.SetInt(saveKey,difficulty);
            }
        }

        private void InitLevelStar()
        {
            for (int i = 0; i < maxCaptureCount; i++)
            {
                if (!levelStarDic.ContainsKey(i))
                {
                    levelStarDic.Add(i,new Dictionary<int, int>());
                }

                var starDic = levelStarDic[i];
                foreach (var key in LevelDropConfig.dataMap.Keys)
                {
                    // Every configured level gets an entry in every slot, defaulting to 0 stars,
                    // so SetLevelStar takes its crediting branch for configured levels.
                    string saveKey = i + "_levelStar_" + key;
                    if (PlayerPrefs.HasKey(saveKey))
                    {
                        var star = PlayerPrefs.GetInt(saveKey);
                        starDic.Add(key,star);
                    }
                    else
                    {
                        starDic.Add(key,0);
                        PlayerPrefs.SetInt(saveKey, 0);
                    }
                }
            }
        }
    }
}

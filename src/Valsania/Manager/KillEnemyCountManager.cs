/*
 * Maintains two persistent counters in static fields, killEnemyCount and xunhuaEnemyCount. OnInit
 * restores each from PlayerPrefs, or saves the current value when the key is missing; each Add
 * method increments its counter and saves it at once, and the kill count is also reported as a
 * score to IOSGameCenterManager under the same key.
 */
using UnityEngine;

namespace Valsania.Manager
{
    public class KillEnemyCountManager
    {
        /// <summary>
        /// É±Â½¹±ÏªÊýÁ¿
        /// </summary>
        public static int killEnemyCount = 0;
        /// <summary>
        /// Ñ²»Ø¹±ÏªÊýÁ¿
        /// </summary>
        public static int xunhuaEnemyCount = 0;

        public KillEnemyCountManager()
        {
            
        }

        public void OnInit()
        {
            InitKillEnemyCount();
        }

        /// <summary>
        /// ¼Ó1Éä¼¤ÊýÁ¿
        /// </summary>
        public void AddKillEnemyCount()
        {
            killEnemyCount++;
            string key = "kill_enemy_count";
            PlayerPrefs.SetInt(key,killEnemyCount);
            // The running total, not the increment, is sent as the score on every kill.
            IOSGameCenterManager.GetInstance().ReportScore("kill_enemy_count",killEnemyCount);
        }
        
        public void AddXunhuaCount()
        {
            xunhuaEnemyCount++;
            string key = "xunhua_enemy_count";
            PlayerPrefs.SetInt(key,xunhuaEnemyCount);
        }

        private void InitKillEnemyCount()
        {
            string key = "kill_enemy_count";
            if (!PlayerPrefs.HasKey(key))
            {
                // With no saved value, the static's current value, initially 0, is stored.
                PlayerPrefs.SetInt(key,killEnemyCount);
            }
            else
            {
                killEnemyCount = PlayerPrefs.GetInt(key);
            }
            
            key = "xunhua_enemy_count";
            if (!PlayerPrefs.HasKey(key))
            {
                PlayerPrefs.SetInt(key,xunhuaEnemyCount);
            }
            else
            {
                xunhuaEnemyCount = PlayerPrefs.GetInt(key);
            }
        }
    }
}

/*
 * Tracks each character type's upgrade level and, for purchasable characters, whether it has been
 * bought, keeping both in static dictionaries mirrored to PlayerPrefs. OnInit fills both maps from
 * CharacterInfoConfig, restoring saved values and writing defaults for keys not yet saved, so it
 * must run before the queries, or UnlockManager.IsUnlock, read the maps. Upgrades and purchases
 * check balances through CoinManager, spend them, update the map and save at once. Max-level
 * checks ask the game manager for the current level and treat a type as maxed when no
 * level-property config exists for the next level.
 */
using System.Collections.Generic;
using Valsania;
using UnityEngine;

namespace Valsania.Manager
{
    public class CharacterLevelManager
    {
        /// <summary>
        /// Level per character type, keyed by CharacterInfoConfig map keys and saved under the
        /// character's type plus "level".
        /// </summary>
        public static Dictionary<int, int> characterLevelMap = new Dictionary<int, int>();
        
        /// <summary>
        /// Holds entries only for characters with a negative unlockLevel; the value is true once
        /// bought.
        /// </summary>
        public static Dictionary<int, bool> isCharBuyMap = new Dictionary<int, bool>();

        public CharacterLevelManager()
        {
            
        }

        public void OnInit()
        {
         
            InitCharacterLevel();

            InitCharBuy();
        }

        /// <summary>
        /// Î¹¶¨ÊÇ·ñ½ÇÉ«µÈ¼¶È«²¿ÂúÁË
        /// </summary>
        public bool IsAllMaxLevel()
        {
            // An empty map yields true, as no key can fail the check.
            foreach (var cType in characterLevelMap.Keys)
            {
                if (!IsLevelMax(cType))
                {
                    return false;
                }
            }

            return true;
        }
        
        /// <summary>
        /// ·µ»ØËæ»ú²»ÂúµÈ¼¶µÄÀàÐÍ,Ã»ÓÐ²»ÂúµÈ¼¶µÄÔò·µ»Ø-1
        /// </summary>
        public int GetRandomLevelNotMaxType()
        {
            List<int> typeList = new List<int>();
            foreach (var cType in characterLevelMap.Keys)
            {
                if (!IsLevelMax(cType))
                {
                    typeList.Add(cType);
                }
            }

            if (typeList.Count == 0)
            {
                return -1;
            }

            // The int overload of Random.Range excludes the upper bound, so the index lies in 0 to
            // Count - 1.
            var radomIndex = UnityEngine.Random.Range(0, typeList.Count);

            return typeList[radomIndex];
        }
        
        
        /// <summary>
        /// ÅÐ¶Ï½ÇÉ«µÈ¼¶ÊÇ²»ÊÇ´ïµ½×î¸ß¼¶
        /// </summary>
        public bool IsLevelMax(int cType)
        {
            var level = Main.GetGameManager().GetLevel(cType);

            // Maxed means no config row for the next level: at level 5 with no row for level 6,
            // this returns true.
            var nextLevel = CharacterLevelPropertyConfig.GetConfig(cType, level + 1);
            if (nextLevel != null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// ÉýµÈ¼¶
        /// </summary>
        public int Upgrade(int type)
        {
            // ÅÐ¶ÏÊÇ²»ÊÇ»¹ÄÜÉý¼¶
            var level = Main.GetGameManager().GetLevel(type);

            // The card cost comes from the next level's row, while the coin cost comes from the
            // current level's row.
            var nextLevel = CharacterLevelPropertyConfig.GetConfig(type, level + 1);
            var currentLevel = CharacterLevelPropertyConfig.GetConfig(type, level);
            if (nextLevel != null)
            {
                // Return codes: 0 upgraded, 1 too few jinbi coins, 2 already at max, 3 too few
                // Xunzhang; the Xunzhang check runs first, so 3 wins when both are short.
                if (CoinManager.GetInstance().GetXunzhang((XunzhangType) type) < nextLevel.cost_card)
                {
                    //ÑµÕÂ²»¹» 
                    return 3;
                }

                // ÅÐ¶ÏÊÇ·ñ½ðÅÆ×ãÓë
                if (CoinManager.GetInstance().GetCoin(CoinType.jinbi) < currentLevel.cost)
                {
                    // ½ðÅÆ²»×ã
                    return 1;
                }

                // Ïû×ÊÔ´
                CoinManager.GetInstance().UseXunzhang((XunzhangType)type, nextLevel.cost_card);
                CoinManager.GetInstance().UseCoin(CoinType.jinbi, currentLevel.cost);
                
                // Resources are spent only after both checks pass, then the new level is saved;
                // type 2 going to level 4 stores 4 under "2level".
                characterLevelMap[type] = level + 1;
                
                string key = type + "level";
                PlayerPrefs.SetInt(key,level + 1);
                
                return 0;
            }
            Main.GetNotificationManager().SendNotification("ShowHintTip",TranslateConfig.GetLValue(12));

            return 2;
        }

        /// <summary>
        /// »ñÈ¡½ÇÉ«µÄ×æ¼¶ÐÇ¼¶
        /// </summary>
        public int GetLevel(int type)
        {
            if (characterLevelMap.ContainsKey(type))
            {
                return characterLevelMap[type];
            }

            // Types never loaded default to level 1, the same default InitCharacterLevel saves.
            return 1;
        }
        

        public bool isNeedtoBuy(int type)
        {
            // True only for characters InitCharBuy registered, i.e. those with a negative
            // unlockLevel.
            return isCharBuyMap.ContainsKey(type);
        }

        public bool isBuy(int type)
        {
            // Indexes the map directly, so the type must be one for which isNeedtoBuy returns
            // true.
            return isCharBuyMap[type];
        }
        
        public int SetBuy(int type)
        {
            CharacterInfoConfig characterInfo = CharacterInfoConfig.GetCharacterInfoConfig(type);
            // A negative unlockLevel encodes a zuanshi price: unlockLevel -300 gives cost 300.
            // Returns 0 after buying, 1 when the balance is short.
            int cost = characterInfo.unlockLevel * -1;

            if (CoinManager.GetInstance().GetCoin(CoinType.zuanshi) >= cost)
            {
                isCharBuyMap[type] = true;
                CoinManager.GetInstance().UseCoin(CoinType.zuanshi,cost);
                
                string key = type + "buy";
                PlayerPrefs.SetInt(key,1);

                return 0;
            }
            return 1;
        }

        private void InitCharBuy()
        {
            foreach (var key in CharacterInfoConfig.characterInfoMap.Keys)
            {
                if (CharacterInfoConfig.characterInfoMap[key].unlockLevel < 0)
                {
                    string saveKey = CharacterInfoConfig.characterInfoMap[key].type + "buy";
                    bool isBuyed = false;
                    if (PlayerPrefs.HasKey(saveKey))
                    {
                        // Any saved value above 0 counts as bought.
                        isBuyed = PlayerPrefs.GetInt(saveKey) > 0;
                    }
                    else
                    {
                        // The first run writes 0 so the key exists from then on.
                        PlayerPrefs.SetInt(saveKey, 0);
                    }
                    
                    // Updating an existing entry lets OnInit run again without Add throwing on a
                    // duplicate key.
                    if (!isCharBuyMap.ContainsKey(key))
                    {
                        isCharBuyMap.Add(key,isBuyed);
                    }
                    else
                    {
                        isCharBuyMap[key] = isBuyed;
                    }
                }
            }
        }

        private void InitCharacterLevel()
        {
            foreach (var key in CharacterInfoConfig.characterInfoMap.Keys)
            {
                string saveKey = CharacterInfoConfig.characterInfoMap[key].type + "level";
                int level = 1;
                if (PlayerPrefs.HasKey(saveKey))
                {
                    level = PlayerPrefs.GetInt(saveKey);
                }
                else
                {
                    PlayerPrefs.SetInt(saveKey, level);
                }
                
                if (!characterLevelMap.ContainsKey(key))
                {
                    characterLevelMap.Add(key,level);
                }
                else
                {
                    characterLevelMap[key] = level;
                }
            }
        }
    }
}

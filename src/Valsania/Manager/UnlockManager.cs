/*
 * Decides whether a character is available and keeps a per-type unlocked flag loaded from
 * PlayerPrefs. IsUnlock reads CharacterInfoConfig: a negative unlockLevel defers to
 * CharacterLevelManager's purchase map, otherwise the character is available once
 * LevelManager.currentFightLevel passes unlockLevel.
 */
using System.Collections.Generic;
using Valsania;
using UnityEngine;

namespace Valsania.Manager
{
    public class UnlockManager
    {
        public static Dictionary<int, bool> isUnlockedMap = new Dictionary<int, bool>();

        public UnlockManager()
        {
            
        }

        public void OnInit()
        {
            InitIsUnlock();
        }
        
        public static bool IsUnlock(int characterType)
        {
            // characterType must be a key of characterInfoMap, and for purchasable characters
            // CharacterLevelManager.OnInit must already have filled isCharBuyMap.
            CharacterInfoConfig characterInfo = CharacterInfoConfig.characterInfoMap[characterType];
            if (characterInfo.unlockLevel < 0)
            {
                return CharacterLevelManager.isCharBuyMap[characterType];
            }

            // Strictly greater: with unlockLevel 3 the current fight level must be at least 4.
            if (LevelManager.currentFightLevel > characterInfo.unlockLevel)
            {
                return true;
            }

            return false;
        }

        private void InitIsUnlock()
        {
            foreach (var key in CharacterInfoConfig.characterInfoMap.Keys)
            {
                var characterInfo = CharacterInfoConfig.characterInfoMap[key];
                string saveKey = characterInfo.type + "isUnlock";
                if (PlayerPrefs.HasKey(saveKey))
                {
                    int isUnlockInt = PlayerPrefs.GetInt(saveKey);
                    // Only a saved 1 counts as unlocked; any other value is false.
                    if (isUnlockInt == 1)
                    {
                        isUnlockedMap.Add(characterInfo.type, true);
                    }
                    else
                    {
                        isUnlockedMap.Add(characterInfo.type, false);
                    }
                }
                else
                {
                    // First run seeds the flag from isDefault and saves it as 1 or 0.
                    if (characterInfo.isDefault)
                    {
                        PlayerPrefs.SetInt(saveKey, 1);
                        isUnlockedMap.Add(characterInfo.type, true);
                    }
                    else
                    {
                        PlayerPrefs.SetInt(saveKey, 0);
                        isUnlockedMap.Add(characterInfo.type, false);
                    }
                }
            }
        }
    }
}

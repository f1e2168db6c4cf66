/*
 * Tracks which of twelve tutorial steps are passed, mirroring PlayerPrefs keys newTeach_0 to
 * newTeach_11 in an in-memory map. OnInit loads every step and writes 0 for missing keys; SetPass
 * saves 1 and updates the map.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Valsania.Manager
{
    public class NewTeachManager
    {
        public bool isCure = false;

        // 是否通过新用户学习，序号按顺序
        public Dictionary<int, Boolean> isPassMap = new Dictionary<int, Boolean>();

        public NewTeachManager()
        {

        }

        public void OnInit()
        {
            // OnInit can run only once per instance: a second call makes Dictionary.Add throw,
            // because keys 0 to 11 already exist.
            for (int i = 0; i < 12; i++)
            {
                isPassMap.Add(i, false);
            }

            string teach = "newTeach_";
            for (int i = 0; i < 12; i++)
            {
                string key = teach + i;

                if (PlayerPrefs.HasKey(key))
                {
                    int value = PlayerPrefs.GetInt(key);
                    // Only a stored 1 counts as passed; any other value reads as not passed.
                    isPassMap[i] = (value == 1);
                }
                else
                {
                    isPassMap[i] = false;
                    PlayerPrefs.SetInt(key, 0);
                }
            }
        }

        public void SetPass(NewTeachType newTeachType)
        {
            int type = (int)newTeachType;
            string teach = "newTeach_";
            string key = teach + type;
            PlayerPrefs.SetInt(key, 1);
            // The indexer assignment adds an entry for a type outside 0 to 11 instead of throwing.
            isPassMap[type] = true;
        }

        public bool IsPass(NewTeachType newTeachType)
        {
            int type = (int)newTeachType;
            if (isPassMap.ContainsKey(type))
            {
                return isPassMap[type];
            }
            return false;
        }
    }
}

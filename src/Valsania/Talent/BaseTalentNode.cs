/*
 * Base for talent nodes. It loads a node's level (0 to 4) from PlayerPrefs, files the node in the
 * talent manager's per-level lists, and prices and performs upgrades. A subclass constructor must
 * set talentType before OnInit runs, because the saved keys are built from it, and OnInit must run
 * before any upgrade. Subclasses override Deal to apply their effect.
 */
using Valsania.Entity;
using System.Collections.Generic;
using UnityEngine;
using Valsania.Manager;

namespace Valsania.Talent
{
    public class BaseTalentNode
    {
        public int talentLevel;

        public TalentType talentType;

        /// <summary>
        /// Static and shared by every node: it maps the current level to the stones needed. The
        /// first OnInit fills it, and CanUpgrade and Upgrade index it for levels 1 to 3, which
        /// throws KeyNotFoundException if no node has been initialised.
        /// </summary>
        public static Dictionary<int, int> needStoneType = new Dictionary<int, int>();

        public const int talentMaxLevel = 4;

        public List<BaseTalentNode> parents = new List<BaseTalentNode>();

        public List<BaseTalentNode> children = new List<BaseTalentNode>();

        /// <summary>
        /// Indexed by the current level to give the zuanshi cost of the next step. Its Count also
        /// caps progress; for example, two entries allow upgrades only from levels 0 and 1.
        /// </summary>
        public List<int> upgradeMonengList = new List<int>();

        private string _unlockKey;

        private string _talentLevelKey;

        public virtual void OnInit()
        {
            // Concatenating the enum uses its member name, so renaming a TalentType member changes
            // the key and the saved level is no longer found.
            _unlockKey = "talentUnlock" + talentType;
            _talentLevelKey = "talentLevel" + talentType;
            if (!PlayerPrefs.HasKey(_talentLevelKey))
            {
                PlayerPrefs.SetInt(_talentLevelKey, 0);
                talentLevel = 0;
            }
            else
            {
                talentLevel = PlayerPrefs.GetInt(_talentLevelKey);
            }

            AddTalentInType();

            if (needStoneType.Count == 0)
            {
                needStoneType.Add(1, 3);
                needStoneType.Add(2, 4);
                needStoneType.Add(3, 5);
            }
        }

        public virtual bool Deal(TalentModel model)
        {
            return false;
        }

        public int GetNeedZuanshi()
        {
            // Returns -1 once the level reaches the end of the cost list, for example at level 4
            // with four entries.
            if (upgradeMonengList.Count <= talentLevel)
            {
                return -1;
            }
            return upgradeMonengList[talentLevel];
        }

        public int GetNeedTianfishi()
        {
            // Levels 0 and 4 have no entry and give -1.
            if (needStoneType.ContainsKey(talentLevel))
            {
                return needStoneType[talentLevel];
            }
            return -1;
        }

        public int GetHasTianfushi()
        {
            return CoinManager.GetInstance().GetTalentStone(talentType, talentLevel == 0 ? 1 : talentLevel);
        }

        /// <summary>
        /// Codes: 0 can upgrade, 1 not enough zuanshi, 2 no cost entry for this level, 3 already at
        /// max, 4 not enough stones. They are tested in the order 3, 2, 4, 1, so level 2 with 3 of
        /// 4 stones returns 4 without checking zuanshi.
        /// </summary>
        public int CanUpgrade()
        {
            if (talentLevel < talentMaxLevel)
            {
                if (upgradeMonengList.Count > talentLevel)
                {
                    int hasStone = CoinManager.GetInstance().GetTalentStone(talentType, talentLevel);
                    // Going up from level 0 costs no stones.
                    int needStone = (talentLevel == 0 || talentLevel == talentMaxLevel) ? 0 : needStoneType[talentLevel];
                    if (hasStone >= needStone)
                    {
                        int needZuanshi = upgradeMonengList[talentLevel];
                        if (CoinManager.GetInstance().GetCoin(CoinType.zuanshi) >= needZuanshi)
                        {
                            return 0;
                        }
                        else
                        {
                            //钻石不足
                            return 1;
                        }
                    }
                    else
                    {
                        //石头不足
                        return 4;
                    }
                }
                else
                {
                    //为开放
                    return 2;
                }
            }
            else
            {
                //已达上限
                return 3;
            }

        }

        /// <summary>
        /// Returns CanUpgrade's codes 3, 2 and 4, tested in the same order, and returns 0 after
        /// deducting the stone and zuanshi costs.
        /// </summary>
        public int Upgrade()
        {
            if (talentLevel < talentMaxLevel)
            {
                if (upgradeMonengList.Count > talentLevel)
                {
                    int hasStone = CoinManager.GetInstance().GetTalentStone(talentType, talentLevel);
                    int needStone = (talentLevel == 0 || talentLevel == talentMaxLevel) ? 0 : needStoneType[talentLevel];
                    if (hasStone >= needStone)
                    {

                        CoinManager.GetInstance().SetTalentStone(talentType, talentLevel, -needStone);
                        int needZuanshi = upgradeMonengList[talentLevel];
                        CoinManager.GetInstance().UseCoin(CoinType.zuanshi, needZuanshi);
                        // Removal must come before the increment, because RemoveTalentInType looks
                        // the node up under the old level. For example, 1 to 2 moves the node from
                        // list 1 to list 2, and 3 to 4 leaves it in no list.
                        RemoveTalentInType();
                        talentLevel++;
                        AddTalentInType();
                        PlayerPrefs.SetInt(_talentLevelKey, talentLevel);
                        return 0;
                    }
                    else
                    {
                        //石头不足
                        return 4;
                    }
                }
                else
                {
                    //为开放
                    return 2;
                }
            }
            else
            {
                //已达上限
                return 3;
            }
        }

        public bool IsMaxLevel()
        {
            return talentLevel >= talentMaxLevel;
        }

        private void RemoveTalentInType()
        {
            // A node still in originalTalentMap is removed only from there. Otherwise it leaves
            // its level list, and a list emptied this way is dropped; if the level has no list, an
            // error is logged.
            if (Main.GetTalentManager().originalTalentMap.Contains(this))
            {
                Main.GetTalentManager().originalTalentMap.Remove(this);
            }
            else if (Main.GetTalentManager().talentTypeMap.ContainsKey(talentLevel))
            {
                var list = Main.GetTalentManager().talentTypeMap[talentLevel];
                if (list.Contains(this))
                {
                    list.Remove(this);

                    if (list.Count == 0)
                    {
                        //如果当前列表size为0则remove掉
                        Main.GetTalentManager().talentTypeMap.Remove(talentLevel);
                    }

                }
            }
            else
            {
                Debug.LogError("remove talent in type : " + talentLevel);
            }
        }

        private void AddTalentInType()
        {
            // Levels 0 and talentMaxLevel are never filed in talentTypeMap.
            if (talentLevel == 0 || talentLevel == talentMaxLevel)
            {
                return;
            }
            if (Main.GetTalentManager().originalTalentMap.Contains(this))
            {
                Main.GetTalentManager().originalTalentMap.Remove(this);
            }
            if (!Main.GetTalentManager().talentTypeMap.ContainsKey(talentLevel))
            {
                //如果不含有这个品阶的天赋
                Main.GetTalentManager().talentTypeMap.Add(talentLevel, new List<BaseTalentNode>());
            }
            // List.Add does no duplicate check, so filing the same node twice at one level gives
            // two references.
            var list = Main.GetTalentManager().talentTypeMap[talentLevel];
            //然后将这个天赋加到和他品阶对应的列表中去
            list.Add(this);
        }
    }
}

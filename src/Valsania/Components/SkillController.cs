/*
 * Manages one character's skills. SkillObject instances are built once per ID from
 * SkillDataReadHelper and cached in skillObjectList, and PlaySkill starts one and adds it to a
 * running list. Each tick, OnUpdate advances the running skills, the current skill's animation and
 * the live hit-event objects. OnInit must run first because it stores the entity that loading and
 * stopping use. ChangeSkill and ChangeNormalSkill swap the active ID lists while saving the old
 * ones, and SetChangeSkillDuration arms a timer after which OnUpdate puts the old lists back.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Horizon.Model;
using Valsania.Animation;
using Valsania.Entity;
using Horizon.SkillEditor;

namespace Valsania.Components
{
    public class SkillController
    {
        private CharacterEntity _entity;
        private SkillObject _currentSkillObject = null;
        /// <summary>
        /// Static, so these are shared by every SkillController rather than held per character.
        /// </summary>
        public static Vector3 waitSkillTapPosition = new Vector3(0, 0, 0);
        public static BaseStageEntity effectEntity;
        public static TapSkillStage tapStage;

        /// <summary>
        /// Cache keyed by skill ID; an ID is loaded at most once, and IDs with no data are never
        /// added.
        /// </summary>
        public Dictionary<int, SkillObject> skillObjectList = new Dictionary<int, SkillObject>();
        public static SkillObject waitSkillObject = null;
        public List<int> normalSkillList = new List<int>();
        public List<int> skillList = new List<int>();
        /// <summary>
        /// Lists saved by ChangeNormalSkill and ChangeSkill, copied back by OnUpdate when the
        /// change timer expires.
        /// </summary>
        public List<int> tempNormalSkillList = new List<int>();
        public List<int> tempSkillList = new List<int>();
        public int feitiaoSkill = 0;

        /// <summary>
        /// Skills started by PlaySkill that have not yet been taken out through
        /// RemoveFinishSkillObject.
        /// </summary>
        private List<SkillObject> _runningSkillObject = new List<SkillObject>();
        private List<HitEventsObject> _hitEventsObjectList = new List<HitEventsObject>();
        /// <summary>
        /// Elapsed time and length of the timed skill change; a length of zero means no change is
        /// pending.
        /// </summary>
        private float _changeSkillDurationTemp = 0;
        private float _changeSkillDuration = 0;

        public SkillController()
        {
        }

        public SkillObject GetCurrentSkill()
        {
            return _currentSkillObject;
        }

        public int GetSkillID(int index)
        {
            // Only the upper bound is checked, so index must be non-negative; past the end the
            // result is -1.
            if (skillList.Count > index)
            {
                return skillList[index];
            }
            return -1;
        }

        public void OnInit(CharacterEntity entity, List<int> skillIDList, List<int> normalSkillIDList)
        {
            _entity = entity;
            normalSkillList.Clear();
            normalSkillList.AddRange(normalSkillIDList);
            skillList.Clear();
            skillList.AddRange(skillIDList);

            feitiaoSkill = feitiaoSkill;
            LoadSkillData(entity, skillIDList, false);
            LoadSkillData(entity, normalSkillIDList, false);
        }

        public void LoadSkillData(CharacterEntity entity, List<int> skillIDList, bool isNormalSkill)
        {
            for (int i = 0; i < skillIDList.Count; i++)
            {
                LoadSkillDataI(entity, skillIDList[i], isNormalSkill);
            }
        }

        public void LoadSkillDataI(CharacterEntity entity, int skillID, bool isNormalSkill)
        {
            // Already loaded IDs are skipped, and an ID whose data reads as null is left out, so a
            // later PlaySkill on it logs an error.
            if (skillObjectList.ContainsKey(skillID))
            {
                return;
            }
            SkillResourceModel resModel = SkillDataReadHelper.ReadSkillData(skillID);
            if (resModel == null)
            {
                return;
            }
            SkillObject obj = new SkillObject();
            obj.skillController = this;
            obj.OnInit(resModel, entity);
            skillObjectList.Add(skillID, obj);
        }

        /// <summary>
        /// Besides reporting unlock, this makes the skill current when it is loaded and not cooling
        /// down; unknown or cooling skills give false and leave the current skill unchanged.
        /// </summary>
        public bool IsLevelUnlock(int skillID)
        {
            if (skillObjectList.ContainsKey(skillID))
            {
                SkillObject skillObject = skillObjectList[skillID];
                if (!skillObject.isInCD)
                {
                    _currentSkillObject = skillObject;
                    return _currentSkillObject.IsLevelUnlock();
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true only when the ID is loaded, not in cooldown and StartSkill succeeds. The
        /// skill becomes current even if StartSkill refuses, but only a successful start joins the
        /// running list.
        /// </summary>
        public bool PlaySkill(int skillID, bool needMove)
        {
            if (skillObjectList.ContainsKey(skillID))
            {
                SkillObject skillObject = skillObjectList[skillID];
                if (!skillObject.isInCD)
                {
                    _currentSkillObject = skillObject;
                    if (!_currentSkillObject.StartSkill(needMove))
                    {
                        return false;
                    }
                    _runningSkillObject.Add(_currentSkillObject);
                    return true;
                }
                return false;
            }
            Debug.LogError("skillObjectList  dont ContainsKey : " + skillID);
            return false;
        }

        /// <summary>
        /// Needs a current skill; there is no null check.
        /// </summary>
        public void PlaySkillResBack()
        {
            _currentSkillObject.PlaySkillResBack();
        }

        /// <summary>
        /// Each tick runs in this order: running skills, then the current skill's animation, then
        /// hit events, then the skill-change timer. Example: after SetChangeSkillDuration(3), the
        /// saved lists come back on the first tick where the summed deltaTime passes 3.
        /// </summary>
        public void OnUpdate(float deltaTime)
        {
            for (int i = 0; i < _runningSkillObject.Count; i++)
            {
                _runningSkillObject[i].OnUpdate(deltaTime);
            }
            if (_currentSkillObject != null)
            {
                _currentSkillObject.UpdateAnimation(deltaTime);
            }
            for (int i = 0; i < _hitEventsObjectList.Count; i++)
            {
                _hitEventsObjectList[i].OnUpdate(deltaTime);
            }
            if (_changeSkillDuration > 0)
            {
                _changeSkillDurationTemp += deltaTime;
                if (_changeSkillDurationTemp > _changeSkillDuration)
                {
                    _changeSkillDuration = 0;
                    _changeSkillDurationTemp = 0;
                    // A saved list is restored only if it is non-empty, so an empty previous list
                    // leaves the new one in place.
                    if (tempNormalSkillList.Count > 0)
                    {
                        normalSkillList.Clear();
                        normalSkillList.AddRange(tempNormalSkillList);
                        tempNormalSkillList.Clear();
                    }
                    if (tempSkillList.Count > 0)
                    {
                        skillList.Clear();
                        skillList.AddRange(tempSkillList);
                        tempSkillList.Clear();
                    }
                }
            }
        }

        public void RemoveFinishSkillObject(SkillObject skillObject)
        {
            if (_runningSkillObject.Contains(skillObject))
            {
                _runningSkillObject.Remove(skillObject);
            }
        }

        public void RemoveFinishHitEventsObject(HitEventsObject hitEventsObject)
        {
            if (_hitEventsObjectList.Contains(hitEventsObject))
            {
                _hitEventsObjectList.Remove(hitEventsObject);
            }
        }

        /// <summary>
        /// Stops the current skill and returns true when there is none or its model allows
        /// breaking; otherwise the skill keeps running and false is returned.
        /// </summary>
        public bool CanCurrentSkillBeBreak()
        {
            if (_currentSkillObject == null)
            {
                StopCurrentSkill();
                return true;
            }
            SkillResourceModel resModel = _currentSkillObject.GetModel();
            if (resModel != null && resModel.propertyModel.canBreak)
            {
                StopCurrentSkill();
                return true;
            }
            return false;
        }

        public void StopCurrentSkill()
        {
            if (_currentSkillObject == null)
            {
                return;
            }
            //停止该技能上的所有EventsObject
            for (int i = 0; i < _hitEventsObjectList.Count; i++)
            {
                // Walks by index and steps back after RemoveAt so the element shifted into slot i
                // is still checked. Removed events get no stop call, and the skill itself stays in
                // the running list.
                if (_hitEventsObjectList[i].IsOnEntity(_currentSkillObject.GetModel().skillID))
                {
                    _hitEventsObjectList.RemoveAt(i);
                    i--;
                }
            }
            _currentSkillObject = null;
            // Clearing the skill here also puts the entity back to idle, unlike FinishAnimation.
            _entity.PlayIdleAnimation(true);
        }

        /// <summary>
        /// Clears the current skill only, leaving its hit events and the entity's animation
        /// untouched.
        /// </summary>
        public void FinishAnimation()
        {
            _currentSkillObject = null;
        }

        //重置当前技能CD
        public void ResetCD()
        {
            if (_currentSkillObject != null)
            {
                _currentSkillObject.isInCD = false;
            }
        }

        //重置所有技能CD
        public void ResetAllCD()
        {
            // Only skills in the running list are reset; loaded skills that are not running are
            // not touched.
            for (int i = 0; i < _runningSkillObject.Count; i++)
            {
                _runningSkillObject[i].ResetCD();
            }
        }

        /// <summary>
        /// The event object is started before it joins the list that OnUpdate ticks.
        /// </summary>
        public void AddEventObject(HitEventsObject hitEventsObject)
        {
            hitEventsObject.OnStart();
            _hitEventsObjectList.Add(hitEventsObject);
        }

        /// <summary>
        /// Loads any new IDs, saves the current normal list in tempNormalSkillList and replaces it.
        /// Calling it twice before the timer fires saves the first replacement, so the revert
        /// returns to that list rather than the original.
        /// </summary>
        public void ChangeNormalSkill(List<int> normalSkillList)
        {
            LoadSkillData(_entity, normalSkillList, true);
            tempNormalSkillList.Clear();
            tempNormalSkillList.AddRange(this.normalSkillList);
            this.normalSkillList.Clear();
            this.normalSkillList.AddRange(normalSkillList);
        }

        /// <summary>
        /// Works like ChangeNormalSkill, but for skillList and tempSkillList.
        /// </summary>
        public void ChangeSkill(List<int> skillList)
        {
            LoadSkillData(_entity, skillList, false);
            tempSkillList.Clear();
            tempSkillList.AddRange(this.skillList);
            this.skillList.Clear();
            this.skillList.AddRange(skillList);
        }

        /// <summary>
        /// Restarts the revert timer; a duration of zero or less never triggers the revert, because
        /// OnUpdate checks for a positive length.
        /// </summary>
        public void SetChangeSkillDuration(float duration)
        {
            _changeSkillDurationTemp = 0;
            _changeSkillDuration = duration;
        }

    }
}

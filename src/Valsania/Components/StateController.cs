/*
 * Drives a character's animation states. At OnInit every clip in the animator is classified into a
 * StateType by substrings of its name, and one BaseState per type is created by reflection and
 * given the clip name. Animations are queued by name in animationWillPlayList; Switch takes the
 * head, finds its StateType, exits the old state and enters the new one, and Update forwards to
 * the current state. AddBeaten, AddBeatenBack, AddBeatenDown and AddDead pick a random clip from
 * lists filled during classification, and AddDead also starts a timer that clears the entity.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Valsania.Animation;
using Valsania.Entity;
using Valsania.Manager;

namespace Valsania.Components
{
    public class StateController
    {
        private Entity.CharacterEntity _entity;
        /// <summary>
        /// One state per type; the first clip met for a type sets that state's animationName.
        /// </summary>
        private Dictionary<StateType, BaseState> stateMap = new Dictionary<StateType, BaseState>();
        /// <summary>
        /// Queue of clip names; Switch plays index 0, and a switching AddAnimation empties the
        /// queue first.
        /// </summary>
        public List<string> animationWillPlayList = new List<string>();
        private BaseState _currentState;
        private AnimatorOverrideController _overrideController;
        /// <summary>
        /// Holds only names that matched no keyword, each mapped to IdleState.
        /// </summary>
        private Dictionary<string, StateType> _nameToStateTypeDic = new Dictionary<string, StateType>();
        /// <summary>
        /// Each of these holds the last name classified into its type, and stays empty if no such
        /// clip exists.
        /// </summary>
        private string moveAnimationName = string.Empty;
        private string idleAnimationName = string.Empty;
        private string zhandouIdleAnimationName = string.Empty;
        private string ruchangAnimationName = string.Empty;
        /// <summary>
        /// Distinct clip names sorted into these lists by GetStateType, for AddBeaten,
        /// AddBeatenBack, AddBeatenDown and AddDead to pick from at random.
        /// </summary>
        private List<string> _beatenNameList = new List<string>();
        private List<string> _jifeiNameList = new List<string>();
        private List<string> _jituiNameList = new List<string>();
        private List<string> _siwangNameList = new List<string>();
        private List<string> _currentAnimationEffectList = new List<string>();

        public bool immuneControl = false;
        public bool immuneDamage = false;
        public bool immuneBeaten = false;
        public bool immuneDebuff = false;
        public bool immuneWuxing = false;

        public StateController()
        {
        }

        public void OnInit(CharacterEntity entity)
        {
            _entity = entity;
            // The override controller wraps the entity's animator controller and is used here to
            // list its clips.
            _overrideController = new AnimatorOverrideController();
            _overrideController.runtimeAnimatorController = entity.animator.runtimeAnimatorController;
            for (int i = 0; i < _overrideController.runtimeAnimatorController.animationClips.Length; i++)
            {
                CreateAnimationClip(_overrideController.runtimeAnimatorController.animationClips[i].name);
            }
            // Classification has to finish first, since it fills stateMap and
            // ruchangAnimationName. An entrance clip plays with idle queued behind it; otherwise
            // idle plays; with neither, no state is entered and Update does nothing.
            if (stateMap.ContainsKey(StateType.RuChangState))
            {
                AddRuChang(true);
                AddIdle(false);
            }
            else if (stateMap.ContainsKey(StateType.IdleState))
            {
                AddIdle(true);
            }
        }

        public void SetSpeed(float animatorSpeed)
        {
            _entity.animator.speed = animatorSpeed;
        }

        public float GetSpeed()
        {
            return _entity.animator.speed;
        }

        public void CreateAnimationClip(string animation)
        {
            StateType stateType = GetStateType(animation);
            if (!stateMap.ContainsKey(stateType))
            {
                // Reflection needs a class in Valsania.Animation named like the enum member (case
                // ignored) with a parameterless constructor; a missing class throws because
                // throwOnError is true.
                Type type = Type.GetType("Valsania.Animation." + stateType.ToString(), true, true);
                BaseState state = (BaseState)Activator.CreateInstance(type);
                state.entity = _entity;
                state.animationName = animation;
                stateMap.Add(stateType, state);
            }
        }

        /// <summary>
        /// Only records the effect names; effects must not be null, since AddRange throws on null.
        /// </summary>
        public void PlayAnimation(string animation, List<string> effects)
        {
            _currentAnimationEffectList.Clear();
            _currentAnimationEffectList.AddRange(effects);
        }

        public void Update()
        {
            if (_currentState != null)
            {
                _currentState.Update();
            }
        }

        public void AddMove(bool needSwitch)
        {
            AddAnimation(moveAnimationName, needSwitch);
        }

        public void AddIdle(bool needSwitch)
        {
           AddAnimation(idleAnimationName, needSwitch);
        }

        /// <summary>
        /// Returns false and queues nothing when no entrance clip was found.
        /// </summary>
        public bool AddRuChang(bool needSwitch)
        {
            if (!string.IsNullOrEmpty(ruchangAnimationName))
            {
                AddAnimation(ruchangAnimationName, needSwitch);
                return true;
            }
            return false;
        }

        public IEnumerator AddDeadCor(bool needSwitch)
        {
            // Waits one frame before dying.
            yield return 0;
            AddDead(needSwitch);
        }

        /// <summary>
        /// DeadCor is started in both branches, so the entity is cleared even without a death clip;
        /// Random.Range with ints excludes count, so index runs from 0 to count - 1.
        /// </summary>
        public void AddDead(bool needSwitch)
        {
            int count = _siwangNameList.Count;
            if (count == 0)
            {
                Main.GetInstance().StartCoroutine(DeadCor());
                return;
            }
            Main.GetInstance().StartCoroutine(DeadCor());
            int index = UnityEngine.Random.Range(0, count);
            AddAnimation(_siwangNameList[index], true);
        }

        /// <summary>
        /// Waits 5 seconds of scaled time, then keeps waiting while the entity is stopped, and only
        /// then clears it and marks it dead.
        /// </summary>
        IEnumerator DeadCor()
        {
            yield return new WaitForSeconds(5f);
            while (_entity.isStop) 
            {
                yield return null;
            }
            _entity.Clear();
            _entity.characterInfo.isDead = true;
        }

        /// <summary>
        /// Plays a random clip from _beatenNameList at once and queues idle behind it; does nothing
        /// if the list is empty.
        /// </summary>
        public void AddBeaten()
        {
            int count = _beatenNameList.Count;
            if (count == 0)
            {
                return;
            }
            int index = UnityEngine.Random.Range(0, count);
            AddAnimation(_beatenNameList[index], true);
            AddAnimation(idleAnimationName,false);
        }

        /// <summary>
        /// Falls back to AddBeaten when _jituiNameList is empty, and AddBeatenDown falls back here
        /// in turn, so the chain runs _jifeiNameList, _jituiNameList, _beatenNameList, then
        /// nothing.
        /// </summary>
        public void AddBeatenBack()
        {
            int count = _jituiNameList.Count;
            if (count == 0)
            {
                AddBeaten();
                return;
            }
            int index = UnityEngine.Random.Range(0, count);
            AddAnimation(_jituiNameList[index], true);
            AddAnimation(idleAnimationName, false);
        }

        public void AddBeatenDown()
        {
            int count = _jifeiNameList.Count;
            if (count == 0)
            {
                AddBeatenBack();
                return;
            }
            int index = UnityEngine.Random.Range(0, count);
            AddAnimation(_jifeiNameList[index], true);
            AddAnimation(idleAnimationName, false);
        }
        
        /// <summary>
        /// With needSwitch the queue is reset to this one name and played at once; without it the
        /// name waits behind whatever is queued until the next Switch.
        /// </summary>
        public void AddAnimation(string animationName, bool needSwitch)
        {
            if (needSwitch)
            {
                animationWillPlayList.Clear();
                animationWillPlayList.Add(animationName);
                Switch();
            }
            else
            {
                animationWillPlayList.Add(animationName);
            }
        }

        public void Switch()
        {
            if (animationWillPlayList.Count > 0)
            {
                string animation = animationWillPlayList[0];
                // Names in _nameToStateTypeDic skip reclassification; others go back through
                // GetStateType, which may overwrite the remembered names. stateMap has to hold the
                // resulting type or the lookup throws KeyNotFoundException.
                StateType stateType = StateType.IdleState;
                if (_nameToStateTypeDic.ContainsKey(animation))
                {
                    stateType = _nameToStateTypeDic[animation];
                }
                else
                {
                    stateType = GetStateType(animation);
                }
                animationWillPlayList.RemoveAt(0);
                if (_currentState != null)
                {
                    // The old state exits before the new one is taken from the map, and Enter gets
                    // the queued name, which may differ from the state's own animationName.
                    _currentState.Exit();
                }
                _currentState = stateMap[stateType];
                _currentState.Enter(animation);
            }
        }

        /// <summary>
        /// Checks run in a fixed order as case-sensitive substring tests, so the first match wins.
        /// For example, "zhandoudaiji_1" contains "daiji" but is excluded from idle and becomes
        /// ZhandouIdleState, and "skill_jifei" is SkillState because skill is tested before jifei.
        /// Besides returning the type, it records names into the fields and lists above.
        /// </summary>
        private StateType GetStateType(string stateName)
        {
            StateType stateType = StateType.IdleState;
            if ((stateName.Contains("idle") || stateName.Contains("stand") || stateName.Contains("daiji")) && !stateName.Contains("zhandoudaiji"))
            {
                idleAnimationName = stateName;
                stateType = StateType.IdleState;
            }
            else if (stateName.Contains("zhandoudaiji"))
            {
                zhandouIdleAnimationName = stateName;
                stateType = StateType.ZhandouIdleState;
            }
            else if (stateName.Contains("skill") || stateName.Contains("pugong") || stateName.Contains("gongji") || stateName.Contains("attack"))
            {
                stateType = StateType.SkillState;
            }
            else if (stateName.Contains("shouji"))
            {
                if (!_beatenNameList.Contains(stateName))
                {
                    _beatenNameList.Add(stateName);
                }
                stateType = StateType.BeatenState;
            }
            else if (stateName.Contains("jitui"))
            {
                if (!_jituiNameList.Contains(stateName))
                {
                    _jituiNameList.Add(stateName);
                }
                stateType = StateType.BeatenState;
            }
            else if (stateName.Contains("run") || stateName.Contains("move"))
            {
                moveAnimationName = stateName;
                stateType = StateType.MoveState;
            }
            else if (stateName.Contains("dead"))
            {
                if (!_siwangNameList.Contains(stateName))
                {
                    _siwangNameList.Add(stateName);
                }
                stateType = StateType.DeadState;
            }
            else if (stateName.Contains("lifeskill") || stateName.Contains("xuanyun") || stateName.Contains("chanrao") || stateName.Contains("miss") || stateName.Contains("appear") || stateName.Contains("tuci") || stateName.Contains("attack"))
            {
                stateType = StateType.SkillState;
            }
            else if (stateName.Contains("jifei"))
            {
                if (!_jifeiNameList.Contains(stateName))
                {
                    _jifeiNameList.Add(stateName);
                }
                stateType = StateType.BeatenState;
            }
            else if (stateName.Contains("ruchang"))
            {
                ruchangAnimationName = stateName;
                stateType = StateType.RuChangState;
            }
            else
            {
                // Unmatched names default to IdleState and are cached so Switch does not classify
                // them again.
                if (!_nameToStateTypeDic.ContainsKey(stateName))
                {
                    _nameToStateTypeDic.Add(stateName, stateType);
                }
            }
            return stateType;
        }


    }
}

/*
 * Behavior-tree actions for monsters that decide when the owner plays a skill. Each task caches
 * the owner's base entity as a CharacterEntity in OnAwake. In OnStart or OnUpdate it checks the
 * entity's state, the shared aiController.fightIntervel value and its own timers before calling
 * PlaySkill. The interval tasks refuse to fire while fightIntervel is above zero and set it to 0.5
 * when they fire, so skill tasks on one owner are held apart by that shared value. PlaySkillWait
 * and WaitForTapSkill play nothing; they gate the tree on the owner's skill state and on the
 * static SkillController.waitSkillObject.
 */
using System;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using Valsania.Entity;
using Valsania.Components;

namespace BehaviorDesigner.Runtime.Tasks.Actions.Monster
{
    [TaskCategory("Monster")]
    public class PlaySkillByCallDead : Action
    {
        public SharedInt skillID;
        /// <summary>
        /// These three are keys into the owner's callEntityList; a value of -1 marks a slot that is
        /// not checked.
        /// </summary>
        public SharedInt callIndexInOwner;
        public SharedInt callIndexInOwner1;
        public SharedInt callIndexInOwner2;
        /// <summary>
        /// Warm-up delay in seconds, copied to _startTime on awake and counted down only in
        /// OnUpdate.
        /// </summary>
        public SharedFloat startTime = 5;

        private CharacterEntity _fighatbleEntity;
        private float _startTime;

        public override void OnAwake()
        {
            base.OnAwake();
            if (Owner.mBaseEntity != null)
            {
                // The cast throws if the base entity is not a CharacterEntity; if the base entity
                // is null the field stays null, and the later callbacks read it, so the owner must
                // have one.
                _fighatbleEntity = (CharacterEntity)Owner.mBaseEntity;
            }

            _startTime = startTime.Value;
        }

        /// <summary>
        /// The skill is tried once, when the task starts. It is skipped while a skill is playing,
        /// while the shared cooldown is above zero, before the warm-up has run out, or while any of
        /// the three summons is alive.
        /// </summary>
        public override void OnStart()
        {
            base.OnStart();
            if (_fighatbleEntity.state == StateType.SkillState)
            {
                return;
            }
            if (_fighatbleEntity.aiController.fightIntervel > 0)
            {
                return;
            }

            if (_startTime > 0)
            {
                return;
            }

            // Short-circuits on the first live summon; all three must be dead, absent or -1 before
            // the skill plays.
            if (IsCallEntityAlive(callIndexInOwner.Value) || IsCallEntityAlive(callIndexInOwner1.Value) || IsCallEntityAlive(callIndexInOwner2.Value))
            {
                return;
            }

            _fighatbleEntity.PlaySkill(skillID.Value);
        }

        /// <summary>
        /// A summon counts as alive only if its key exists, the stored entry is non-null and its hp
        /// is above zero; a missing key or hp 0 counts as dead.
        /// </summary>
        private bool IsCallEntityAlive(int index)
        {
            if (index == -1)
            {
                return false;
            }

            if (_fighatbleEntity.callEntityList.ContainsKey(index))
            {
                var entity = (CallEntity)_fighatbleEntity.callEntityList[index];
                if (entity != null && entity.fightData.hp > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            return false;
        }

        /// <summary>
        /// Every path returns Failure, so this update only drains the warm-up timer, and it pauses
        /// that countdown while the owner is in a skill. With startTime 5 at 60 frames per second,
        /// the timer reaches zero after about 300 non-skill updates, and the next OnStart can then
        /// play the skill.
        /// </summary>
        public override TaskStatus OnUpdate()
        {
            if (_fighatbleEntity.state == StateType.SkillState)
            {
                return TaskStatus.Failure;
            }

            if (_startTime > 0)
            {
                _startTime -= UnityEngine.Time.deltaTime;
                return TaskStatus.Failure;
            }

            return TaskStatus.Failure;
        }
    }

    /// <summary>
    /// Plays skillID repeatedly after a warm-up, measuring the interval in _tick.
    /// </summary>
    [TaskCategory("Monster")]
    public class PlaySkillInIntervel : Action
    {
        public SharedInt skillID;
        public SharedFloat intervel;
        /// <summary>
        /// Adds a random 0 to 1 second to the interval, rolled once per awake.
        /// </summary>
        public SharedBool isRandomIntervel;
        /// <summary>
        /// When set, a pending move refresh flagged on characterInfo makes the skill fire about 0.1
        /// seconds later.
        /// </summary>
        public SharedBool isRefreshIntervelWhenMove;
        public SharedFloat startTime = 5;

        private CharacterEntity _fighatbleEntity;
        private float _tick;
        private float _intervel;
        private float _startTime;

        public override void OnAwake()
        {
            base.OnAwake();
            if (Owner.mBaseEntity != null)
            {
                _fighatbleEntity = (CharacterEntity)Owner.mBaseEntity;
            }

            _intervel = intervel.Value;
            if (isRandomIntervel.Value)
            {
                _intervel += UnityEngine.Random.Range(0, 1.0f);
            }
            // Starting _tick at the full interval lets the first eligible update after the warm-up
            // fire at once. With an interval of 3, _tick starts at 3, and any positive deltaTime
            // pushes it past 3.
            _tick = _intervel;
            _startTime = startTime.Value;
        }

        public override TaskStatus OnUpdate()
        {
            if (_startTime > 0)
            {
                _startTime -= UnityEngine.Time.deltaTime;
                return TaskStatus.Failure;
            }

            // The refresh flag is consumed here, so it acts once per flagging. _tick is set 0.1
            // below the interval and the shared cooldown is cleared: with an interval of 3.4,
            // _tick becomes 3.3 and the skill fires after a little more than 0.1 seconds.
            if (isRefreshIntervelWhenMove.Value && _fighatbleEntity.characterInfo.refreshSkillIntervelWhenMove)
            {
                _fighatbleEntity.characterInfo.refreshSkillIntervelWhenMove = false;
                _tick = _intervel - 0.1f;
                _fighatbleEntity.aiController.fightIntervel = 0;
            }
            else
            {
                // While this same skill is playing, _tick is not advanced; since _tick was zeroed
                // at the cast, the interval is counted from when the skill ends.
                if (_fighatbleEntity.state == StateType.SkillState)
                {
                    SkillObject currentSkill = _fighatbleEntity.skillController.GetCurrentSkill();
                    if (currentSkill != null && currentSkill.GetModel().skillID == skillID.Value)
                    {
                        return TaskStatus.Failure;
                    }
                }
            }

            _tick += UnityEngine.Time.deltaTime;
            // The test is strict, so a _tick equal to the interval waits one more frame.
            if (_tick > _intervel)
            {
                // Another skill, a control state or the shared cooldown still blocks the cast.
                // _tick keeps growing meanwhile, so the skill fires on the first free update.
                if (_fighatbleEntity.state == StateType.SkillState)
                {
                    return TaskStatus.Failure;
                }
                if (_fighatbleEntity.state == StateType.ControlState)
                {
                    return TaskStatus.Failure;
                }

                if (_fighatbleEntity.aiController.fightIntervel > 0)
                {
                    return TaskStatus.Failure;
                }

                // The shared cooldown is set before playing, so other tasks that check
                // fightIntervel hold off while it is above zero.
                _fighatbleEntity.aiController.fightIntervel = 0.5f;

                _fighatbleEntity.PlaySkill(skillID.Value);
                _tick = 0;
                return TaskStatus.Success;
            }
            else
            {
                return TaskStatus.Failure;
            }
            
        }
    }

    /// <summary>
    /// Like PlaySkillInIntervel, but with no warm-up or jitter; it picks one of five skill IDs from
    /// the direction to the target.
    /// </summary>
    [TaskCategory("Monster")]
    public class PlaySkillInIntervelByDirection : Action
    {
        public SharedInt skillID;
        public SharedInt skillIDUp;
        public SharedInt skillIDUp2;
        public SharedInt skillIDDown;
        public SharedInt skillIDDown2;
        public SharedFloat intervel;

        private CharacterEntity _fighatbleEntity;
        private float _tick;
        private float _intervel;

        public override void OnAwake()
        {
            base.OnAwake();
            if (Owner.mBaseEntity != null)
            {
                _fighatbleEntity = (CharacterEntity)Owner.mBaseEntity;
            }

            _intervel = intervel.Value;
            _tick = _intervel;
        }

        public override TaskStatus OnUpdate()
        {
            // Only a playing skillID freezes the interval; a playing directional variant does not,
            // although the state check below still blocks a cast.
            if (_fighatbleEntity.state == StateType.SkillState)
            {
                SkillObject currentSkill = _fighatbleEntity.skillController.GetCurrentSkill();

                if (currentSkill != null)
                {
                    if (currentSkill.GetModel().skillID == skillID.Value)
                    {
                        return TaskStatus.Failure;
                    }
                }

            }

            _tick += UnityEngine.Time.deltaTime;
            if (_tick > _intervel)
            {
                if (_fighatbleEntity.state == StateType.SkillState)
                {
                    return TaskStatus.Failure;
                }
                if (_fighatbleEntity.state == StateType.ControlState)
                {
                    return TaskStatus.Failure;
                }

                if (_fighatbleEntity.aiController.fightIntervel > 0)
                {
                    return TaskStatus.Failure;
                }

                // PlaySkill resets _tick and plays nothing when there is no target; the cooldown
                // is set and Success returned either way.
                PlaySkill();
                _fighatbleEntity.aiController.fightIntervel = 0.5f;

                
                return TaskStatus.Success;
            }
            else
            {
                return TaskStatus.Failure;
            }

        }

        private void PlaySkill()
        {
            if (_fighatbleEntity.target != null)
            {
                // absAngle is the angle from the horizontal, 0 to 90 degrees, on either side. For
                // dir (1,1,0) the angle is 45, so absAngle is 45. For dir (-1,0.2,0) the angle is
                // about 169, so absAngle is about 11.
                UnityEngine.Vector3 dir = (_fighatbleEntity.target.GetPosition() - _fighatbleEntity.GetPosition()).normalized;
                float angle = UnityEngine.Vector3.Angle(dir, new UnityEngine.Vector3(1, 0, 0));
                float absAngle = UnityEngine.Mathf.Min(angle, 180 - angle);

                // A dir.y of exactly zero takes the downward branch. Under 20 degrees plays
                // skillID, under 70 plays the Up or Down skill, and anything steeper plays the
                // second variant.
                if (dir.y > 0)
                {
                    if (absAngle < 20)
                    {
                        _fighatbleEntity.PlaySkill(skillID.Value);
                    }
                    else if (absAngle < 70)
                    {
                        _fighatbleEntity.PlaySkill(skillIDUp.Value);
                    }
                    else
                    {
                        // A steep skill ID of 0 counts as unset and falls back to the 20 to 70
                        // degree skill.
                        if (skillIDUp2.Value == 0)
                        {
                            _fighatbleEntity.PlaySkill(skillIDUp.Value);
                        }
                        else
                        {
                            _fighatbleEntity.PlaySkill(skillIDUp2.Value);
                        }
                        
                    }
                }
                else
                {
                    if (absAngle < 20)
                    {
                        _fighatbleEntity.PlaySkill(skillID.Value);
                    }
                    else if (absAngle < 70)
                    {
                        _fighatbleEntity.PlaySkill(skillIDDown.Value);
                    }
                    else
                    {
                        if (skillIDDown2.Value == 0)
                        {
                            _fighatbleEntity.PlaySkill(skillIDDown.Value);
                        }
                        else
                        {
                            _fighatbleEntity.PlaySkill(skillIDDown2.Value);
                        }
                        
                    }
                }
            }
            // The reset runs even when there is no target, so the interval restarts.
            _tick = 0;
        }
    }

    /// <summary>
    /// Holds the tree in Running until skillIntervel seconds of non-skill time have passed.
    /// </summary>
    [TaskCategory("Monster")]
    public class PlaySkillWait : Action
    {
        public SharedFloat skillIntervel;

        private float _tick;
        private CharacterEntity _fighatbleEntity;
        public override void OnAwake()
        {
            base.OnAwake();
            if (Owner.mBaseEntity != null)
            {
                _fighatbleEntity = (CharacterEntity)Owner.mBaseEntity;
            }
            // The ±0.2 second jitter is written back into the shared variable on each awake, so
            // anything else reading that SharedFloat sees the adjusted value.
            skillIntervel.Value = skillIntervel.Value + UnityEngine.Random.Range(-0.2f, 0.2f);
        }

        public override void OnStart()
        {
            base.OnStart();
            _tick = 0;
        }

        public override TaskStatus OnUpdate()
        {
            // Time in a skill is not counted: with skillIntervel 1 and a 0.6 second skill at the
            // start, the wait ends about 1.6 seconds after OnStart.
            if (_fighatbleEntity.state == StateType.SkillState)
            {
                return TaskStatus.Running;
            }

            _tick += UnityEngine.Time.deltaTime;
            if (_tick > skillIntervel.Value)
            {
                return TaskStatus.Success;
            }
            else
            {
                return TaskStatus.Running;
            }
        }
    }

    

    [TaskCategory("Monster")]
    public class WaitForTapSkill : Action
    {
        private CharacterEntity _fighatbleEntity;
        public override void OnAwake()
        {
            base.OnAwake();
            if (Owner.mBaseEntity != null)
            {
                _fighatbleEntity = (CharacterEntity)Owner.mBaseEntity;
            }
        }

        /// <summary>
        /// Succeeds only while the static pending skill object belongs to this owner and otherwise
        /// fails, so this task never reports Running.
        /// </summary>
        public override TaskStatus OnUpdate()
        {
            if (SkillController.waitSkillObject != null)
            {
                if (SkillController.waitSkillObject.entity == _fighatbleEntity)
                {
                    return TaskStatus.Success;
                }
            }

            return TaskStatus.Failure;
        }
    }
}

/*
 * Behavior-tree actions for summoned characters that choose a target or set movement and facing.
 * Each task caches the owner as a CharacterEntity in OnAwake. The target tasks clear the owner's
 * target first and then write the chosen entity, returning Success only when one is found, so a
 * failed search leaves no target. Candidates come from Main's entity manager, the enemy team
 * manager or the self team manager, depending on the task.
 */
using System;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using Valsania.Entity;
using Valsania.Components;
using System.Collections.Generic;

namespace BehaviorDesigner.Runtime.Tasks.Actions.Summon
{
    /// <summary>
    /// Declares no overrides, so its result is whatever the base Action reports.
    /// </summary>
    public class AlwaysTrue : Action
    {
    }

    [TaskCategory("Summon")]
    public class SetFrontAsTarget : Action
    {
        private CharacterEntity _entity;
        public override void OnAwake()
        {
            base.OnAwake();
            if (Owner.mBaseEntity != null)
            {
                _entity = (CharacterEntity)Owner.mBaseEntity;
            }
        }
        public override void OnStart()
        {
            base.OnStart();
        }

        public override TaskStatus OnUpdate()
        {
            _entity.target = null;
            List<CharacterEntity> list = Main.GetEntityManager().GetTargets(false);

            // Squared distances are compared, so this start value excludes front targets farther
            // than about 316 units (316² is about 100000).
            float minLen = 100000f;

            if (list != null)
            {
                for (int i = 0; i < list.Count; ++i)
                {
                    if (list[i] == _entity)
                    {
                        continue;
                    }

                    // Among entries flagged isFront, the nearest is kept: at squared distances 25
                    // then 9, the second replaces the first.
                    if (list[i].characterInfo.isFront)
                    {
                        float nowLen = (list[i].GetPosition() - _entity.GetPosition()).sqrMagnitude;
                        if (nowLen < minLen)
                        {
                            _entity.target = list[i];
                            minLen = nowLen;
                        }
                    }

                }

                if (_entity.target != null)
                {
                    return TaskStatus.Success;
                }
            }
            else
            {
                return TaskStatus.Failure;
            }

            return TaskStatus.Failure;
        }
    }

    [TaskCategory("Summon")]
    public class SetMinHpFriendAsTarget : Action
    {
        private CharacterEntity _entity;
        public override void OnAwake()
        {
            base.OnAwake();
            if (Owner.mBaseEntity != null)
            {
                _entity = (CharacterEntity)Owner.mBaseEntity;
            }
        }
        public override void OnStart()
        {
            base.OnStart();
        }

        public override TaskStatus OnUpdate()
        {
            long minLen = 0;
            long minHp = 0;
            _entity.target = null;
            // Enemies search the enemy list as given; allies search the self team with the owner
            // removed.
            if (_entity.isEnemy)
            {
                CharacterEntity target = GetMinHpCharacter(Main.GetEnemyTeamManager().enemyList);

                _entity.target = target;
                if (target != null)
                {
                    return TaskStatus.Success;
                }
            }
            else
            {
                List<CharacterEntity> myTeam = new List<CharacterEntity>();
                for (int i = 0; i < Main.GetSelfTeamManager().teamList.Count; ++i)
                {
                    CharacterEntity cur = Main.GetSelfTeamManager().teamList[i];
                    if (cur == _entity)
                    {
                        continue;
                    }
                    myTeam.Add(cur);
                }
                CharacterEntity target = GetMinHpCharacter(myTeam);

                _entity.target = target;
                if (target != null)
                {
                    return TaskStatus.Success;
                }
            }

            return TaskStatus.Failure;
        }

        /// <summary>
        /// Skips anyone at full hp and keeps the lowest hp above zero, or returns null for an empty
        /// or all-full list. minHp 0 means nothing is chosen yet, so the first non-full entry is
        /// always taken. For hp 40, 0, 10 (max 100), it picks 40, skips 0 and then takes 10. An
        /// entry at hp 0 stays chosen only if it came first and no other non-full entry follows.
        /// </summary>
        public CharacterEntity GetMinHpCharacter(List<CharacterEntity> characters)
        {
            long minHp = 0;
            CharacterEntity result = null;
            for (int i = 0; i < characters.Count; ++i)
            {
                CharacterEntity c = characters[i];
                if (c.fightData.hp == c.fightData.maxHP)
                {
                    continue;
                }
                if (minHp == 0 || (c.fightData.hp < minHp && c.fightData.hp != 0))
                {
                    minHp = c.fightData.hp;
                    result = c;
                }
            }

            return result;
        }
    }

    [TaskCategory("Summon")]
    public class SetPlayerAsTarget : Action
    {
        private CharacterEntity _entity;
        public override void OnAwake()
        {
            base.OnAwake();
            if (Owner.mBaseEntity != null)
            {
                _entity = (CharacterEntity)Owner.mBaseEntity;
            }
        }
        public override void OnStart()
        {
            base.OnStart();
        }

        public override TaskStatus OnUpdate()
        {
            _entity.target = null;
            // Fails when there is no player entity or its hp is zero or below.
            if (Main.GetEntityManager().playerEntity != null && Main.GetEntityManager().playerEntity.fightData.hp > 0)
            {
                _entity.target = Main.GetEntityManager().playerEntity;
                return TaskStatus.Success;
            }
            return TaskStatus.Failure;
        }
    }

    [TaskCategory("Summon")]
    public class StopMove : Action
    {
        private CharacterEntity _entity;
        public override void OnAwake()
        {
            base.OnAwake();
            if (Owner.mBaseEntity != null)
            {
                _entity = (CharacterEntity)Owner.mBaseEntity;
            }
        }
        public override void OnStart()
        {
            base.OnStart();
            // Only OnStart is overridden, so the stop is one idle-animation request when the task
            // starts.
            _entity.PlayIdleAnimation(true);
        }
    }

    [TaskCategory("Summon")]
    public class TurnToLeft : Action
    {
        public SharedBool left;
        private CharacterEntity _entity;
        public override void OnAwake()
        {
            base.OnAwake();
            if (Owner.mBaseEntity != null)
            {
                _entity = (CharacterEntity)Owner.mBaseEntity;
            }
        }

        public override void OnStart()
        {
            base.OnStart();
            // flipX true faces the sprite toward -x, the same convention the alert checks use.
            if (left.Value)
            {
                _entity.spriteRenderer.flipX = true;
            }
            else
            {
                _entity.spriteRenderer.flipX = false;
            }
        }
    }
}

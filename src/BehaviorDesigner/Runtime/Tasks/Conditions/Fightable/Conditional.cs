/*
 * Conditional tasks that test the owner's surroundings and health; several also set the owner's
 * target or facing. Each caches the owner as a CharacterEntity in OnAwake and reads positions, the
 * sprite's flipX facing, fightData hp and team lists from Main's managers. HasTargetInRange,
 * GetBackTargetInRandom and HasBackCharacter write _fighatbleEntity.target, so later actions in
 * the tree act on it. HasTargetInRange also turns the sprite toward what it finds, and IsInPodun
 * stops the current skill when its condition holds.
 */
using System;
using System.Collections.Generic;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using Valsania.Entity;

namespace BehaviorDesigner.Runtime.Tasks.Conditions.Fightable
{
    [TaskCategory("Common")]
    public class HasTargetFront : Conditional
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

        public override TaskStatus OnUpdate()
        {
            if (_fighatbleEntity == null)
            {
                return TaskStatus.Failure;
            }

            List<CharacterEntity> list = Main.GetEntityManager().GetTargets(!_fighatbleEntity.isEnemy);
            // Both branches apply the same test: a target counts if its y is between 0.5 below and
            // 1.5 above the owner's and it lies on the side the sprite faces. With the owner at
            // (0,0) facing +x, a target at (2,1) succeeds, but targets at (2,-0.6) and (-2,1) do
            // not.
            for (int i = 0; i < list.Count; ++i)
            {
                if (_fighatbleEntity.isEnemy)
                {
                    if (_fighatbleEntity.GetPosition().y - list[i].GetPosition().y < 0.5f)
                    {
                        if (list[i].GetPosition().y - _fighatbleEntity.GetPosition().y < 1.5f)
                        {
                            
                            // flipX true means facing -x, as the alert checks set it when the
                            // target lies to the left.
                            if (!_fighatbleEntity.spriteRenderer.flipX)
                            {

                                if (_fighatbleEntity.GetPosition().x < list[i].GetPosition().x)
                                {
                                    return TaskStatus.Success;
                                }
                            }
                            else
                            {
                                if (_fighatbleEntity.GetPosition().x > list[i].GetPosition().x)
                                {
                                    return TaskStatus.Success;
                                }
                            }
                        }
                        
                    }
                }
                else
                {
                    if (_fighatbleEntity.GetPosition().y - list[i].GetPosition().y < 0.5f)
                    {
                        if (list[i].GetPosition().y - _fighatbleEntity.GetPosition().y < 1.5f)
                        {
                            
                            if (!_fighatbleEntity.spriteRenderer.flipX)
                            {

                                if (_fighatbleEntity.GetPosition().x < list[i].GetPosition().x)
                                {
                                    return TaskStatus.Success;
                                }
                            }
                            else
                            {
                                if (_fighatbleEntity.GetPosition().x > list[i].GetPosition().x)
                                {
                                    return TaskStatus.Success;
                                }
                            }
                        }
                        
                    }
                }

                
            }


            return TaskStatus.Failure;
        }
    }

    [TaskCategory("Common")]
    public class IsHpLess : Conditional
    {
        public SharedFloat hp;
        private CharacterEntity _fighatbleEntity;

        public override void OnAwake()
        {
            base.OnAwake();
            if (Owner.mBaseEntity != null)
            {
                _fighatbleEntity = (CharacterEntity)Owner.mBaseEntity;
            }
        }

        public override TaskStatus OnUpdate()
        {
            if (_fighatbleEntity == null)
            {
                return TaskStatus.Failure;
            }

            // hp is taken as a fraction of maxHP: 30 of 120 gives 0.25, which passes a threshold
            // of 0.3. With maxHP 0, the division yields NaN or infinity and the comparison fails.
            float currentHp = (float)_fighatbleEntity.fightData.hp / (float)_fighatbleEntity.fightData.maxHP;
            if (currentHp <= hp.Value)
            {
                return TaskStatus.Success;
            }

            return TaskStatus.Failure;
        }
    }

    [TaskCategory("Monster")]
    public class GetBackTargetInRandom : Conditional
    {
        public SharedBool dontChange;

        private CharacterEntity _fighatbleEntity;
        public override void OnAwake()
        {
            base.OnAwake();
            if (Owner.mBaseEntity != null)
            {
                _fighatbleEntity = (CharacterEntity)Owner.mBaseEntity;
            }
        }

        public override TaskStatus OnUpdate()
        {
            
            if (_fighatbleEntity == null)
            {
                return TaskStatus.Failure;
            }

            // With dontChange set, a new target is rolled on every update; otherwise an existing
            // target is kept, and a roll happens only when there is none.
            if (dontChange.Value)
            {
                _fighatbleEntity.target = null;
                // The int overload of Random.Range is used here, so random is a whole number from
                // 0 to 99.
                float random = UnityEngine.Random.Range(0, 100);
                return GetTargetInRandom(random);
            }
            else
            {
                if (_fighatbleEntity.target == null)
                {
                    float random = UnityEngine.Random.Range(0, 100);
                    return GetTargetInRandom(random);
                }
                else
                {
                    return TaskStatus.Success;
                }
            }
        }

        /// <summary>
        /// Maps the roll to bands 20 wide: self-team slots 0 to 3, then shuijingEntity. An empty or
        /// missing slot retries with random + 20, falling to the next band, so a roll of 25 with
        /// slot 1 empty becomes 45 and takes slot 2. The last band ends the chain: a live
        /// shuijingEntity is chosen, otherwise the first occupied slot among the first four,
        /// otherwise Failure.
        /// </summary>
        private TaskStatus GetTargetInRandom(float random)
        {
            if (random < 20)
            {
                // Slots are checked only for a non-null currentGuard, not for hp.
                if (Main.GetSelfTeamManager().slotList.Count == 0 || Main.GetSelfTeamManager().slotList[0].currentGuard == null)
                {
                    return GetTargetInRandom(random + 20);
                }
                _fighatbleEntity.target = Main.GetSelfTeamManager().slotList[0].currentGuard;
            }
            else if(random < 40)
            {
                if (Main.GetSelfTeamManager().slotList.Count < 2 || Main.GetSelfTeamManager().slotList[1].currentGuard == null)
                {
                    return GetTargetInRandom(random + 20);
                }
                _fighatbleEntity.target = Main.GetSelfTeamManager().slotList[1].currentGuard;

            }
            else if(random < 60)
            {
                if (Main.GetSelfTeamManager().slotList.Count < 3 || Main.GetSelfTeamManager().slotList[2].currentGuard == null)
                {
                    return GetTargetInRandom(random + 20);
                }
                _fighatbleEntity.target = Main.GetSelfTeamManager().slotList[2].currentGuard;
            }
            else if (random < 80)
            {
                if (Main.GetSelfTeamManager().slotList.Count < 4 || Main.GetSelfTeamManager().slotList[3].currentGuard == null)
                {
                    return GetTargetInRandom(random + 20);
                }
                _fighatbleEntity.target = Main.GetSelfTeamManager().slotList[3].currentGuard;
            }
            else
            {
                if (Main.GetSelfTeamManager().shuijingEntity == null || Main.GetSelfTeamManager().shuijingEntity.fightData.hp <= 0)
                {
                    for (int i = 0; i < Main.GetSelfTeamManager().slotList.Count && i < 4; ++i)
                    {
                        if (Main.GetSelfTeamManager().slotList[i].currentGuard != null)
                        {
                            _fighatbleEntity.target = Main.GetSelfTeamManager().slotList[i].currentGuard;
                            return TaskStatus.Success;
                        }
                    }
                    return TaskStatus.Failure;
                }

                _fighatbleEntity.target = Main.GetSelfTeamManager().shuijingEntity;
            }
            return TaskStatus.Success;
        }

    }

    [TaskCategory("Monster")]
    public class HasBackCharacter : Conditional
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

        public override TaskStatus OnUpdate()
        {
            // Always takes the first back-list entry, with no hp or distance check.
            if (Main.GetSelfTeamManager().backList.Count > 0)
            {
                _fighatbleEntity.target = Main.GetSelfTeamManager().backList[0];
                return TaskStatus.Success;
            }

            return TaskStatus.Failure;

        }
    }

    /// <summary>
    /// The owner's side picks the search: enemies test the alert shape over GetTargets(false),
    /// others run a nearest-in-radius search over GetTargets(true).
    /// </summary>
    [TaskCategory("Monster")]
    public class HasTargetInRange : Conditional
    {
        public SharedBool isNotRound;
        public SharedFloat alertRange;
        public SharedFloat length;
        public SharedFloat width;

        private CharacterEntity _fighatbleEntity;
        public override void OnAwake()
        {
            base.OnAwake();
            if (Owner.mBaseEntity != null)
            {
                _fighatbleEntity = (CharacterEntity)Owner.mBaseEntity;
            }
        }

        public override TaskStatus OnUpdate()
        {
            if (_fighatbleEntity == null)
            {
                return TaskStatus.Failure;
            }

            // Enemy owners fall through to clear the target when nothing is in range; other owners
            // return XunhuaFindTarget's result and keep whatever target it left.
            if (_fighatbleEntity.isEnemy)
            {
                if (EnemyFindTarget() == TaskStatus.Success)
                {
                    return TaskStatus.Success;
                }

            }
            else
            {
                TaskStatus ts = XunhuaFindTarget();
                if (ts == TaskStatus.Success)
                {
                    return TaskStatus.Success;
                }
                else
                {
                    return TaskStatus.Failure;
                }
            }

            _fighatbleEntity.target = null;
            return TaskStatus.Failure;
        }

        /// <summary>
        /// Returns on the first attackable target in range, in list order, which need not be the
        /// nearest.
        /// </summary>
        private TaskStatus EnemyFindTarget()
        {
            List<CharacterEntity> list = Main.GetEntityManager().GetTargets(false);
            for (int i = 0; i < list.Count; ++i)
            {
                CharacterEntity target = list[i];
                if (target.CanBeAttack() == false)
                {
                    continue;
                }
                if (IsInAlertRange(target) == TaskStatus.Success)
                {
                    return TaskStatus.Success;
                }
            }

            return TaskStatus.Failure;
        }

        /// <summary>
        /// A current target that is an enemy is kept without a range check. Otherwise, the nearest
        /// opponent whose squared distance is under alertRange² becomes the target, and the sprite
        /// turns toward it.
        /// </summary>
        private TaskStatus XunhuaFindTarget()
        {
            if (_fighatbleEntity.target != null && _fighatbleEntity.target.isEnemy)
            {
                return TaskStatus.Success;
            }

            List<CharacterEntity> list = Main.GetEntityManager().GetTargets(true);
            float len = 1000000f;
            for (int i = 0; i < list.Count; ++i)
            {
                CharacterEntity target = list[i];
                float curLen = (target.GetPosition() - _fighatbleEntity.GetPosition()).sqrMagnitude;

                if (curLen < alertRange.Value * alertRange.Value)
                {
                    if (curLen < len)
                    {
                        len = curLen;
                        _fighatbleEntity.target = target;
                    }
                }
            }

            if (_fighatbleEntity.target == null)
            {
                return TaskStatus.Failure;
            }
            else
            {
                if (_fighatbleEntity.target.GetPosition().x < _fighatbleEntity.GetPosition().x)
                {
                    _fighatbleEntity.spriteRenderer.flipX = true;
                }
                else
                {
                    _fighatbleEntity.spriteRenderer.flipX = false;
                }
            }

            return TaskStatus.Success;
        }

        private TaskStatus IsInAlertRange(CharacterEntity target)
        {
            // Dead targets never qualify. The round test compares squared distances, so alertRange
            // 3 accepts a sqrMagnitude under 9, and it also turns the sprite toward the target.
            if (target.fightData.hp <= 0)
            {
                return TaskStatus.Failure;
            }
            if (!isNotRound.Value)
            {
                float sqLen = (target.GetPosition() - _fighatbleEntity.GetPosition()).sqrMagnitude;
                if (sqLen < alertRange.Value * alertRange.Value)
                {
                    if (target.GetPosition().x < _fighatbleEntity.GetPosition().x)
                    {
                        _fighatbleEntity.spriteRenderer.flipX = true;
                    }
                    else
                    {
                        _fighatbleEntity.spriteRenderer.flipX = false;
                    }

                    _fighatbleEntity.target = target;
                    return TaskStatus.Success;
                }
            }
            else
            {
                // The other shape is a box around the owner aligned with the x axis. dibian is the
                // offset along x and pBian the offset across it, both compared as absolute values,
                // so the box reaches length both ahead and behind. For dir (3,1,0), the angle is
                // about 18.4 degrees, dibian 3 and pBian 1, which is inside for length 4 and width
                // 2. This branch leaves facing unchanged.
                UnityEngine.Vector3 dir = target.GetPosition() - _fighatbleEntity.GetPosition();
                UnityEngine.Vector3 center = new UnityEngine.Vector3(1, 0, 0);
                // Vector3.Angle returns degrees; dividing by 180 and multiplying by π gives
                // radians for Cos and Sin.
                float radiance = (float)UnityEngine.Vector3.Angle(dir, center) / (float)180 * UnityEngine.Mathf.PI;
                
                float cos = UnityEngine.Mathf.Cos(radiance);//底角余弦
                float sin = UnityEngine.Mathf.Sin(radiance);//底角正弦
                float xieBian = dir.magnitude;


                float pBian = (float)xieBian * sin;
                float dibian = (float)xieBian * cos;

                if (UnityEngine.Mathf.Abs(pBian) < width.Value && UnityEngine.Mathf.Abs(dibian) < length.Value)
                {
                    _fighatbleEntity.target = target;
                    return TaskStatus.Success;
                }
            }

            return TaskStatus.Failure;
        }
    }

    [TaskCategory("Monster")]
    public class IsCallEnemyClear : Conditional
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

        public override TaskStatus OnUpdate()
        {

            // Succeeds once the owner has no summons listed, including when it never had any.
            if (_fighatbleEntity.callEntityList.Count == 0)
            {
                return TaskStatus.Success;
            }

            return TaskStatus.Failure;

        }
    }

    [TaskCategory("Monster")]
    public class IsInPodun : Conditional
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

        public override TaskStatus OnUpdate()
        {
            // Requires both the dun character type and the breakDun flag; a skill in progress is
            // stopped before Success is reported.
            if (_fighatbleEntity.characterInfo.characterType == Horizon.Model.CharacterType.dun && _fighatbleEntity.characterInfo.breakDun)
            {
                if (_fighatbleEntity.state == StateType.SkillState)
                {
                    _fighatbleEntity.StopCurrentSkill();
                }
                return TaskStatus.Success;
            }

            return TaskStatus.Failure;
        }
    }

    [TaskCategory("Monster")]
    public class IsInPodunState : Conditional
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

        public override TaskStatus OnUpdate()
        {
            // Succeeds only for the normal character type.
            if (_fighatbleEntity.characterInfo.characterType == Horizon.Model.CharacterType.normal)
            {
                return TaskStatus.Success;
            }

            return TaskStatus.Failure;
        }
    }
}

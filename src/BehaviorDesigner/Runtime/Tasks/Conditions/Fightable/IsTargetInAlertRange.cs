/*
 * Condition that keeps or acquires a target for the owning character, branching on isEnemy. An
 * enemy first revalidates its current target, which must still be front, alive, list this enemy in
 * its attractList and lie within alertRange; otherwise the target is released. It then searches
 * the self team manager's frontList, then its backList within a fixed 6, then the shuijingEntity
 * within 6. Each attractList records the enemies drawn to one character and is capped by
 * MyGameManager.MAX_ATTRACT_NUMBER; entries are added on acquisition and removed on release. A
 * non-enemy takes the nearest entity-manager target within alertRange.
 */
using UnityEngine;
using Valsania.Entity;
using Valsania.Manager;


namespace BehaviorDesigner.Runtime.Tasks.Conditions.Fightable
{
    [TaskCategory("Monster")]
    public class IsTargetInAlertRange : Conditional
    {

        public SharedFloat alertRange;
        public SharedBool containShuijing;
        Valsania.Entity.CharacterEntity _fighatbleEntity;
        public override void OnAwake()
        {
            base.OnAwake();
            if (Owner.mBaseEntity != null)
            {
                _fighatbleEntity = (Valsania.Entity.CharacterEntity)Owner.mBaseEntity;
            }
        }
        public override TaskStatus OnUpdate()
        {
            if (_fighatbleEntity == null)
            {
                return TaskStatus.Failure;
            }

            if (_fighatbleEntity.isEnemy)
            {
                if (_fighatbleEntity.target != null)
                {
                    if (!_fighatbleEntity.target.characterInfo.isFront)
                    {
                        // A target that has left the front, or below it one that has died, is
                        // removed from its attractList and cleared, and the search further down
                        // runs in the same update.
                        _fighatbleEntity.target.attractList.Remove(_fighatbleEntity);
                        _fighatbleEntity.target = null;
                    }
                    else if(_fighatbleEntity.target.fightData.hp<=0)
                    {
                        _fighatbleEntity.target.attractList.Remove(_fighatbleEntity);
                        _fighatbleEntity.target = null;
                    }
                    else
                    {
                        // When this enemy is no longer in the target's attractList, the target is
                        // dropped and the task fails at once, with no new search until the next
                        // update.
                        if (!_fighatbleEntity.target.attractList.Contains(_fighatbleEntity))
                        {
                            _fighatbleEntity.target = null;
                            return TaskStatus.Failure;
                        }
                        if (IsInAlertRange(_fighatbleEntity.target, alertRange.Value) == TaskStatus.Success)
                        {
                            return TaskStatus.Success;
                        }
                        // Out of range: release the claim so the slot in the target's attractList
                        // frees up for other enemies.
                        _fighatbleEntity.target.attractList.Remove(_fighatbleEntity);
                        _fighatbleEntity.target = null;
                    }
                }
                if (EnemyFindTarget() == TaskStatus.Success)
                {
                    return TaskStatus.Success;
                }
            }
            else
            {
                if (XunhuaFindTarget() == TaskStatus.Success)
                {
                    return TaskStatus.Success;
                }
                return TaskStatus.Failure;
            }
            // Reached only after a failed enemy search, so the enemy ends the update with no
            // target.
            _fighatbleEntity.target = null;
            return TaskStatus.Failure;
        }
        /// <summary>
        /// Succeeds only for a living target (hp above zero) strictly inside range, and then faces
        /// it via flipX and makes it the target; failure changes nothing. Example: range 6 accepts
        /// squared distance 35.9 but not 36.
        /// </summary>
        TaskStatus IsInAlertRange(CharacterEntity target, float range)
        {
            if (target.fightData.hp <= 0)
            {
                return TaskStatus.Failure;
            }
            var dis = (target.GetPosition() - _fighatbleEntity.GetPosition()).sqrMagnitude;
            if (dis <(range * range))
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
            return TaskStatus.Failure;
        }

        TaskStatus EnemyFindTarget()
        {
            var list = Main.GetSelfTeamManager().frontList;
            var list2 = Main.GetSelfTeamManager().backList;
            // From OnUpdate the target is already null here, so the front search runs.
            if (_fighatbleEntity.target == null ||( _fighatbleEntity.target != null && !_fighatbleEntity.target.characterInfo.isFront))
            {
                for (int i = 0; i < list.Count; i++)
                {
                    var fighatble = list[i];
                    if (!fighatble.CanBeAttack())
                    {
                        continue;
                    }
                    if (fighatble.characterInfo.isFront && fighatble != null)
                    {
                        if (fighatble.state == StateType.MoveState)
                        {
                            if (IsInAlertRange(fighatble, alertRange.Value) == TaskStatus.Success)
                            {
                                // Moving front characters within range are always taken. If the
                                // cap were 3 and three enemies were listed, all three would lose
                                // their target, the list would empty, and this enemy would become
                                // its only entry.
                                if (fighatble.attractList.Count >= MyGameManager.MAX_ATTRACT_NUMBER)
                                {
                                    for (int j = 0; j < fighatble.attractList.Count; j++)
                                    {
                                        fighatble.attractList[j].target = null;
                                    }
                                    fighatble.attractList.Clear();
                                }
                                fighatble.attractList.Add(_fighatbleEntity);
                                return TaskStatus.Success;
                            }
                        }
                        else
                        {
                            // A front character that is not moving is taken only while under the
                            // cap; the cap is tested first, so a full one is never measured, faced
                            // or targeted.
                            if (fighatble.attractList.Count < MyGameManager.MAX_ATTRACT_NUMBER && IsInAlertRange(fighatble,alertRange.Value) == TaskStatus.Success)
                            {
                                fighatble.attractList.Add(_fighatbleEntity);
                                return TaskStatus.Success;
                            }
                        }
                    }
                }
            }
            // A held target that can still be attacked ends the search before the back row.
            if (_fighatbleEntity.target != null && _fighatbleEntity.target.CanBeAttack())
            {
                return TaskStatus.Failure;
            }
            for (int i = 0; i < list2.Count; i++)
            {
                var fighatble = list2[i];
                if (!fighatble.CanBeAttack())
                {
                    continue;
                }
                // Back row candidates must not be front and must be under the cap, and they use
                // the fixed range 6 rather than alertRange.
                if (!fighatble.characterInfo.isFront && fighatble.attractList.Count < MyGameManager.MAX_ATTRACT_NUMBER && IsInAlertRange(fighatble, 6f) == TaskStatus.Success)
                {
                    fighatble.attractList.Add(_fighatbleEntity);
                    return TaskStatus.Success;
                }
            }
            // Final fallback: the shuijingEntity within 6; no attractList entry is made for it.
            if (IsInAlertRange(Main.GetSelfTeamManager().shuijingEntity, 6f) == TaskStatus.Success)
            {
                return TaskStatus.Success;
            }
            return TaskStatus.Failure;
        }

        TaskStatus XunhuaFindTarget()
        {
            if (_fighatbleEntity.target != null && _fighatbleEntity.target.isEnemy)
            {
                return TaskStatus.Success;
            }
            var list = Main.GetEntityManager().GetTargets(true);
            // Nearest-wins scan: each in-range element replaces the target only when strictly
            // closer than the best so far.
            float currentDis = 1000000f;
            for (int i = 0; i < list.Count; i++)
            {
                var element = list[i];
                var dis = (element.GetPosition() - _fighatbleEntity.GetPosition()).sqrMagnitude;
                if (dis < (alertRange.Value * alertRange.Value) && dis < currentDis)
                {
                    currentDis = dis;
                    _fighatbleEntity.target = element;
                }
            }
            // A held non-enemy target survives a scan with no hits, so this fails only when no
            // target is held at all.
            if (_fighatbleEntity.target == null)
            {
                return TaskStatus.Failure;
            }
            if (_fighatbleEntity.target.GetPosition().x < _fighatbleEntity.GetPosition().x)
            {
                _fighatbleEntity.spriteRenderer.flipX = true;
            }
            else
            {
                _fighatbleEntity.spriteRenderer.flipX = false;
            }
            return TaskStatus.Success;
        }
    }


}

/*
 * Picks a random target for the owner and writes it to the entity's target field. Enemy owners
 * choose from GetTargets(false), with the team's shuijingEntity removed unless isAttackShuijing is
 * set. Other owners choose from GetTargets(true). The task succeeds when a target is set and fails
 * when the list it picks from is empty.
 */
using UnityEngine;
using Valsania.Entity;
using System.Collections.Generic;

namespace BehaviorDesigner.Runtime.Tasks.Actions.Monster
{
    [TaskCategory("Monster")]
    public class FindTarget : Action {
        public bool isAttackShuijing;

        private CharacterEntity _fighatbleEntity;

        public FindTarget()
        {
            
        }

        public override void OnAwake()
        {
            base.OnAwake();
            if (Owner.mBaseEntity!=null) {
                _fighatbleEntity=(CharacterEntity)Owner.mBaseEntity;
            }
        }

        public override TaskStatus OnUpdate() {
            if (_fighatbleEntity.isEnemy) {
                List<CharacterEntity> target= Main.GetEntityManager().GetTargets(false);
                if (!isAttackShuijing&&target.Contains(Main.GetSelfTeamManager().shuijingEntity)) {
                    target.Remove(Main.GetSelfTeamManager().shuijingEntity);
                }
                // Random.Range with int arguments excludes the maximum, so with 3 entries the
                // index is 0, 1 or 2. With 0 entries it returns 0, and the Count check below then
                // fails.
                int targetIndex = Random.Range(0, target.Count);
                if (target.Count>targetIndex) {
                    _fighatbleEntity.target = target[targetIndex];
                    return TaskStatus.Success;
                }
            }
            else {
                List<CharacterEntity> target = Main.GetEntityManager().GetTargets(true);
                int targetIndex = Random.Range(0, target.Count);
                if (target.Count > targetIndex)
                {
                    _fighatbleEntity.target = target[targetIndex];
                    return TaskStatus.Success;
                }
            }
            
            return TaskStatus.Failure;
        }
    }
}

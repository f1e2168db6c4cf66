/*
 * Sets the owner's target to the entity that the entity manager's GetNearestTarget returns for the
 * owner's position, with 100 as the second argument and GetTargets(true) as the candidates. It
 * succeeds when an entity comes back and fails when the list is null or the result is null.
 */
using UnityEngine;
using Valsania.Entity;
using System.Collections.Generic;

namespace BehaviorDesigner.Runtime.Tasks.Actions.Monster
{
    [TaskCategory("Monster")]
    public class GetNearestTarget : Action {
        private CharacterEntity _fighatbleEntity;

        public GetNearestTarget()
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
            // Cleared first, so a failed search leaves no stale target from an earlier tick.
            _fighatbleEntity.target = null;
            List<CharacterEntity> target = Main.GetEntityManager().GetTargets(true);

            if (target==null) {
                return TaskStatus.Failure;
            }
            
            CharacterEntity tmpPlayer = Main.GetEntityManager().GetNearestTarget(_fighatbleEntity.GetPosition(), 100, target);
            if (tmpPlayer != null)
            {
                _fighatbleEntity.target = tmpPlayer;
                return TaskStatus.Success;
            }
            return TaskStatus.Failure;
        }
    }
}

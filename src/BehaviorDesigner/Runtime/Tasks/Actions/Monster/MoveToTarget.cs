/*
 * On each update, moves the owner toward the current position of the target that FindTarget and
 * GetNearestTarget write, and succeeds. It fails without moving when no target is set.
 */
using UnityEngine;
using Valsania.Entity;

namespace BehaviorDesigner.Runtime.Tasks.Actions.Monster
{
    [TaskCategory("Monster")]
    public class MoveToTarget : Action {
        private CharacterEntity _fighatbleEntity;

        public MoveToTarget()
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
            if (_fighatbleEntity.target == null) {
                return TaskStatus.Failure;
            }
            // The position is read again on each tick, so a moving target is followed.
            _fighatbleEntity.MoveTo(_fighatbleEntity.target.GetPosition());
            return TaskStatus.Success;
        }
    }
}

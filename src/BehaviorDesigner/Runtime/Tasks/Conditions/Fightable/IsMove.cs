/*
 * Condition that succeeds only while the owning character entity is in MoveState and fails for
 * every other state.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Conditions.Fightable
{
    [TaskCategory("Monster")]
    public class IsMove : Conditional
    {

        Valsania.Entity.CharacterEntity _fighatbleEntity;

        public override void OnAwake()
        {
            base.OnAwake();
            if (Owner.mBaseEntity!= null)
            {
                // Taken once at awake; the cast requires the owner's base entity to be a
                // CharacterEntity.
                _fighatbleEntity = (Valsania.Entity.CharacterEntity)Owner.mBaseEntity;
            }
        }

        public override TaskStatus OnUpdate()
        {

            if (_fighatbleEntity.state == Valsania.Entity.StateType.MoveState)
            {
                return TaskStatus.Success;
            }
            return TaskStatus.Failure;
        }
    }
}

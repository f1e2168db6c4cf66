/*
 * Condition that succeeds while the owning character entity is in BeatenState; any other state, or
 * an owner without a base entity, makes it fail.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Conditions.Fightable
{
    [TaskCategory("Monster")]
    public class IsBeaten : Conditional
    {
        Valsania.Entity.CharacterEntity _fighatbleEntity;
        public override void OnAwake()
        {
            base.OnAwake();
            if (Owner.mBaseEntity!= null)
            {
                // Captured once at awake; the cast requires the base entity to be a
                // CharacterEntity.
                _fighatbleEntity = (Valsania.Entity.CharacterEntity)Owner.mBaseEntity;
            }
        }

        public override TaskStatus OnUpdate()
        {
            if (_fighatbleEntity == null)
            {
                return TaskStatus.Failure;
            }
            if (_fighatbleEntity.state == Valsania.Entity.StateType.BeatenState)
            {
                return TaskStatus.Success;
            }
            return TaskStatus.Failure;
        }
    }
}

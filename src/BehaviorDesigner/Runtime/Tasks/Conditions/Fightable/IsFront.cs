/*
 * Condition, filed under the Player category, that succeeds when the owning character's
 * characterInfo has isFront set, and fails when it is unset or the owner has no base entity.
 */
using UnityEngine;


namespace BehaviorDesigner.Runtime.Tasks.Conditions.Fightable
{
    [TaskCategory("Player")]
    public class IsFront : Conditional
    {
        Valsania.Entity.CharacterEntity _fighatbleEntity;
        public override void OnAwake()
        {
            base.OnAwake();
            if (Owner.mBaseEntity!= null)
            {
                // Captured once at awake; isFront itself is read again on each update.
                _fighatbleEntity = (Valsania.Entity.CharacterEntity)Owner.mBaseEntity;
            }
        }

        public override TaskStatus OnUpdate()
        {
            if (_fighatbleEntity == null)
            {
                return TaskStatus.Failure;
            }
            if (_fighatbleEntity.characterInfo.isFront)
            {
                return TaskStatus.Success;
            }
            return TaskStatus.Failure;
        }
    }
}

/*
 * Condition that succeeds on every second update that finds the owning character in IdleState,
 * using _isIdle to mark the first of each pair.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Conditions.Fightable
{
    [TaskCategory("Monster")]
    public class IsIdle : Conditional
    {

        Valsania.Entity.CharacterEntity _fighatbleEntity;
        /// <summary>
        /// Only idle updates touch this flag, so non-idle updates in between keep the count: idle,
        /// move, idle gives failure, failure, success.
        /// </summary>
        bool _isIdle = false;
        public override void OnAwake()
        {
            base.OnAwake();
            if (Owner.mBaseEntity!= null)
            {
                _fighatbleEntity = (Valsania.Entity.CharacterEntity)Owner.mBaseEntity;
            }
        }
        public override TaskStatus OnUpdate()
        {
            if (_fighatbleEntity.state == Valsania.Entity.StateType.IdleState)
            {
                if (_isIdle)
                {
                    _isIdle = false;
                    return TaskStatus.Success;
                }
                _isIdle = true;
            }
            return TaskStatus.Failure;
        }
    }
}

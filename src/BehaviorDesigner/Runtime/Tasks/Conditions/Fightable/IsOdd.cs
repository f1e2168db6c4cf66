/*
 * Condition that ignores the world and alternates its result on each update, starting with
 * success: success, failure, success, failure, and so on.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Conditions.Fightable {
    [TaskCategory("Monster")]
    public class IsOdd : Conditional {
        Valsania.Entity.CharacterEntity _fighatbleEntity;
        /// <summary>
        /// Flipped on every update whichever branch runs, so the result depends only on how many
        /// updates have happened.
        /// </summary>
        bool _once = true;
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
            if (_once)
            {
                _once = !_once;
                return TaskStatus.Success;
            }
            _once = !_once;
            return TaskStatus.Failure;
        }
    }
}
